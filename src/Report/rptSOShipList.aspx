<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptSOShipList" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312"><title>订单出货明细表</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="订单出货明细表" />
  <asp:Label id="Label4" runat="server" /><asp:Label id="Label5" runat="server" /><asp:Label id="Label7" runat="server" />
  <asp:Label id="Label9" runat="server" /><asp:Label id="Label10" runat="server" /><asp:Label id="Label11" runat="server" />
  <br><asp:Label id="lblPrintDate" runat="server" />
  <asp:Label id="lblBody" runat="server" />
  <asp:Label id="Label13" runat="server" />
</form>
</body>
</html>
