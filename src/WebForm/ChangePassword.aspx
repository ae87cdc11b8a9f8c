<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.ChangePassword" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblUserCode" runat="server" /><br>
  <asp:Label id="Label1" runat="server">旧密码:</asp:Label> <asp:TextBox id="txtOldPass" runat="server" TextMode="Password" /><br>
  <asp:Label id="Label2" runat="server">新密码:</asp:Label> <asp:TextBox id="txtNewPass" runat="server" TextMode="Password" /><br>
  <asp:Label id="Label3" runat="server">确认新密码:</asp:Label> <asp:TextBox id="txtSecondPass" runat="server" TextMode="Password" /><br>
  <asp:ImageButton id="ibtChange" runat="server" AlternateText="修改" />
  <asp:ImageButton id="ibtExit" runat="server" AlternateText="返回" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" /> <asp:Label id="UnusedLabel" runat="server" />
</form>
</body>
</html>
