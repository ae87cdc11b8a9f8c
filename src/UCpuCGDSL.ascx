<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.UCpuCGDSL" %>
<asp:Panel id="Panel1" runat="server">
  <table>
    <tr>
      <td>收料单号</td><td><asp:TextBox id="txtSLDH" runat="server" ReadOnly="True" /></td>
      <td>收料日期</td><td><asp:TextBox id="txtSLRQ" runat="server" /></td>
      <td>送货单号</td><td><asp:TextBox id="txtGYSSHDH" runat="server" /></td>
    </tr>
    <tr>
      <td>收料人员</td><td><asp:TextBox id="txtSLRY" runat="server" /></td>
      <td><asp:Label id="Label1" runat="server" Text="仓库" /></td><td><asp:DropDownList id="ddlHCBH" runat="server" AutoPostBack="True" /></td>
      <td><asp:Label id="Label2" runat="server" Text="备注" /></td><td><asp:TextBox id="txtSLBZ" runat="server" AutoPostBack="True" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ckb1" runat="server" Text="采购单号" /></td><td><asp:TextBox id="txt1" runat="server" /></td>
      <td><asp:CheckBox id="ckb2" runat="server" Text="采购日期" /></td><td><asp:TextBox id="txt2" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ckb3" runat="server" Text="供应商编号" /></td><td><asp:TextBox id="txt3" runat="server" /></td>
      <td><asp:CheckBox id="ckb4" runat="server" Text="原料编号/简称" /></td><td><asp:TextBox id="txt4" runat="server" /></td>
      <td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nCGDID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sCGDH" HeaderText="采购单号" />
      <asp:BoundColumn DataField="nCGDHH" HeaderText="行号" />
      <asp:BoundColumn DataField="sGYSJC" HeaderText="供应商" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="nCGSL" HeaderText="采购数量" />
      <asp:BoundColumn DataField="nSHSL" HeaderText="已收数量" />
      <asp:TemplateColumn HeaderText="本次收料"><ItemTemplate><asp:TextBox id="txtQty" runat="server" Width="60" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="dtJHRQ" HeaderText="交货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sCGDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sWLYMC" HeaderText="物料员" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnOK" runat="server" Text="收料" /> <asp:Button id="btnClose" runat="server" Text="关闭" />
</asp:Panel>
