<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.stCPKCfrm01" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label9" runat="server" Text="成品库存查询" />
  <table>
    <tr>
      <td><asp:Label id="Label1" runat="server" Text="仓库" /></td><td><asp:DropDownList id="ddlHCBH" runat="server" /></td>
      <td><asp:CheckBox id="chkProductCode" runat="server" Text="成品编号" /></td><td><asp:TextBox id="TextBox1" runat="server" /></td>
      <td><asp:CheckBox id="CheckBox1" runat="server" Text="成品简称" /></td><td><asp:TextBox id="TextBox2" runat="server" /></td>
      <td><asp:CheckBox id="ckb0" runat="server" Text="负库存" /></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:Label id="Label2" runat="server" Text="记录数" /> <asp:Label id="lblRecordCount" runat="server" />
  <asp:Label id="Label8" runat="server" Text="数量合计" /> <asp:TextBox id="TextBox4" runat="server" ReadOnly="True" />
  <asp:Label id="Label16" runat="server" Text="成品库存" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="2">
    <Columns>
      <asp:BoundColumn DataField="ProductCode" HeaderText="成品编号" />
      <asp:BoundColumn DataField="ProductionName" HeaderText="成品简称" />
      <asp:BoundColumn DataField="ProductType" HeaderText="类别" />
      <asp:BoundColumn DataField="StoreUnit" HeaderText="单位" />
      <asp:BoundColumn DataField="StockCode" HeaderText="仓库" />
      <asp:BoundColumn DataField="StockQty" HeaderText="库存数量" />
      <asp:BoundColumn DataField="dlBJDJ" HeaderText="最近报价" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="dtBJRQ" HeaderText="报价日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="LastUpdate" HeaderText="最后更新" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtSql" runat="server" Visible="False" />
  <asp:TextBox id="txtSqlCount" runat="server" Visible="False" />
</form>
</body>
</html>
