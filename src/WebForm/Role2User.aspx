<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.Role2User" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:DataGrid id="dgdRole" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nRoleID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sRoleName" HeaderText="角色名称" CommandName="Select" />
      <asp:BoundColumn DataField="sRoleDescription" HeaderText="说明" />
    </Columns>
  </asp:DataGrid>
  <table><tr>
    <td>全部用户<br><asp:ListBox id="lstAllUser" runat="server" Rows="10" SelectionMode="Multiple" /></td>
    <td><asp:Button id="btnInsert" runat="server" Text="&gt;" /><br><asp:Button id="btnDelete" runat="server" Text="&lt;" /><br><asp:Button id="btnClear" runat="server" Text="&lt;&lt;" /></td>
    <td>角色的用户<br><asp:ListBox id="lstRole2User" runat="server" Rows="10" SelectionMode="Multiple" /></td>
  </tr></table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
</form>
</body>
</html>
