<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.Statements.MaterialStockPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label9" runat="server" Text="原料库存查询" />
  <table>
    <tr>
      <td><asp:CheckBox id="chkProductCode" runat="server" Text="原料编号" /></td><td><asp:TextBox id="TextBox1" runat="server" /></td>
      <td><asp:CheckBox id="CheckBox1" runat="server" Text="原料简称" /></td><td><asp:TextBox id="TextBox2" runat="server" /></td>
      <td><asp:CheckBox id="Checkbox3" runat="server" Text="物料员" /></td><td><asp:DropDownList id="ddlWLY" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ckbHCBH" runat="server" Text="仓库" /></td><td><asp:DropDownList id="ddlHCBH" runat="server" /></td>
      <td colspan="2"><asp:CheckBox id="NegativeStockCheckBox" runat="server" Text="负库存" /></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:Label id="Label2" runat="server" Text="记录数" /> <asp:Label id="lblRecordCount" runat="server" />
  <asp:Label id="Label8" runat="server" Text="数量合计" /> <asp:TextBox id="TextBox4" runat="server" ReadOnly="True" />
  <asp:Label id="Label1" runat="server" Text="金额合计" /> <asp:TextBox id="Textbox3" runat="server" ReadOnly="True" />
  <asp:Label id="Label16" runat="server" Text="原料库存" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="ProductCode" HeaderText="原料编号" />
      <asp:BoundColumn DataField="ProductionName" HeaderText="原料简称" />
      <asp:BoundColumn DataField="ProductType" HeaderText="类别" />
      <asp:BoundColumn DataField="StoreUnit" HeaderText="单位" />
      <asp:BoundColumn DataField="StockCode" HeaderText="仓库" />
      <asp:BoundColumn DataField="StockQty" HeaderText="库存数量" />
      <asp:BoundColumn DataField="dlIQC" HeaderText="待检数量" />
      <asp:BoundColumn DataField="StockPrice" HeaderText="单价" />
      <asp:BoundColumn DataField="StockCurrency" HeaderText="币别" />
      <asp:BoundColumn DataField="Amount" HeaderText="金额" />
      <asp:BoundColumn DataField="sWLYMC" HeaderText="物料员" />
      <asp:BoundColumn DataField="LastUpdate" HeaderText="最后更新" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtSql" runat="server" Visible="False" />
  <asp:TextBox id="txtSqlCount" runat="server" Visible="False" />
</form>
</body>
</html>
