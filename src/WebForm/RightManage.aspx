<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.RightManage" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="Stubs" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="角色" />
  <asp:DataGrid id="dgdRole" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nRoleID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sRoleName" HeaderText="角色名称" CommandName="Select" />
    </Columns>
  </asp:DataGrid>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <table style="width:100%"><tr>
    <td style="width:260px;vertical-align:top"><iewc:TreeView id="treMenu" runat="server" /></td>
    <td style="vertical-align:top"><span id="treeModify" runat="server"></span><asp:Label id="lblFrame" runat="server"><iframe name="treeModify" style="width:100%;height:445px" src="RightModify.aspx" frameborder="0"></iframe></asp:Label></td>
  </tr></table>
</form>
</body>
</html>
