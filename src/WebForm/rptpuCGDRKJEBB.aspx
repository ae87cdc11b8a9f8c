<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptpuCGDRKJEBB" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312"><title>入库金额表</title></head>
<body>
  <asp:Label id="Label1" runat="server" Text="入库金额表" />
  <asp:Label id="Label2" runat="server" /> <asp:Label id="lblDate" runat="server" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="sGYSBH" HeaderText="供应商编号" />
      <asp:BoundColumn DataField="sGYSJC" HeaderText="供应商简称" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="sCGDW" HeaderText="单位" />
      <asp:BoundColumn DataField="nSLSL" HeaderText="入库数量" />
      <asp:BoundColumn DataField="dlRKJE" HeaderText="入库金额" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="aa" runat="server" Text="合计：" /><asp:Label id="lblAmount" runat="server" />
</body>
</html>
