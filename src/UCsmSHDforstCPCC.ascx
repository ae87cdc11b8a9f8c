<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.UCsmSHDforstCPCC" %>
<asp:Panel id="Panel1" runat="server">
  <table>
    <tr>
      <td><asp:Label id="Label6" runat="server" Text="送货单号" /></td><td><asp:TextBox id="txtSHDBH" runat="server" /></td>
      <td><asp:Label id="Label1" runat="server" Text="订单编号" /></td><td><asp:TextBox id="txt1" runat="server" /></td>
      <td><asp:Label id="Label4" runat="server" Text="客户编号" /></td><td><asp:TextBox id="txt2" runat="server" /></td>
      <td><asp:Label id="Label5" runat="server" Text="客户单号" /></td><td><asp:TextBox id="txt3" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label2" runat="server" Text="送货日期从" /></td><td><asp:TextBox id="txtDateFM" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="到" /></td><td><asp:TextBox id="txtDateTO" runat="server" /></td>
      <td>出仓人员</td><td><asp:TextBox id="txtCCRY" runat="server" ReadOnly="True" /></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:CheckBox id="ckbSelectAll" runat="server" Text="全选" AutoPostBack="True" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nSHDID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sSHDBH" HeaderText="送货单号" />
      <asp:BoundColumn DataField="dtSHRQ" HeaderText="送货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sNBDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="sCPDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sBZXH" HeaderText="箱号" />
      <asp:BoundColumn DataField="nSHSL" HeaderText="送货数量" />
      <asp:BoundColumn DataField="nKCSL" HeaderText="库存数量" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnOK" runat="server" Text="确定" /> <asp:Button id="btnClose" runat="server" Text="关闭" />
  <asp:Button id="Button1" runat="server" Visible="False" />
</asp:Panel>
