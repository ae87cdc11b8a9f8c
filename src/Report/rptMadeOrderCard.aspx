<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptMadeOrderCard" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" /> <asp:Label id="Label4" runat="server" /> <asp:Label id="Label5" runat="server" />
  <asp:Label id="Label7" runat="server" /> <asp:Label id="Label9" runat="server" /> <asp:Label id="Label10" runat="server" />
  <asp:Label id="Label11" runat="server" /> <asp:Label id="Label13" runat="server" />
  <asp:Label id="lblBody" runat="server" />
</form>
</body>
</html>
