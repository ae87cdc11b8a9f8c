<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptCancelSO" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>取消订单一览表</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="取消订单一览表" />
  <br><asp:Label id="lblPrintDate" runat="server" />
  <asp:Label id="lblBody" runat="server" />
</form>
</body>
</html>
