<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.DeptManage" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="部门" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="DeptID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="DeptCode" HeaderText="部门代码" CommandName="Select" />
      <asp:BoundColumn DataField="DeptName" HeaderText="部门名称" />
      <asp:BoundColumn DataField="Manager" HeaderText="负责人" />
      <asp:BoundColumn DataField="CompanyName" HeaderText="分公司" />
    </Columns>
  </asp:DataGrid>
  <table>
    <tr><td><asp:Label id="Label2" runat="server" Text="编号" /></td><td><asp:TextBox id="txtDeptID" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblDeptCode" runat="server" Text="部门代码" /></td><td><asp:TextBox id="txtDeptCode" runat="server" />
      <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtDeptCode" ErrorMessage="请输入部门代码" Display="None" /></td></tr>
    <tr><td><asp:Label id="Label4" runat="server" Text="部门名称" /></td><td><asp:TextBox id="txtDeptName" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label5" runat="server" Text="负责人" /></td><td><asp:TextBox id="txtManager" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label3" runat="server" Text="部门类型" /></td><td><asp:RadioButtonList id="RadioButtonList1" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0">管理部门</asp:ListItem><asp:ListItem Value="1">生产部门</asp:ListItem><asp:ListItem Value="2">外发加工</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td><asp:Label id="Label6" runat="server" Text="分公司" /></td><td><asp:DropDownList id="ddlFGS" runat="server" /></td></tr>
  </table>
  <asp:TextBox id="txtSql" runat="server" Visible="False" />
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
</form>
</body>
</html>
