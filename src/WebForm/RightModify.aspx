<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.RightModify" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:CheckBox id="chkSelectAll" runat="server" Text="全选" AutoPostBack="True" />
  <asp:DataGrid id="dgdSystemOperate" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
    <Columns>
      <asp:BoundColumn DataField="nSystemOperateID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="允许"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" AutoPostBack="True" OnCheckedChanged="chk_CheckedChanged" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sSystemOperateName" HeaderText="功能" />
      <asp:BoundColumn DataField="sSystemOperateCode" HeaderText="代码" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtsPageCode" runat="server" Visible="False" />
</form>
</body>
</html>
