<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.wFmMenuInfo" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="Stubs" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Button id="btnRefresh" runat="server" Text="刷新" />
  <asp:Button id="btnDict" runat="server" Text="数据字典" />
  <asp:Button id="Button1" runat="server" Text="关闭" Visible="False" />
  <asp:HyperLink id="Hyperlink1" runat="server" />
  <table style="width:100%;height:90%"><tr>
    <td style="width:220px;vertical-align:top"><iewc:TreeView id="MainMeun" runat="server" /></td>
    <td style="vertical-align:top"><asp:Label id="lblFrame" runat="server" />
      <iframe name="MainFrame" style="width:100%;height:600px" frameborder="0"></iframe></td>
  </tr></table>
</form>
</body>
</html>
