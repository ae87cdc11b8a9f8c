<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptPONotInputDetail" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>采购未交明细表</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Panel id="Panel1" runat="server">
    <asp:Label id="Label1" runat="server" Text="采购未交明细表" />
    <asp:Label id="lblDateFmTo" runat="server" /> <asp:Label id="lblPages" runat="server" />
    <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True">
      <PagerStyle Visible="False" />
      <Columns>
        <asp:BoundColumn DataField="PurchaseDetailID" HeaderText="编号" />
        <asp:BoundColumn DataField="PurchaseCode" HeaderText="采购单号" />
        <asp:BoundColumn DataField="VENDOR" HeaderText="供应商" />
        <asp:BoundColumn DataField="RequestDate" HeaderText="交货日期" DataFormatString="{0:d}" />
        <asp:BoundColumn DataField="MaterialCode" HeaderText="原料编号" />
        <asp:BoundColumn DataField="MaterialName" HeaderText="原料简称" />
        <asp:BoundColumn DataField="PurchaseQty" HeaderText="采购数量" />
        <asp:BoundColumn DataField="NOTRECEIVEQTY" HeaderText="未交数量" />
        <asp:BoundColumn DataField="STOREUNIT" HeaderText="单位" />
        <asp:BoundColumn DataField="CURRENCY" HeaderText="币别" />
        <asp:BoundColumn DataField="PURCHASEPRICE" HeaderText="单价" />
        <asp:BoundColumn DataField="AMOUNT" HeaderText="未交金额" DataFormatString="{0:n2}" />
        <asp:BoundColumn DataField="BUYER" HeaderText="采购员" />
        <asp:BoundColumn DataField="Remark" HeaderText="备注" />
      </Columns>
    </asp:DataGrid>
  </asp:Panel>
</form>
</body>
</html>
