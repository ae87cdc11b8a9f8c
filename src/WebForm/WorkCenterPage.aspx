<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.WorkCenterPage" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="工作中心" />
  <asp:Label id="Label3" runat="server" Text="查找" /> <asp:TextBox id="txtSearch" runat="server" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nGZZXID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sGZZXBH" HeaderText="中心代码" CommandName="Select" />
      <asp:BoundColumn DataField="sGZZXMC" HeaderText="中心名称" />
      <asp:BoundColumn DataField="sSSBMMC" HeaderText="所属部门" />
      <asp:BoundColumn DataField="sFZR" HeaderText="负责人" />
      <asp:BoundColumn DataField="nBZGS" HeaderText="标准工时" />
      <asp:BoundColumn DataField="nPGGS" HeaderText="派工工时" />
    </Columns>
  </asp:DataGrid>
  <asp:Panel id="Panel1" runat="server"><table>
    <tr><td><asp:Label id="Label4" runat="server" Text="中心代码" /></td><td><asp:TextBox id="WCCODE" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label7" runat="server" Text="中心名称" /></td><td><asp:TextBox id="WorkCenterNameBox" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label5" runat="server" Text="所属部门" /></td><td><asp:DropDownList id="WCDEPTNAME" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label10" runat="server" Text="负责人" /></td><td><asp:TextBox id="WCPRINCIPAL" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label8" runat="server" Text="标准工时" /></td><td><asp:TextBox id="WCWORKTIMES" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label6" runat="server" Text="派工工时" /></td><td><asp:TextBox id="WCREALWORKTIMES" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label9" runat="server" Text="说明" /></td><td><asp:TextBox id="WCDES" runat="server" /></td></tr>
  </table></asp:Panel>
  <asp:Label id="Label2" runat="server" />
  <asp:TextBox id="txtID" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtSql" runat="server" Visible="False" />
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
</form>
</body>
</html>
