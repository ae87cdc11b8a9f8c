<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.acYSZKReport" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>应收报表</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblDetailCaption" runat="server" Text="应收报表" />
  <p><asp:Label id="Label1" runat="server" Text="客户对帐单" /><br>
    <asp:Label id="Label18" runat="server" Text="客户编号" /> <asp:TextBox id="txtKHBH" runat="server" />
    <asp:Label id="Label12" runat="server" Text="截止日期" /> <asp:TextBox id="txtTo" runat="server" />
    <asp:Label id="Label22" runat="server" Text="页码" /> <asp:TextBox id="txtPageNo" runat="server" Text="1" Width="40" />
    <asp:Label id="Label23" runat="server" Text="每页行数" /> <asp:TextBox id="txtLines" runat="server" Text="12" Width="40" />
    <asp:Label id="Label19" runat="server" Text="小数位" /> <asp:TextBox id="txtDOT" runat="server" Text="2" Width="40" />
    <asp:Button id="btnYSDZD" runat="server" Text="对帐单" /> <asp:Button id="btnYSDZD_DC" runat="server" Text="导出" /></p>
  <p><asp:Label id="Label2" runat="server" Text="应收差异表" /><br>
    <asp:Label id="Label3" runat="server" Text="客户编号" /> <asp:TextBox id="Textbox5" runat="server" />
    <asp:Label id="Label4" runat="server" Text="送货日期" /> <asp:TextBox id="Textbox2" runat="server" />
    <asp:Label id="Label5" runat="server" Text="至" /> <asp:TextBox id="TextBox1" runat="server" />
    <asp:Button id="Button1" runat="server" Text="差异表" /></p>
  <p><asp:Label id="Label6" runat="server" Text="未收款报表" /><br>
    <asp:Label id="Label7" runat="server" Text="客户编号" /> <asp:TextBox id="Textbox6" runat="server" />
    <asp:Label id="Label8" runat="server" Text="送货日期" /> <asp:TextBox id="Textbox4" runat="server" />
    <asp:Label id="Label9" runat="server" Text="至" /> <asp:TextBox id="TextBox3" runat="server" />
    <asp:Button id="Button3" runat="server" Text="未收款报表" /></p>
  <p><asp:Label id="Label11" runat="server" Text="应收余额表  截止日期" /> <asp:TextBox id="Textbox8" runat="server" />
    <asp:Button id="Button2" runat="server" Text="应收余额表" /></p>
</form>
</body>
</html>
