<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.wFmDDYSZK" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblDetailCaption" runat="server" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="sSKDXBH" HeaderText="客户编号" />
      <asp:BoundColumn DataField="sSKDXMC" HeaderText="客户名称" />
      <asp:BoundColumn DataField="dtYSRQ" HeaderText="应收日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sSHDBH" HeaderText="送货单号" />
      <asp:BoundColumn DataField="sFPBH" HeaderText="发票号" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="dlYSJE" HeaderText="应收金额" />
      <asp:BoundColumn DataField="dlSKJE" HeaderText="已收金额" />
      <asp:BoundColumn DataField="dlYSJY" HeaderText="余额" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
      <asp:BoundColumn DataField="sYSZKBZ" HeaderText="备注" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtnID" runat="server" Visible="False" />
</form>
</body>
</html>
