<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.wFmCGDSHMX" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblDetailCaption" runat="server" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sSLDH" HeaderText="收料单号" />
      <asp:BoundColumn DataField="dtSLRQ" HeaderText="收料日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sGYSSHDH" HeaderText="送货单号" />
      <asp:BoundColumn DataField="sCGDH" HeaderText="采购单号" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="nSLSL" HeaderText="收料数量" />
      <asp:BoundColumn DataField="sSLDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sHCBH" HeaderText="仓库" />
      <asp:BoundColumn DataField="sSLRY" HeaderText="收料人员" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtnID" runat="server" Visible="False" />
</form>
</body>
</html>
