<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.wFmCGDMXLB" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblDetailCaption" runat="server" />
  <asp:TextBox id="txtnID" runat="server" Visible="False" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="sCGDH" HeaderText="采购单号" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="nCGSL" HeaderText="采购数量" />
      <asp:BoundColumn DataField="nSHSL" HeaderText="已收数量" />
      <asp:BoundColumn DataField="nZC" HeaderText="未交数量" />
      <asp:BoundColumn DataField="sCGDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sGYSBH" HeaderText="供应商编号" />
      <asp:BoundColumn DataField="sGYSJC" HeaderText="供应商简称" />
      <asp:BoundColumn DataField="dtJHRQ" HeaderText="交货日期" DataFormatString="{0:d}" />
    </Columns>
  </asp:DataGrid>
</form>
</body>
</html>
