<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.ProductionSummaryReport" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="包装统计表" Font-Size="16pt" />
  <asp:Label id="Label2" runat="server" Text="包装日期：" /> <asp:Label id="lblDate" runat="server" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="sCPDW" HeaderText="单位" />
      <asp:BoundColumn DataField="nBZSL" HeaderText="包装数量" />
      <asp:BoundColumn DataField="dlDGDJ" HeaderText="单价" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlBBJE_HJ" HeaderText="金额" DataFormatString="{0:n2}" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="Label6" runat="server" Text="金额合计：" /> <asp:Label id="lblAmount" runat="server" />
  <asp:Label id="Label3" runat="server" Text="制表：" /> <asp:Label id="Label4" runat="server" Text="审核：" />
  <asp:Label id="Label5" runat="server" /> <asp:Label id="Label7" runat="server" /> <asp:Label id="Label9" runat="server" />
  <asp:Label id="Label10" runat="server" /> <asp:Label id="Label11" runat="server" /> <asp:Label id="Label13" runat="server" />
</form>
</body>
</html>
