<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.wFmCGDYFZK" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblDetailCaption" runat="server" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="sSHDBH" HeaderText="收料单号" />
      <asp:BoundColumn DataField="sFPBH" HeaderText="发票号码" />
      <asp:BoundColumn DataField="sFKDXBH" HeaderText="供应商编号" />
      <asp:BoundColumn DataField="sFKDXMC" HeaderText="供应商名称" />
      <asp:BoundColumn DataField="dtYFRQ" HeaderText="应付日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sFKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="dlYFJE" HeaderText="应付金额" DataFormatString="{0:n2}" />
      <asp:BoundColumn DataField="dlFKJE" HeaderText="已付金额" DataFormatString="{0:n2}" />
      <asp:BoundColumn DataField="sYFZKBZ" HeaderText="备注" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtnID" runat="server" Visible="False" />
</form>
</body>
</html>
