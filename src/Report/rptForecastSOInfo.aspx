<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptForecastSOInfo" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312"><title>先行订单一览表</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="先行订单一览表" />
  <br><asp:Label id="lblDate" runat="server" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="sNBDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户订单号" />
      <asp:BoundColumn DataField="dtDDRQ" HeaderText="落单日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sKHBH" HeaderText="客户编号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="品号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="品名" />
      <asp:BoundColumn DataField="nDGSL" HeaderText="订单数量" />
      <asp:BoundColumn DataField="nFPSL" HeaderText="已分配" />
      <asp:BoundColumn DataField="nZCSL" HeaderText="未分配" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="Label2" runat="server" Text="没有资料" />
</form>
</body>
</html>
