<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.wFmDDFPMX" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblDetailCaption" runat="server" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="sFPBH" HeaderText="发票号" />
      <asp:BoundColumn DataField="dtFPRQ" HeaderText="发票日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sNBDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sKHDH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="sCPDW" HeaderText="单位" />
      <asp:BoundColumn DataField="nSHDSL" HeaderText="数量" />
      <asp:BoundColumn DataField="dlFPDJ" HeaderText="单价" />
      <asp:BoundColumn DataField="dlFPJE" HeaderText="金额" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtnID" runat="server" Visible="False" />
</form>
</body>
</html>
