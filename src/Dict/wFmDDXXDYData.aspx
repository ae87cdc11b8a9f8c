<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.wFmDDXXDYData" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblDetailCaption" runat="server" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sNBDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="sDDLB" HeaderText="订单类别" />
      <asp:BoundColumn DataField="nDDHH" HeaderText="行号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nDGSL" HeaderText="订购数量" />
      <asp:BoundColumn DataField="nBDDY" HeaderText="本单对应" />
      <asp:BoundColumn DataField="nHJDY" HeaderText="合计对应" />
      <asp:BoundColumn DataField="dtJHRQ" HeaderText="交货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtnID" runat="server" Visible="False" />
</form>
</body>
</html>
