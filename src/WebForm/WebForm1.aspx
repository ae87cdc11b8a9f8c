<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.WebForm1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>DataAccess</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label2" runat="server" Text="类" /> <asp:DropDownList id="drClassList" runat="server" />
  <asp:Button id="Button1" runat="server" Text="方法" /><br>
  <asp:Label id="Label3" runat="server" Text="方法" /> <asp:ListBox id="ListBox3" runat="server" Rows="8" />
  <asp:Button id="btgGetMethodParam" runat="server" Text="参数" /><br>
  <asp:Label id="Label4" runat="server" Text="参数" /> <asp:ListBox id="ListBox2" runat="server" Rows="4" /><br>
  <asp:TextBox id="TextBox2" runat="server" TextMode="MultiLine" Rows="8" Columns="60" />
  <asp:Button id="Button3" runat="server" Text="调用" /> <asp:Button id="Button2" runat="server" Text="清除" /><br>
  <asp:TextBox id="TextBox3" runat="server" Columns="80" />
  <asp:DataGrid id="DataGrid1" runat="server" />
</form>
</body>
</html>
