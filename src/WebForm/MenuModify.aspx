<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.MenuModify" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Panel id="pnlModule" runat="server"><table>
    <tr><td><asp:Label id="lblnModuleID" runat="server" Text="模块编号" /></td><td><asp:TextBox id="txtnModuleID" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblsModuleName" runat="server" Text="模块名称" /></td><td><asp:TextBox id="txtsModuleName" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblsHeadImage1" runat="server" Text="顶部图片1" /></td><td><asp:TextBox id="txtsHeadImage1" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblsHeadImage2" runat="server" Text="顶部图片2" /></td><td><asp:TextBox id="txtsHeadImage2" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblsHeadImage3" runat="server" Text="顶部图片3" /></td><td><asp:TextBox id="txtsHeadImage3" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblsHeadImage4" runat="server" Text="顶部图片4" /></td><td><asp:TextBox id="txtsHeadImage4" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblsHeadBackColor" runat="server" Text="顶部背景色" /></td><td><asp:TextBox id="txtsHeadBackColor" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblsFootImage" runat="server" Text="底部图片" /></td><td><asp:TextBox id="txtsFootImage" runat="server" /></td></tr>
    <tr><td><asp:Label id="lbslSelectForceColor" runat="server" Text="选中颜色" /></td><td><asp:TextBox id="txtsSelectForceColor" runat="server" /></td></tr>
  </table></asp:Panel>
  <asp:Panel id="pnlMenu" runat="server"><table>
    <tr><td><asp:Label id="lblnMenuID" runat="server" Text="菜单编号" /></td><td><asp:TextBox id="txtnMenuID" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblsMenuName" runat="server" Text="菜单名称" /></td><td><asp:TextBox id="txtsMenuName" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblMenusModuleID" runat="server" Text="模块编号" /></td><td><asp:TextBox id="txtMenusModuleID" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblMenusModuleName" runat="server" Text="模块名称" /></td><td><asp:TextBox id="txtMenusModuleName" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblsMenuPicture" runat="server" Text="菜单图片" /></td><td><asp:TextBox id="txtsMenuPicture" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblsDisableMenuPicture" runat="server" Text="禁用图片" /></td><td><asp:TextBox id="txtsDisableMenuPicture" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblnMenuOrder" runat="server" Text="顺序" /></td><td><asp:TextBox id="txtnMenuOrder" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblnMenuLevel" runat="server" Text="层次" /></td><td><asp:TextBox id="txtnMenuLevel" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblnParentMenuID" runat="server" Text="上级菜单" /></td><td><asp:TextBox id="txtnParentMenuID" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblnRootID" runat="server" Text="根菜单" /></td><td><asp:TextBox id="txtnRootID" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblnMenuStatus" runat="server" Text="状态" /></td><td><asp:TextBox id="txtnMenuStatus" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblnSystemOperateID" runat="server" Text="页面编号" /></td><td><asp:TextBox id="txtnSystemOperateID" runat="server" /></td></tr>
  </table></asp:Panel>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
</form>
</body>
</html>
