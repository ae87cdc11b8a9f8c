<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.RoleManage" %>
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
      <asp:BoundColumn DataField="sRoleDescription" HeaderText="说明" />
      <asp:BoundColumn DataField="sDefaultURL" HeaderText="缺省页面" />
    </Columns>
  </asp:DataGrid>
  <table>
    <tr><td><asp:Label id="Label2" runat="server" Text="编号" /></td><td><asp:TextBox id="txtnRoleID" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblsRoleName" runat="server" Text="角色名称" /></td><td><asp:TextBox id="txtsRoleName" runat="server" />
      <asp:RequiredFieldValidator id="rfvsRoleName" runat="server" ControlToValidate="txtsRoleName" ErrorMessage="请输入角色名称" Display="None" /></td></tr>
    <tr><td><asp:Label id="lblnSystemRole" runat="server" Text="系统角色" /></td><td><asp:DropDownList id="ddlnSystemRole" runat="server" AutoPostBack="True" />
      <asp:RequiredFieldValidator id="rfvnSystemRole" runat="server" ControlToValidate="ddlnSystemRole" ErrorMessage="请选择系统角色" Display="None" /></td></tr>
    <tr><td><asp:Label id="lblsDefaultURL" runat="server" Text="缺省页面" /></td><td><asp:TextBox id="txtsDefaultURL" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblsRoleDescription" runat="server" Text="说明" /></td><td><asp:TextBox id="txtsRoleDescription" runat="server" /></td></tr>
  </table>
  <asp:TextBox id="txtStatus" runat="server" Visible="False" />
  <asp:ValidationSummary id="ValidationSummary1" runat="server" ShowMessageBox="True" ShowSummary="False" />
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
</form>
</body>
</html>
