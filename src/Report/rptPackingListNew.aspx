<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptPackingListNew" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>PACKING LIST</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label35" runat="server" />
  <table id="Table1" runat="server" border="1" width="700">
    <tr><td colspan="4" align="center"><asp:Label id="Label13" runat="server" Text="PACKING LIST" Font-Bold="True" /></td></tr>
    <tr><td><asp:Label id="Label17" runat="server" Text="To:" /></td><td><asp:Label id="lblCustomerName" runat="server" /></td>
        <td><asp:Label id="Label19" runat="server" Text="Invoice No.:" /></td><td><asp:Label id="lblInvoiceCode" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label21" runat="server" Text="Attn:" /></td><td><asp:Label id="lblAttn" runat="server" /></td>
        <td><asp:Label id="Label20" runat="server" Text="Date:" /></td><td><asp:Label id="lblInvocieDate" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label23" runat="server" Text="Ship to:" /></td><td><asp:Label id="lblStockAddr" runat="server" /></td>
        <td><asp:Label id="Label22" runat="server" Text="Page:" /></td><td><asp:Label id="lblPageNO" runat="server" /></td></tr>
  </table>
  <table id="Table2" runat="server" border="1" width="700">
    <tr><td><asp:Label id="Label26" runat="server" Text="P/O No." /></td><td><asp:Label id="Label27" runat="server" Text="Description" /></td>
        <td><asp:Label id="Label28" runat="server" Text="Quantity" /></td><td><asp:Label id="Label11" runat="server" Text="Carton No." /></td>
        <td><asp:Label id="Label31" runat="server" Text="Cartons" /></td><td><asp:Label id="Label32" runat="server" Text="N.W." /></td>
        <td><asp:Label id="Label33" runat="server" Text="G.W." /></td></tr>
    <tr valign="top"><td><asp:Label id="lblPO" runat="server" /></td><td><asp:Label id="lblPart" runat="server" /></td>
        <td align="right"><asp:Label id="lblQty" runat="server" /></td><td><asp:Label id="Ct_Type" runat="server" /></td>
        <td align="right"><asp:Label id="Ct_Num" runat="server" /></td><td align="right"><asp:Label id="Ct_Net" runat="server" /></td>
        <td align="right"><asp:Label id="Ct_Wei" runat="server" /></td></tr>
  </table>
  <table id="Table3" runat="server" border="1" width="700">
    <tr><td><asp:Label id="Label1" runat="server" Text="Total:" /></td>
        <td><asp:Label id="lblCTS" runat="server" /> CTNS &nbsp; N.W. <asp:Label id="lblN" runat="server" /> KG &nbsp; G.W. <asp:Label id="lblG" runat="server" /> KG
            <asp:Label id="lblContinue" runat="server" Text="Continued..." /></td></tr>
    <tr><td><asp:Label id="Label2" runat="server" Text="Shipment:" /></td>
        <td>From <asp:Label id="lblLoading" runat="server" /> To <asp:Label id="lblDischarge" runat="server" />
            Vessel <asp:Label id="lblVessel" runat="server" /> Sailing <asp:Label id="lblSailing" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label3" runat="server" Text="Marks:" /></td>
        <td>Invoice <asp:Label id="lblInvoiceNO" runat="server" /> Total G.W. <asp:Label id="lblTotalWT" runat="server" /> KG</td></tr>
  </table>
</form>
</body>
</html>
