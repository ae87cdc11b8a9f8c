<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.Statements.rptDelaySO" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>纳期未达成一览表</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="纳期未达成一览表" />
  <br><asp:Label id="lblCustomer" runat="server" /> <asp:Label id="lblDate" runat="server" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True">
    <PagerStyle Visible="False" />
    <Columns>
      <asp:ButtonColumn DataTextField="sNBDDBH" HeaderText="订单编号" CommandName="Select" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户订单号" />
      <asp:BoundColumn DataField="Part_NO" HeaderText="品名" />
      <asp:BoundColumn DataField="dtDDRQ" HeaderText="落单日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="dtJHRQ" HeaderText="纳期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="nDGSL" HeaderText="订单数量" />
      <asp:BoundColumn DataField="nSHSL" HeaderText="已送货" />
      <asp:BoundColumn DataField="notshipqty" HeaderText="注残数量" />
      <asp:BoundColumn DataField="notshipamount" HeaderText="注残金额" DataFormatString="{0:n2}" />
      <asp:BoundColumn DataField="sGZDBHLIST" HeaderText="工作单" />
      <asp:BoundColumn DataField="sDDBZ" HeaderText="备注" />
    </Columns>
  </asp:DataGrid>
</form>
</body>
</html>
