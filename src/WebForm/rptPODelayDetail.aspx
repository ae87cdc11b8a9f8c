<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptPODelayDetail" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>供应商交货超期统计表</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Panel id="Panel1" runat="server">
    <asp:Label id="Label1" runat="server" Text="供应商交货超期统计表" />
    <asp:Label id="lblDateFmTo" runat="server" /> <asp:Label id="lblPages" runat="server" />
    <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True">
      <PagerStyle Visible="False" />
      <Columns>
        <asp:BoundColumn DataField="TRANFLMID" HeaderText="编号" />
        <asp:BoundColumn DataField="VENDOR" HeaderText="供应商" />
        <asp:BoundColumn DataField="PO_NO" HeaderText="采购单号" />
        <asp:BoundColumn DataField="TRAN_DATE" HeaderText="收料日期" DataFormatString="{0:d}" />
        <asp:BoundColumn DataField="PART_NO" HeaderText="原料编号" />
        <asp:BoundColumn DataField="requestdate" HeaderText="交货日期" DataFormatString="{0:d}" />
        <asp:BoundColumn DataField="PARTNAME" HeaderText="原料简称" />
        <asp:BoundColumn DataField="PURCHASEQTY" HeaderText="采购数量" />
        <asp:BoundColumn DataField="TRAN_QTY" HeaderText="收料数量" />
        <asp:BoundColumn DataField="STOCK_UNIT" HeaderText="单位" />
        <asp:BoundColumn DataField="CURRENCY" HeaderText="币别" />
        <asp:BoundColumn DataField="PURCHASEPRICE" HeaderText="单价" />
        <asp:BoundColumn DataField="AMOUNT" HeaderText="金额" DataFormatString="{0:n2}" />
        <asp:BoundColumn DataField="BUYER" HeaderText="采购员" />
        <asp:BoundColumn DataField="WH_TO" HeaderText="仓库" />
      </Columns>
    </asp:DataGrid>
  </asp:Panel>
</form>
</body>
</html>
