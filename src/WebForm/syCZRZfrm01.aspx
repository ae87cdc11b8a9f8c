<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.syCZRZfrm01" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="操作日志" />
  <table>
    <tr><td><asp:CheckBox id="ckb1" runat="server" Text="表名" /></td><td><asp:TextBox id="txt1" runat="server" /></td></tr>
    <tr><td><asp:CheckBox id="ckb2" runat="server" Text="日期" /></td><td><asp:TextBox id="txt2" runat="server" /> - <asp:TextBox id="txt7" runat="server" /></td></tr>
    <tr><td><asp:CheckBox id="ckb3" runat="server" Text="用户代码" /></td><td><asp:TextBox id="txt3" runat="server" /></td></tr>
    <tr><td><asp:CheckBox id="ckb4" runat="server" Text="姓名" /></td><td><asp:TextBox id="txt4" runat="server" /></td></tr>
    <tr><td><asp:CheckBox id="ckb5" runat="server" Text="操作" /></td><td><asp:TextBox id="txt5" runat="server" /></td></tr>
  </table>
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nCZRZID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sTableName" HeaderText="表名" CommandName="Select" />
      <asp:BoundColumn DataField="sCZLB" HeaderText="操作" />
      <asp:BoundColumn DataField="dtXTSJ" HeaderText="时间" />
      <asp:BoundColumn DataField="UserCode" HeaderText="用户代码" />
      <asp:BoundColumn DataField="Name" HeaderText="姓名" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetailCaption" runat="server" Text="日志内容" />
  <asp:TextBox id="TextBox4" runat="server" TextMode="MultiLine" Rows="4" Columns="80" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" /><asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
