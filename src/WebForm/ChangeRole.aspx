<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.ChangeRole" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:DataGrid id="dgdRole" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="nRoleID" HeaderText="角色编号" />
      <asp:BoundColumn DataField="sRoleName" HeaderText="角色名称" />
      <asp:BoundColumn DataField="sRoleDescription" HeaderText="角色说明" />
      <asp:ButtonColumn CommandName="Select" Text="切换" />
    </Columns>
  </asp:DataGrid>
  <asp:ImageButton id="ibtBack" runat="server" AlternateText="返回" />
</form>
</body>
</html>
