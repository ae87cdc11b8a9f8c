<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.Toolkit.WebForm1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Button id="Button1" runat="server" Text="导出 Excel" />
</form>
</body>
</html>
