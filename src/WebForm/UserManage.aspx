<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.UserManage" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="部门" />
  <asp:CheckBox id="chkDisplayAll" runat="server" Text="显示全部" AutoPostBack="True" />
  <asp:DataGrid id="dgdCompany" runat="server" AutoGenerateColumns="False" SelectedIndex="0">
    <Columns>
      <asp:BoundColumn DataField="DeptID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="DeptName" HeaderText="部门" CommandName="Select" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="Label4" runat="server" Text="用户代码" /> <asp:TextBox id="TextBox1" runat="server" />
  <asp:Label id="Label5" runat="server" Text="姓名" /> <asp:TextBox id="TextBox2" runat="server" />
  <asp:Button id="btnSearch" runat="server" Text="查找" CausesValidation="False" />
  <asp:DataGrid id="dgdUser" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nUserID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sUserCode" HeaderText="用户代码" CommandName="Select" />
      <asp:BoundColumn DataField="sName" HeaderText="姓名" />
      <asp:BoundColumn DataField="sPosition" HeaderText="职位" />
      <asp:BoundColumn DataField="sDuty" HeaderText="职务" />
    </Columns>
  </asp:DataGrid>
  <table>
    <tr><td><asp:Label id="lblnUserID" runat="server" Text="编号" /></td><td><asp:TextBox id="txtnUserID" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblsUserCode" runat="server" Text="用户代码" /></td><td><asp:TextBox id="txtsUserCode" runat="server" />
      <asp:RequiredFieldValidator id="rfvsUserCode" runat="server" ControlToValidate="txtsUserCode" ErrorMessage="请输入用户代码" Display="None" /></td></tr>
    <tr><td><asp:Label id="lblsName" runat="server" Text="姓名" /></td><td><asp:TextBox id="txtsName" runat="server" />
      <asp:RequiredFieldValidator id="rfvsName" runat="server" ControlToValidate="txtsName" ErrorMessage="请输入姓名" Display="None" /></td></tr>
    <tr><td><asp:Label id="lblsPassword" runat="server" Text="密码" /></td><td><asp:TextBox id="txtsPassword" runat="server" />
      <asp:RequiredFieldValidator id="rfvsPassword" runat="server" ControlToValidate="txtsPassword" ErrorMessage="请输入密码" Display="None" /></td></tr>
    <tr><td><asp:Label id="Label3" runat="server" Text="确认密码" /></td><td><asp:TextBox id="txtsConfirmPassword" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblsEMailAddress" runat="server" Text="电子邮件" /></td><td><asp:TextBox id="txtsEMailAddress" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblsPosition" runat="server" Text="职位" /></td><td><asp:TextBox id="txtsPosition" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblsDuty" runat="server" Text="职务" /></td><td><asp:TextBox id="txtsDuty" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblnWorkGradeID" runat="server" Text="职级" /></td><td><asp:DropDownList id="ddlnWorkGrade" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblsCreateDate" runat="server" Text="建立日期" /></td><td><asp:TextBox id="txtsCreateDate" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label6" runat="server" Text="项目" /></td><td><asp:TextBox id="txtProjectID" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label7" runat="server" Text="事业部" /></td><td><asp:DropDownList id="ddlEnterprise" runat="server" AutoPostBack="True" /></td></tr>
    <tr><td><asp:Label id="lblsCompanyName" runat="server" Text="部门" /></td><td><asp:DropDownList id="ddlsCompanyName" runat="server" /></td></tr>
  </table>
  <asp:Label id="Label2" runat="server" />
  <asp:TextBox id="txtStatus" runat="server" Visible="False" />
  <asp:ValidationSummary id="ValidationSummary1" runat="server" ShowMessageBox="True" ShowSummary="False" />
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
</form>
</body>
</html>
