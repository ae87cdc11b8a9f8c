<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.User2Role" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="用户代码" /> <asp:TextBox id="TextBox1" runat="server" />
  <asp:Label id="Label2" runat="server" Text="姓名" /> <asp:TextBox id="TextBox2" runat="server" />
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="dgdRole" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="UserID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="UserCode" HeaderText="用户代码" CommandName="Select" />
      <asp:BoundColumn DataField="Name" HeaderText="姓名" />
      <asp:BoundColumn DataField="Position" HeaderText="职位" />
      <asp:BoundColumn DataField="Duty" HeaderText="职务" />
    </Columns>
  </asp:DataGrid>
  <table><tr>
    <td>全部角色<br><asp:ListBox id="lstAllUser" runat="server" Rows="10" SelectionMode="Multiple" /></td>
    <td><asp:Button id="btnInsert" runat="server" Text="&gt;" /><br><asp:Button id="btnDelete" runat="server" Text="&lt;" /><br><asp:Button id="btnClear" runat="server" Text="&lt;&lt;" /></td>
    <td>用户的角色<br><asp:ListBox id="lstRole2User" runat="server" Rows="10" SelectionMode="Multiple" /></td>
  </tr></table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
</form>
</body>
</html>
