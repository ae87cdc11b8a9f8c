<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptsmSHZLFXtoExcel" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312"><title>出货资料分析</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Panel id="Panel1" runat="server">
    <asp:Label id="Label1" runat="server" Text="出货资料分析" />
    <table>
      <tr><td><asp:Label id="Label10" runat="server" Text="公司：" /><asp:Label id="CompanyLabel" runat="server" /></td>
        <td><asp:Label id="Label2" runat="server" Text="客户：" /><asp:Label id="CustomerCodeLabel" runat="server" /></td></tr>
      <tr><td><asp:Label id="Label3" runat="server" Text="送货日期：" /><asp:Label id="ShipDateLabel" runat="server" /></td>
        <td><asp:Label id="lblCurrency" runat="server" Text="币种：" /><asp:Label id="CurrencyLabel" runat="server" /></td></tr>
    </table>
  </asp:Panel>
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="nXH" HeaderText="序号" />
      <asp:BoundColumn DataField="dtSHRQ" HeaderText="送货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sSHDBH" HeaderText="送货单号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="品号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="品名" />
      <asp:BoundColumn DataField="nSHSL" HeaderText="数量" />
      <asp:BoundColumn DataField="dlXSJE" HeaderText="销售金额" DataFormatString="{0:n2}" />
      <asp:BoundColumn DataField="dlDWCB" HeaderText="单位成本" DataFormatString="{0:n4}" />
      <asp:BoundColumn DataField="dlCBJE" HeaderText="成本金额" DataFormatString="{0:n2}" />
      <asp:BoundColumn DataField="dlLR" HeaderText="利润" DataFormatString="{0:n2}" />
      <asp:BoundColumn DataField="sNBDDBH" HeaderText="订单编号" />
    </Columns>
  </asp:DataGrid>
  <asp:Panel id="pnlTotal" runat="server">
    <table>
      <tr><td><asp:Label id="Label4" runat="server" Text="合计" /></td><td><asp:Label id="QuantityTotalLabel" runat="server" /></td></tr>
      <tr><td>销售金额</td><td><asp:Label id="SalesTotalLabel" runat="server" /></td></tr>
      <tr><td>成本金额</td><td><asp:Label id="CostTotalLabel" runat="server" /></td></tr>
      <tr><td>利润</td><td><asp:Label id="ProfitLabel" runat="server" /></td></tr>
      <tr><td>利润率(%)</td><td><asp:Label id="MarginLabel" runat="server" /></td></tr>
    </table>
  </asp:Panel>
</form>
</body>
</html>
