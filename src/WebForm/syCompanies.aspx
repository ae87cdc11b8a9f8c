<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.syCompanies" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" />
  <asp:Table id="tbSearch" runat="server" /> <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="dgd" runat="server" AllowPaging="True" PageSize="10" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="CompanyID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="CompanyName" HeaderText="公司名称" CommandName="Select" />
      <asp:BoundColumn DataField="ShopCard" HeaderText="营业执照" />
      <asp:BoundColumn DataField="QualificationNo" HeaderText="资质证书" />
      <asp:BoundColumn DataField="JuridicalPerson" HeaderText="法人" />
      <asp:BoundColumn DataField="Tel" HeaderText="电话" />
      <asp:BoundColumn DataField="FAX" HeaderText="传真" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetailCaption" runat="server" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:Label id="lblDetail" runat="server" />
  <asp:Table id="tbDetail" runat="server" />
  <asp:Table id="tbInVisable" runat="server" />
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="A_Companies" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
