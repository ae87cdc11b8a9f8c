<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptStockAdjuest" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="原料盘点表" />
  <table>
    <tr>
      <td><asp:Label id="Label2" runat="server" Text="盘点月份" /></td><td><asp:Label id="lblAdjustDate" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="物料员" /></td><td><asp:Label id="lblAdjuestman" runat="server" /></td>
      <td><asp:Label id="lblNo" runat="server" /></td><td><asp:Label id="lblTotalNO" runat="server" /></td>
    </tr>
  </table>
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="sYLLB" HeaderText="类别" />
      <asp:BoundColumn DataField="sZZCS" HeaderText="制造商" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sHCBH" HeaderText="仓库" />
      <asp:BoundColumn DataField="dlSYKC" HeaderText="上月库存" />
      <asp:BoundColumn DataField="dlBYRK" HeaderText="本月入库" />
      <asp:BoundColumn DataField="dlBYCK" HeaderText="本月出库" />
      <asp:BoundColumn DataField="dlKCSL" HeaderText="账面库存" />
      <asp:BoundColumn DataField="dlKCDJ" HeaderText="单价" />
      <asp:BoundColumn DataField="dlKCJE" HeaderText="金额" />
      <asp:TemplateColumn HeaderText="盘点数量" />
    </Columns>
  </asp:DataGrid>
  <table>
    <tr>
      <td><asp:Label id="Label4" runat="server" Text="盘点人" /></td><td><asp:Label id="Label5" runat="server" /></td>
      <td><asp:Label id="Label6" runat="server" Text="复盘人" /></td><td><asp:Label id="Label7" runat="server" /></td>
      <td><asp:Label id="Label8" runat="server" Text="仓库主管" /></td><td><asp:Label id="Label9" runat="server" /></td>
      <td><asp:Label id="Label10" runat="server" Text="日期" /></td><td><asp:Label id="Label11" runat="server" /></td>
    </tr>
  </table>
  <asp:Label id="Label13" runat="server" />
</form>
</body>
</html>
