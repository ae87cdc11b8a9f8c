<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.WaitAndRedirect" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body onload="RedirectUrl()">
<form id="Form1" method="post" runat="server">
  <asp:Label id="LabelShowUrl" runat="server" />
</form>
</body>
</html>
