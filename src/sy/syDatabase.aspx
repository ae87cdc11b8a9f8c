<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.sy.syDatabase" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="备份路径" /> <asp:TextBox id="txtPath" runat="server" />
  <asp:Button id="btrnDatabaseBackup" runat="server" Text="备份数据库" />
  <asp:Button id="btnDeleteLog" runat="server" Text="清除日志" />
</form>
</body>
</html>
