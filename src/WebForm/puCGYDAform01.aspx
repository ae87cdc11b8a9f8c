<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.puCGYDAform01" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="采购员档案--列表" />
  <asp:Table id="tbSearch" runat="server" /> <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="ArchiveGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nCGYID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sCGYBH" HeaderText="采购员编号" CommandName="Select" />
      <asp:BoundColumn DataField="sCGYMC" HeaderText="采购员名称" />
      <asp:BoundColumn DataField="dtXTSJ" HeaderText="建立时间" DataFormatString="{0:d}" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetailCaption" runat="server" Text="采购员档案--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:Label id="lblDetail" runat="server" />
  <table>
    <tr><td><asp:Label id="Label1" runat="server" Text="采购员编号" /></td><td><asp:TextBox id="sCGYBH" runat="server" /></td></tr>
    <tr><td><asp:Label id="采购员名称" runat="server" Text="采购员名称" /></td><td><asp:TextBox id="sCGYMC" runat="server" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nCGYID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="puCGYDA" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
