<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.UCacYCLSLforYFZK" %>
<asp:Panel id="Panel1" runat="server">
  <table>
    <tr>
      <td><asp:Label id="Label2" runat="server" Text="采购单号" /></td><td><asp:TextBox id="txtCGDH" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="收料单号" /></td><td><asp:TextBox id="txtSLDH" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label4" runat="server" Text="供应商送货单号" /></td><td><asp:TextBox id="txtGYSSHDH" runat="server" /></td>
      <td><asp:Label id="Label6" runat="server" Text="收料日期" /></td><td><asp:TextBox id="txtSLRQ" runat="server" /></td>
    </tr>
  </table>
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:CheckBox id="ckbSelectAll" runat="server" Text="全选" AutoPostBack="True" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nYCLSLID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sCGDH" HeaderText="采购单号" />
      <asp:BoundColumn DataField="nCGDHH" HeaderText="行号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="nSLSL" HeaderText="收料数量" />
      <asp:BoundColumn DataField="sSLDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sGYSSHDH" HeaderText="供应商送货单号" />
      <asp:BoundColumn DataField="sGYSBH" HeaderText="供应商编号" />
      <asp:BoundColumn DataField="sGYSJC" HeaderText="供应商简称" />
      <asp:BoundColumn DataField="sSLDH" HeaderText="收料单号" />
      <asp:BoundColumn DataField="dlCGDJ" HeaderText="单价" />
      <asp:BoundColumn DataField="dlCGJE" HeaderText="金额" />
      <asp:TemplateColumn HeaderText="应付金额"><ItemTemplate><asp:TextBox id="txtYFJE" runat="server" Width="70" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="dtSLRQ" HeaderText="收料日期" DataFormatString="{0:d}" />
      <asp:TemplateColumn HeaderText="应付日期"><ItemTemplate><asp:TextBox id="txtYFRQ" runat="server" Width="80" /></ItemTemplate></asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="发票号码"><ItemTemplate><asp:TextBox id="txtFPHM" runat="server" Width="80" /></ItemTemplate></asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="币别"><ItemTemplate><asp:TextBox id="txtBZ" runat="server" Width="40" /></ItemTemplate></asp:TemplateColumn>
    </Columns>
  </asp:DataGrid>
  备注 <asp:TextBox id="txtFKBZ" runat="server" AutoPostBack="True" />
  <asp:Button id="btnOK" runat="server" Text="确定" />
  <asp:Button id="btnClose" runat="server" Text="关闭" />
</asp:Panel>
