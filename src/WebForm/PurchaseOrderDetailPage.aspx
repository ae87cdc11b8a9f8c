<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.PurchaseOrderDetailPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblDetailCaption" runat="server" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="puCGD" />
  <asp:TextBox id="txtnID" runat="server" Visible="False" />
  <asp:Table id="tbDetail" runat="server" />
</form>
</body>
</html>
