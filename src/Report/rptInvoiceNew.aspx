<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptInvoiceNew" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>INVOICE</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label35" runat="server" />
  <table id="Table1" runat="server" border="1" width="700">
    <tr><td colspan="4" align="center"><asp:Label id="Label13" runat="server" Text="COMMERCIAL INVOICE" Font-Bold="True" /></td></tr>
    <tr><td><asp:Label id="Label17" runat="server" Text="To:" /></td>
        <td><asp:Label id="lblCustomerName" runat="server" /> <asp:Label id="Label1" runat="server" /></td>
        <td><asp:Label id="Label19" runat="server" Text="Invoice No.:" /></td><td><asp:Label id="lblInvoiceCode" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label18" runat="server" Text="Attn:" /></td><td><asp:Label id="lblAttn" runat="server" /></td>
        <td><asp:Label id="Label20" runat="server" Text="Date:" /></td><td><asp:Label id="lblInvocieDate" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label21" runat="server" Text="Delivery:" /></td><td><asp:Label id="lblDelivery" runat="server" /></td>
        <td><asp:Label id="Label22" runat="server" Text="Payment:" /></td><td><asp:Label id="lblPaymentType" runat="server" /></td></tr>
    <tr><td colspan="2"></td><td><asp:Label id="Label23" runat="server" Text="Page:" /></td><td><asp:Label id="lblPageNO" runat="server" /></td></tr>
  </table>
  <table id="Table2" runat="server" border="1" width="700">
    <tr><td><asp:Label id="Label26" runat="server" Text="P/O No." /></td><td><asp:Label id="Label27" runat="server" Text="Description" /></td>
        <td><asp:Label id="Label28" runat="server" Text="Quantity" /></td><td><asp:Label id="Label29" runat="server" Text="Unit Price" /></td>
        <td><asp:Label id="Label30" runat="server" Text="Amount" /></td></tr>
    <tr valign="top"><td><asp:Label id="lblPO" runat="server" /></td><td><asp:Label id="lblPart" runat="server" /></td>
        <td align="right"><asp:Label id="lblQty" runat="server" /></td><td align="right"><asp:Label id="lblPrice" runat="server" /></td>
        <td align="right"><asp:Label id="lblAmount" runat="server" /></td></tr>
  </table>
  <table id="Table3" runat="server" border="1" width="700">
    <tr><td><asp:Label id="Label31" runat="server" Text="Total:" /></td>
        <td align="right"><asp:Label id="lblCurrency" runat="server" /> <asp:Label id="lblTotalAmount" runat="server" /> <asp:Label id="lblContinue" runat="server" Text="Continued..." /></td></tr>
    <tr><td><asp:Label id="Label32" runat="server" Text="Remark:" /></td><td><asp:Label id="lblRemark" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label11" runat="server" Text="E. &amp; O.E." /></td><td align="right"><asp:Label id="Label33" runat="server" Text="Authorized Signature" /></td></tr>
  </table>
</form>
</body>
</html>
