<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.ParameterMaintain" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="参数类别" />
  <asp:DropDownList id="ddlField" runat="server" AutoPostBack="True"><asp:ListItem Value="SystemRole">系统角色</asp:ListItem></asp:DropDownList>
  <asp:DataGrid id="dgdList" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="sParameterName" HeaderText="参数" />
      <asp:BoundColumn DataField="sParameterNameCHN" HeaderText="参数名称" />
      <asp:BoundColumn DataField="sParameterCaption" HeaderText="标题" />
      <asp:BoundColumn DataField="sParameterValue1" HeaderText="值" />
      <asp:BoundColumn DataField="nID" HeaderText="编号" />
      <asp:ButtonColumn CommandName="Select" Text="选择" />
    </Columns>
  </asp:DataGrid>
  <table>
    <tr><td>标题</td><td><asp:TextBox id="txtsParameterCaption" runat="server" /></td></tr>
    <tr><td>值</td><td><asp:TextBox id="txtssParameterValue" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblOrderBy" runat="server" Text="顺序" /></td><td><asp:TextBox id="txtOrderBy" runat="server" /></td></tr>
  </table>
  <asp:TextBox id="txtnUserID" runat="server" Visible="False" />
  <asp:TextBox id="txtStatus" runat="server" Visible="False" />
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
</form>
</body>
</html>
