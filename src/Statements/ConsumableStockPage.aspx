<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.Statements.ConsumableStockPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label9" runat="server" Text="原料库存调整" />
  <table>
    <tr>
      <td><asp:Label id="Label1" runat="server" Text="仓库" /></td><td><asp:DropDownList id="MaterialList" runat="server" /></td>
      <td><asp:CheckBox id="chkProductCode" runat="server" Text="原料编号" /></td><td><asp:TextBox id="TextBox1" runat="server" /></td>
      <td><asp:CheckBox id="CheckBox1" runat="server" Text="原料简称" /></td><td><asp:TextBox id="TextBox2" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="Checkbox3" runat="server" Text="物料员" /></td><td><asp:DropDownList id="WarehouseList" runat="server" /></td>
      <td colspan="2"><asp:CheckBox id="NegativeStockCheck" runat="server" Text="负库存" /></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nYCLKCID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="sYLLB" HeaderText="类别" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sHCBH" HeaderText="仓库" />
      <asp:BoundColumn DataField="dlKCSL" HeaderText="库存数量" />
      <asp:BoundColumn DataField="dtZHGXSJ" HeaderText="最后更新" />
      <asp:TemplateColumn HeaderText="调整为"><ItemTemplate><asp:TextBox id="txtQty" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dlKCSL") %>' /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sWLYMC" HeaderText="物料员" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnTZ" runat="server" Text="调整" />
</form>
</body>
</html>
