<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.ImageView" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Image id="imgJobImage" runat="server" />
</form>
</body>
</html>
