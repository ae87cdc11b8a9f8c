<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.SalesOrderBalanceExport" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312"><title>订单金额报表</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="订单金额报表" />
  <br><asp:Label id="lblDate" runat="server" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="sNBDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户订单号" />
      <asp:BoundColumn DataField="sKHBH" HeaderText="客户编号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="dtDDRQ" HeaderText="订单日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币种" />
      <asp:BoundColumn DataField="dlDDJE" HeaderText="订单金额" DataFormatString="{0:n2}" />
      <asp:BoundColumn DataField="dlSHJE" HeaderText="已送货金额" DataFormatString="{0:n2}" />
      <asp:BoundColumn DataField="dlWSHJE" HeaderText="未送货金额" DataFormatString="{0:n2}" />
    </Columns>
  </asp:DataGrid>
</form>
</body>
</html>
