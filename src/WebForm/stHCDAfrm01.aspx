<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.stHCDAfrm01" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" />
  <asp:Table id="tbSearch" runat="server" /> <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="dgd" runat="server" AllowPaging="True" PageSize="10" />
  <asp:Label id="lblDetailCaption" runat="server" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:Label id="lblDetail" runat="server" />
  <asp:Table id="tbDetail" runat="server" />
  <asp:Table id="tbInVisable" runat="server" />
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="stHCDA" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
