<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.Homepage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblUserHomePage" runat="server" /> <asp:Label id="lblFunction" runat="server" /> <asp:Label id="Label1" runat="server" />
  <asp:DataGrid id="dgdFunction" runat="server" AllowPaging="True" PageSize="15">
    <Columns><asp:ButtonColumn CommandName="Select" Text="打开" /></Columns>
  </asp:DataGrid>
  <asp:DataGrid id="Datagrid1" runat="server" Visible="False" />
</form>
</body>
</html>
