<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.RawMaterialQuotePage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblDetailCaption" runat="server" />
  <asp:TextBox id="MaterialCodeBox" runat="server" Visible="False" />
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="sBJDH" HeaderText="报价单号" />
      <asp:BoundColumn DataField="dtBJRQ" HeaderText="报价日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sGYSBH" HeaderText="供应商编号" />
      <asp:BoundColumn DataField="sGYSJC" HeaderText="供应商简称" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="dlBJDJ" HeaderText="单价" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="nZDCGL" HeaderText="最低采购量" />
      <asp:BoundColumn DataField="sCGDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sCGY" HeaderText="采购员" />
      <asp:BoundColumn DataField="sCGDD" HeaderText="采购地点" />
      <asp:BoundColumn DataField="nJHQZQ" HeaderText="交货周期" />
    </Columns>
  </asp:DataGrid>
</form>
</body>
</html>
