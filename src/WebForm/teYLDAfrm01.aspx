<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.teYLDAfrm01" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" />
  <asp:Table id="tbSearch" runat="server" /> <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:Button id="btnDC" runat="server" Text="导出" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nYLDAID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sYLBH" HeaderText="原料编号" CommandName="Select" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="sYLMC" HeaderText="原料名称" />
      <asp:BoundColumn DataField="sYLGG" HeaderText="规格" />
      <asp:BoundColumn DataField="sYLLB" HeaderText="类别" />
      <asp:BoundColumn DataField="sZZCS" HeaderText="制造商" />
      <asp:BoundColumn DataField="sWLYMC" HeaderText="物料员" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="库存单位" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetailCaption" runat="server" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:Label id="lblDetail" runat="server" />
  <asp:Table id="tbDetail" runat="server" />
  <asp:Table id="tbInVisable" runat="server" />
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="teYLDA" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
