<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptReceivableNew" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>STATEMENT</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="STATEMENT OF ACCOUNT" /> <asp:Label id="lblEndDate" runat="server" />
  <table id="Table1" runat="server">
    <tr><td><asp:Label id="Label35" runat="server" Text="CUSTOMER CODE:" /></td><td><asp:Label id="lblcustomerCode" runat="server" /></td>
        <td><asp:Label id="Label17" runat="server" Text="DATE:" /></td><td><asp:Label id="lblDate" runat="server" /></td>
        <td><asp:Label id="Label27" runat="server" Text="PAGE:" /></td><td><asp:Label id="lblPageNO" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label26" runat="server" Text="TO:" /></td><td colspan="5"><asp:Label id="lblCustomerName" runat="server" /></td></tr>
    <tr><td colspan="2"><asp:Label id="lblAttn" runat="server" /></td><td colspan="2"><asp:Label id="lblTel" runat="server" /></td>
        <td colspan="2"><asp:Label id="lblPayment" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label21" runat="server" Text="NO." /></td><td><asp:Label id="Label11" runat="server" Text="INVOICE DATE" /></td>
        <td><asp:Label id="Label22" runat="server" Text="INVOICE NO." /></td><td><asp:Label id="TDebit" runat="server" /></td>
        <td><asp:Label id="TCredit" runat="server" /></td><td><asp:Label id="TBalance" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblNO" runat="server" /></td><td><asp:Label id="lblInvoiceDate" runat="server" /></td>
        <td><asp:Label id="lblInvoiceCode" runat="server" /></td><td><asp:Label id="lblDebit" runat="server" /></td>
        <td><asp:Label id="lblCredit" runat="server" /></td><td><asp:Label id="lblBalance" runat="server" /></td></tr>
    <tr><td colspan="5"><asp:Label id="lblContinue" runat="server" Text="TO BE CONTINUED" /></td><td><asp:Label id="lblSumBalance" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblB" runat="server" Text="AGEING:" /></td><td><asp:Label id="lbl30" runat="server" /></td>
        <td><asp:Label id="lbl60" runat="server" /></td><td><asp:Label id="lbl90" runat="server" /></td>
        <td><asp:Label id="lbl120" runat="server" /></td><td><asp:Label id="lbl120E" runat="server" /></td></tr>
    <tr><td colspan="2"><asp:Label id="lblB1" runat="server" Text="PLEASE CHECK THIS STATEMENT AND ADVISE US OF ANY DIFFERENCE." /></td>
        <td colspan="2"><asp:Label id="lblB2" runat="server" Text="CONFIRMED BY:" /></td>
        <td colspan="2"><asp:Label id="lblB3" runat="server" Text="CHOP &amp; SIGNATURE" /></td></tr>
    <tr><td><asp:Label id="Label31" runat="server" Text="ACCOUNTS DEPT." /></td><td><asp:Label id="Label32" runat="server" Text="TEL:" /></td>
        <td colspan="4"><asp:Label id="Label33" runat="server" Text="FAX:" /></td></tr>
  </table>
</form>
</body>
</html>
