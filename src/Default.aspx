<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.Default" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="Stubs" %>
<%@ Register TagPrefix="uc1" TagName="UCFoot" Src="UCFoot.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>Fabrikam ERP</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Panel id="pnlIndex1" runat="server">
    <asp:HyperLink id="Hyperlink1" runat="server" /> <asp:HyperLink id="Hyperlink2" runat="server" /> <asp:HyperLink id="Hyperlink3" runat="server" />
    <asp:HyperLink id="Hyperlink4" runat="server" /> <asp:HyperLink id="Hyperlink5" runat="server" />
    <asp:HyperLink id="hplCalendar" runat="server" /> <asp:HyperLink id="hplCalculator" runat="server" />
    <asp:ImageButton id="ibtHelp" runat="server" AlternateText="帮助" /> <asp:ImageButton id="ibtTools" runat="server" AlternateText="工具" />
    <asp:ImageButton id="ibtLogin" runat="server" AlternateText="登录" />
  </asp:Panel>
  <table style="width:100%;height:90%"><tr>
    <td style="width:200px;vertical-align:top"><asp:Panel id="pnlLeft" runat="server"><iewc:TreeView id="MainMeun" runat="server" /></asp:Panel></td>
    <td style="vertical-align:top"><asp:Label id="Label1" runat="server" /><asp:Label id="lblFrame" runat="server" /></td>
  </tr></table>
  <uc1:UCFoot id="UCFoot1" runat="server" />
</form>
</body>
</html>
