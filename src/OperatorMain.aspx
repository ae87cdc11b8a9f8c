<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.OperatorMain" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:HyperLink id="HyperLinkClose" runat="server" NavigateUrl="javascript:window.close();">关闭</asp:HyperLink>
  <asp:Label id="lblShowIframe" runat="server" />
</form>
</body>
</html>
