<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.FrmSQL" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>SQL</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Button id="btnConn" runat="server" Text="连接" />
  <asp:Button id="btnClipBoard" runat="server" Text="数据字典" />
  <asp:Button id="btnMenu" runat="server" Text="菜单维护" /><br>
  <asp:TextBox id="txtCode" runat="server" TextMode="MultiLine" Rows="10" Columns="100" /><br>
  <asp:Button id="Button1" runat="server" Text="查询" />
  <asp:Button id="btnExec" runat="server" Text="执行" />
  <asp:DataGrid id="dgd" runat="server" />
</form>
</body>
</html>
