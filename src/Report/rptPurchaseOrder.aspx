<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenraNor.Report.rptPurchaseOrder" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>采购订单</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Image id="Image1" runat="server" AlternateText="LOGO" />
  <asp:Label id="Label1" runat="server" Text="示例公司" />
  <asp:Label id="Label2" runat="server" Text="采购订单 PURCHASE ORDER" />
  <table>
    <tr><td><asp:Label id="Label3" runat="server" Text="供应商：" /></td><td><asp:Label id="lblVendorName" runat="server" /></td>
      <td><asp:Label id="Label4" runat="server" Text="订单编号：" /></td><td><asp:Label id="lblPurchaseCode" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label5" runat="server" Text="地址：" /></td><td><asp:Label id="lblAddr" runat="server" /></td>
      <td><asp:Label id="Label6" runat="server" Text="订单日期：" /></td><td><asp:Label id="lblPrintDate" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label7" runat="server" Text="联系人：" /></td><td><asp:Label id="lblContactor" runat="server" /></td>
      <td><asp:Label id="Label8" runat="server" Text="付款方式：" /></td><td><asp:Label id="lblPaymentType" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label9" runat="server" Text="电话：" /></td><td><asp:Label id="lblTel" runat="server" /></td>
      <td><asp:Label id="Label10" runat="server" Text="币别：" /></td><td><asp:Label id="lblCurrency" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label11" runat="server" Text="传真：" /></td><td><asp:Label id="lblFax" runat="server" /></td>
      <td><asp:Label id="Label12" runat="server" Text="送货地址：" /></td><td><asp:Label id="lblAddress" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label13" runat="server" Text="交货：" /></td><td><asp:Label id="lblDelivery" runat="server" /></td>
      <td><asp:Label id="Label14" runat="server" Text="地区：" /></td><td><asp:Label id="lblArea" runat="server" /></td></tr>
  </table>
  <table>
    <tr><td><asp:Label id="Label15" runat="server" Text="行号" /></td><td><asp:Label id="Label16" runat="server" Text="品名规格" /></td>
      <td><asp:Label id="Label17" runat="server" Text="厂牌" /></td><td><asp:Label id="Label18" runat="server" Text="单位" /></td>
      <td><asp:Label id="Label19" runat="server" Text="数量" /></td><td><asp:Label id="Label20" runat="server" Text="单价" /></td>
      <td><asp:Label id="Label21" runat="server" Text="金额" /></td><td><asp:Label id="Label22" runat="server" Text="交货日期" /></td></tr>
    <tr valign="top"><td><asp:Label id="lblNO" runat="server" /></td><td><asp:Label id="lblPart" runat="server" /></td>
      <td><asp:Label id="lblBrand" runat="server" /></td><td><asp:Label id="lblUnit" runat="server" /></td>
      <td><asp:Label id="lblQty" runat="server" /></td><td><asp:Label id="lblPrice" runat="server" /></td>
      <td><asp:Label id="lblAmount" runat="server" /></td><td><asp:Label id="lblDate" runat="server" /></td></tr>
  </table>
  <asp:Label id="lblContinue" runat="server" Text="（续下页）" />
  <asp:Label id="Label33" runat="server" Text="合计：" /><asp:Label id="lblTotalAmount" runat="server" />
  <asp:Label id="lblPages" runat="server" />
  <asp:Label id="Label23" runat="server" />
  <asp:Label id="Label24" runat="server" Text="备注 2:请于送货单上注明本订单编号。" />
  <table>
    <tr><td><asp:Label id="Label25" runat="server" Text="采购：" /><asp:Label id="lblBuyer" runat="server" /></td>
      <td><asp:Label id="Label26" runat="server" Text="审核：" /><asp:Label id="lblChecker" runat="server" /></td>
      <td><asp:Label id="Label27" runat="server" Text="供应商确认：" /></td></tr>
  </table>
  <asp:Label id="Label28" runat="server" Text="请确认后回传。" />
  <asp:Label id="Label29" runat="server" />
  <asp:Label id="Label30" runat="server" />
  <asp:Label id="Label34" runat="server" />
</form>
</body>
</html>
