<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptShipmentDetail" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312"><title>出货明细表</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="公司：" />
  <br><asp:Label id="Label2" runat="server" Text="出货明细表" />
  <br><asp:Label id="lblDate" runat="server" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="sSHDBH" HeaderText="送货单号" />
      <asp:BoundColumn DataField="dtSHRQ" HeaderText="送货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户订单号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="品号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="品名" />
      <asp:BoundColumn DataField="nSHSL" HeaderText="送货数量" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币种" />
      <asp:BoundColumn DataField="dlDGDJ" HeaderText="单价" DataFormatString="{0:n4}" />
      <asp:BoundColumn DataField="dlSHDJE" HeaderText="金额" DataFormatString="{0:n2}" />
      <asp:BoundColumn DataField="dtJHRQ" HeaderText="纳期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sYSFS" HeaderText="运输方式" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="Label3" runat="server" Text="制表：" /> <asp:Label id="Label6" runat="server" Text="审核：" />
  <asp:Label id="Label7" runat="server" />
</form>
</body>
</html>
