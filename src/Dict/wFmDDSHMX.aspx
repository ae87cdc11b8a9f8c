<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.wFmDDSHMX" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblDetailCaption" runat="server" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="sSHDBH" HeaderText="送货单号" />
      <asp:BoundColumn DataField="dtSHRQ" HeaderText="送货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sNBDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nSHSL" HeaderText="送货数量" />
      <asp:BoundColumn DataField="sCPDW" HeaderText="单位" />
      <asp:BoundColumn DataField="nBZXS" HeaderText="箱数" />
      <asp:BoundColumn DataField="dlBZJZ" HeaderText="净重" />
      <asp:BoundColumn DataField="dlBZZL" HeaderText="毛重" />
      <asp:BoundColumn DataField="sBZXX" HeaderText="箱型" />
      <asp:BoundColumn DataField="sBZXH" HeaderText="箱号" />
      <asp:BoundColumn DataField="sYSFS" HeaderText="运输方式" />
      <asp:BoundColumn DataField="FPZWSM" HeaderText="发票状态" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtnID" runat="server" Visible="False" />
</form>
</body>
</html>
