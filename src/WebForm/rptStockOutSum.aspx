<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptStockOutSum" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <h3><asp:Label id="Label1" runat="server" Text="领料汇总表" /></h3> <asp:Label id="lblSerial" runat="server" />
  <table>
    <tr>
      <td><asp:Label id="Label2" runat="server" Text="日期：" /><asp:Label id="lbldate" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="领用部门：" /><asp:Label id="lblDept" runat="server" /></td>
      <td><asp:Label id="Label4" runat="server" Text="物料员：" /><asp:Label id="lblMaterialerCode" runat="server" /></td>
      <td><asp:Label id="Label5" runat="server" Text="出仓批号：" /><asp:Label id="lblPI" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label6" runat="server" Text="仓库：" /><asp:Label id="lblWarehouse" runat="server" /></td>
      <td><asp:Label id="lblNo" runat="server" /> <asp:Label id="lblTotalNO" runat="server" /></td>
      <td colspan="2"><asp:Label id="lblPrint" runat="server" /></td>
    </tr>
  </table>
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True">
    <PagerStyle Visible="False" />
    <Columns>
      <asp:BoundColumn DataField="partname" HeaderText="原料" />
      <asp:BoundColumn DataField="sSFHB" HeaderText="环保" />
      <asp:BoundColumn DataField="sHCBH" HeaderText="仓库" />
      <asp:BoundColumn DataField="stockqty" HeaderText="库存" />
      <asp:BoundColumn DataField="tran_qty" HeaderText="领料数量" />
      <asp:BoundColumn DataField="dlIQC" HeaderText="IQC数量" />
      <asp:TemplateColumn HeaderText="实发数量" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblJobCodeList" runat="server" />
  <table>
    <tr>
      <td><asp:Label id="Label7" runat="server" Text="数量合计：" /><asp:Label id="lblCountQty" runat="server" /></td>
      <td><asp:Label id="Label8" runat="server" Text="金额合计：" /><asp:Label id="lblCountAmount" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label9" runat="server" Text="发料：" /></td><td><asp:Label id="Label10" runat="server" Text="领料：" /></td>
      <td><asp:Label id="Label11" runat="server" Text="审核：" /></td><td><asp:Label id="Label12" runat="server" Text="制表：" /><asp:Label id="lblAdjuestman" runat="server" /></td>
    </tr>
  </table>
  <asp:Label id="Label13" runat="server" />
</form>
</body>
</html>
