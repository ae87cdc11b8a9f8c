<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.xSOReport1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>销售金额报表</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label44" runat="server" Text="销售金额报表" />
  <asp:Label id="Label13" runat="server" /><asp:TextBox id="txtPageNo" runat="server" Visible="False" />
  <asp:TextBox id="txtLines" runat="server" Visible="False" />
  <p><asp:Label id="Label33" runat="server" Text="全部客户按产品类别的销售金额" /><br>
    <asp:Label id="Label42" runat="server" Text="日期" /> <asp:TextBox id="TextBox8" runat="server" />
    <asp:Label id="Label43" runat="server" Text="至" /> <asp:TextBox id="TextBox17" runat="server" />
    <asp:RadioButtonList id="RadioButtonList1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" />
    <asp:Button id="Button1" runat="server" Text="预计销售金额（按纳期）导出" />
    <asp:Button id="Button2" runat="server" Text="销售金额（按送货日期）导出" /></p>
  <p><asp:Label id="Label32" runat="server" Text="客户销售金额" /><br>
    <asp:Label id="Label30" runat="server" Text="客户编号" /> <asp:TextBox id="txtCust" runat="server" />
    <asp:Label id="Label31" runat="server" Text="送货日期" /> <asp:TextBox id="txtRequestDateFM" runat="server" />
    <asp:Label id="Label14" runat="server" Text="至" /> <asp:TextBox id="txtRequestDateTO" runat="server" />
    币种 <asp:DropDownList id="ddlCurrency" runat="server" />
    <asp:ImageButton id="ImageButton13" runat="server" AlternateText="导出Excel" />
    <asp:ImageButton id="ImageButton14" runat="server" AlternateText="订单销售金额报表" /></p>
</form>
</body>
</html>
