<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptMaterialInfoForSaleOrderSum" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="欠料汇总表" Font-Size="16pt" />
  <asp:Label id="lblDate" runat="server" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="MaterialCode" HeaderText="物料编号" />
      <asp:BoundColumn DataField="MaterialName" HeaderText="物料简称" />
      <asp:BoundColumn DataField="STOREUNIT" HeaderText="单位" />
      <asp:BoundColumn DataField="ZXQSL" HeaderText="需求量" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="XCSL" HeaderText="现存量" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="IQCSTOCK" HeaderText="IQC库存" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="CGZTSL" HeaderText="采购在途" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="YFPSL" HeaderText="已预约" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="QLSL" HeaderText="欠数量" DataFormatString="{0:0.####}" />
    </Columns>
  </asp:DataGrid>
</form>
</body>
</html>
