<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.xSOReport" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>销售报表</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="销售报表" />
  <p><asp:Label id="Label13" runat="server" Text="页码" /> <asp:TextBox id="txtPageNo" runat="server" Text="1" />
    <asp:Label id="Label14" runat="server" Text="每页行数" /> <asp:TextBox id="txtLines" runat="server" Text="50" /></p>
  <p><asp:Label id="Label17" runat="server" Text="订单出货明细表 / 订单金额报表" /><br>
    <asp:Label id="Label16" runat="server" Text="落单日期" /> <asp:TextBox id="TextBox10" runat="server" />
    <asp:Label id="Label15" runat="server" Text="至" /> <asp:TextBox id="TextBox9" runat="server" />
    <asp:Label id="Label18" runat="server" Text="客户编号" /> <asp:TextBox id="TextBox11" runat="server" />
    <asp:Label id="Label19" runat="server" Text="订单编号" /> <asp:TextBox id="TextBox12" runat="server" />
    <asp:ImageButton id="ImageButton5" runat="server" AlternateText="出货明细" />
    <asp:Button id="btnSearch" runat="server" Text="订单金额报表" /></p>
  <p><asp:Label id="Label6" runat="server" Text="取消订单一览表" /><br>
    <asp:Label id="Label5" runat="server" Text="落单日期" /> <asp:TextBox id="TextBox4" runat="server" />
    <asp:Label id="Label4" runat="server" Text="至" /> <asp:TextBox id="TextBox3" runat="server" />
    <asp:ImageButton id="ImageButton2" runat="server" AlternateText="报表" />
    <asp:ImageButton id="ImageButton8" runat="server" AlternateText="导出Excel" /></p>
  <p><asp:Label id="Label9" runat="server" Text="纳期未达成一览表" /><br>
    <asp:Label id="Label8" runat="server" Text="纳期" /> <asp:TextBox id="TextBox6" runat="server" />
    <asp:Label id="Label7" runat="server" Text="至" /> <asp:TextBox id="TextBox5" runat="server" />
    <asp:Label id="Label25" runat="server" Text="客户编号" /> <asp:TextBox id="TextBox13" runat="server" />
    <asp:Label id="Label36" runat="server" Text="品号/品名" /> <asp:TextBox id="Textbox16" runat="server" />
    <asp:Label id="Label40" runat="server" Text="订单类别" />
    <asp:DropDownList id="ddlClass" runat="server">
      <asp:ListItem Value="ALL">所有类别</asp:ListItem>
      <asp:ListItem Value="正常订单">正常订单</asp:ListItem>
      <asp:ListItem Value="先行订单">先行订单</asp:ListItem>
    </asp:DropDownList>
    <asp:ImageButton id="ImageButton3" runat="server" AlternateText="报表" />
    <asp:ImageButton id="ImageButton9" runat="server" AlternateText="导出Excel" /></p>
  <p><asp:Label id="Label10" runat="server" Text="出货明细表" /><br>
    <asp:Label id="Label11" runat="server" Text="送货日期" /> <asp:TextBox id="txtDeliveryFM" runat="server" />
    <asp:Label id="Label37" runat="server" Text="至" /> <asp:TextBox id="txtDeliveryTO" runat="server" />
    <asp:Label id="Label38" runat="server" Text="客户编号" /> <asp:TextBox id="txtCustomercode1" runat="server" />
    <asp:Label id="Label39" runat="server" Text="客户订单号" /> <asp:TextBox id="txtCustomerPO" runat="server" />
    <asp:Label id="Label12" runat="server" Text="品号/品名" /> <asp:TextBox id="txtPartNO1" runat="server" />
    <asp:Label id="Label45" runat="server" Text="公司" /> <asp:DropDownList id="DropDownList1" runat="server" />
    <asp:ImageButton id="ImageButton4" runat="server" AlternateText="报表" />
    <asp:ImageButton id="ImageButton6" runat="server" AlternateText="导出Excel" /></p>
  <p><asp:Label id="Label44" runat="server" Text="订单纳期达成统计" /><br>
    <asp:Label id="Label42" runat="server" Text="纳期" /> <asp:TextBox id="TextBox8" runat="server" />
    <asp:Label id="Label43" runat="server" Text="至" /> <asp:TextBox id="TextBox17" runat="server" />
    <asp:ImageButton id="ImageButton15" runat="server" AlternateText="导出Excel" /></p>
  <p><asp:Label id="Label3" runat="server" Text="订单销售金额报表" /><br>
    <asp:Label id="Label41" runat="server" Text="日期" /> <asp:TextBox id="txtSHRQFM1" runat="server" />
    <asp:Label id="Label2" runat="server" Text="至" /> <asp:TextBox id="txtSHRQTO1" runat="server" />
    <asp:Label id="Label20" runat="server" Text="客户编号" /> <asp:TextBox id="txtHKBH1" runat="server" />
    <asp:RadioButtonList id="rbtnlstType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
      <asp:ListItem Value="0" Selected="True">预计销售金额（按纳期）</asp:ListItem>
      <asp:ListItem Value="1">销售金额（按送货日期）</asp:ListItem>
    </asp:RadioButtonList>
    <asp:ImageButton id="btnXSJEBB" runat="server" AlternateText="报表" />
    <asp:ImageButton id="ImageButton1" runat="server" AlternateText="导出Excel" /></p>
  <p><asp:Label id="Label33" runat="server" Text="出货资料分析" /><br>
    <asp:Label id="Label30" runat="server" Text="客户编号" /> <asp:TextBox id="Textbox1" runat="server" />
    <asp:Label id="Label24" runat="server" Text="公司" /> <asp:DropDownList id="SalesUnitDropDown" runat="server" />
    <asp:Label id="Label32" runat="server" Text="送货日期" /> <asp:TextBox id="Textbox7" runat="server" />
    <asp:Label id="Label31" runat="server" Text="至" /> <asp:TextBox id="Textbox2" runat="server" />
    <asp:ImageButton id="Imagebutton7" runat="server" AlternateText="分析" />
    <asp:ImageButton id="Imagebutton13" runat="server" AlternateText="导出Excel" /></p>
  <p><asp:Label id="Label29" runat="server" Text="产品利润分析" /><br>
    <asp:Label id="Label26" runat="server" Text="客户编号" /> <asp:TextBox id="Textbox14" runat="server" />
    <asp:Label id="Label28" runat="server" Text="订单日期" /> <asp:TextBox id="Textbox18" runat="server" />
    <asp:Label id="Label27" runat="server" Text="至" /> <asp:TextBox id="Textbox15" runat="server" />
    <asp:ImageButton id="Imagebutton11" runat="server" AlternateText="导出Excel" /></p>
  <p><asp:Label id="Label21" runat="server" Text="先行订单一览表" /><br>
    <asp:Label id="Label22" runat="server" Text="落单日期" /> <asp:TextBox id="txtDateFM" runat="server" />
    <asp:Label id="Label23" runat="server" Text="至" /> <asp:TextBox id="txtDateTO" runat="server" />
    客户编号 <asp:TextBox id="txtCustomerCode" runat="server" />
    <asp:Label id="Label34" runat="server" Text="客户订单号" /> <asp:TextBox id="Textbox19" runat="server" />
    <asp:Label id="Label35" runat="server" Text="品号/品名" /> <asp:TextBox id="Textbox20" runat="server" />
    <asp:RadioButtonList id="RadioButtonList1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
      <asp:ListItem Value="0" Selected="True">全部</asp:ListItem>
      <asp:ListItem Value="1">未分配完</asp:ListItem>
    </asp:RadioButtonList>
    <asp:ImageButton id="ImageButton12" runat="server" AlternateText="导出Excel" /></p>
</form>
</body>
</html>
