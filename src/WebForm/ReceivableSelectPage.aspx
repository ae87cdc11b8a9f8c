<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.ReceivableSelectPage" %>
<%@ Register TagPrefix="uc1" TagName="InvoiceReceivableSelector" Src="~/acYSZKforZKFP.ascx" %>
<%@ Register TagPrefix="uc1" TagName="UCsmSHDforYSZK" Src="~/UCsmSHDforYSZK.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="发票应收" />
  <table>
    <tr>
      <td><asp:Label id="Label2" runat="server" Text="送货单号" /></td><td><asp:TextBox id="ShipmentNoBox" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="客户编号" /></td><td><asp:TextBox id="CustomerCodeBox" runat="server" /></td>
      <td><asp:Label id="Label4" runat="server" Text="发票编号" /></td><td><asp:TextBox id="InvoiceNoBox" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label5" runat="server" Text="应收日期" /></td><td><asp:TextBox id="ReceivableDateBox" runat="server" /></td>
      <td><asp:Label id="Label6" runat="server" Text="备注" /></td><td><asp:TextBox id="CurrencyBox" runat="server" /></td>
      <td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查找" /> <asp:Button id="btnSL" runat="server" Text="发票应收" />
        <asp:Button id="ShipmentButton" runat="server" Text="送货单应收" /></td>
    </tr>
  </table>
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
  <asp:Label id="lblDetailCaption" runat="server" Text="应收账款(已开发票)" />
  <asp:CheckBox id="ckbSelectAll" runat="server" Text="全选" AutoPostBack="True" />
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nYSZKID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sFPBH" HeaderText="发票编号" />
      <asp:BoundColumn DataField="sSHDBH" HeaderText="送货单号" />
      <asp:BoundColumn DataField="sSKDXBH" HeaderText="客户编号" />
      <asp:BoundColumn DataField="sSKDXMC" HeaderText="客户" />
      <asp:BoundColumn DataField="dtYSRQ" HeaderText="应收日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="dlYSJE" HeaderText="应收金额" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币种" />
      <asp:BoundColumn DataField="sYSZKBZ" HeaderText="备注" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnDelete" runat="server" Text="删除" />
  <uc1:InvoiceReceivableSelector id="InvoiceSelectorControl" runat="server" Visible="False" />
  <uc1:UCsmSHDforYSZK id="UCsmSHDforYSZK1" runat="server" Visible="False" />
</form>
</body>
</html>
