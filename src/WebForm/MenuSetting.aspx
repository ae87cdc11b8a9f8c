<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.MenuSetting" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="Stubs" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <table style="width:100%"><tr>
    <td style="width:260px;vertical-align:top"><iewc:TreeView id="treMenu" runat="server" /></td>
    <td style="vertical-align:top"><span id="treeModify" runat="server"></span><asp:Label id="lblFrame" runat="server" /></td>
  </tr></table>
</form>
</body>
</html>
