<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.LoginPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>登录</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" /> <asp:TextBox id="NAME" runat="server" /><br>
  <asp:Label id="Label2" runat="server" /> <asp:TextBox id="PasswordBox" runat="server" TextMode="Password" /><br>
  <asp:ImageButton id="LoginButton" runat="server" AlternateText="登录" /><br>
  <asp:Label id="lblDisplay" runat="server" ForeColor="Red" /><br>
  <asp:ImageButton id="ImageButton1" runat="server" AlternateText="English" />
  <asp:ImageButton id="ImageButton2" runat="server" AlternateText="中文" /><br>
  <asp:LinkButton id="LinkButton1" runat="server" /><asp:LinkButton id="LinkButton2" runat="server" /><asp:LinkButton id="LinkButton3" runat="server" />
  <asp:LinkButton id="LinkButton4" runat="server" /><asp:LinkButton id="LinkButton5" runat="server" /><asp:LinkButton id="LinkButton6" runat="server" />
  <asp:LinkButton id="LinkButton7" runat="server" /><asp:LinkButton id="LinkButton8" runat="server" /><asp:LinkButton id="LinkButton9" runat="server" />
</form>
</body>
</html>
