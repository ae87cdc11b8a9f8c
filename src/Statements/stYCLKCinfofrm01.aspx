<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.Statements.stYCLKCinfofrm01" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label9" runat="server" Text="事业部原料库存" />
  <table>
    <tr>
      <td><asp:Label id="Label14" runat="server" Text="事业部" /></td><td><asp:DropDownList id="UnitList" runat="server" /></td>
      <td><asp:CheckBox id="chkProductCode" runat="server" Text="原料编号" /></td><td><asp:TextBox id="TextBox1" runat="server" /></td>
      <td><asp:CheckBox id="CheckBox1" runat="server" Text="原料简称" /></td><td><asp:TextBox id="TextBox2" runat="server" /></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /> <asp:Button id="Button1" runat="server" Text="导出" /></td>
    </tr>
  </table>
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="sYLMC" HeaderText="原料名称" />
      <asp:BoundColumn DataField="sYLGG" HeaderText="规格" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dlKCSL" HeaderText="库存数量" />
      <asp:BoundColumn DataField="dlKCDJ" HeaderText="单价" />
      <asp:BoundColumn DataField="dlKCJE" HeaderText="金额" />
    </Columns>
  </asp:DataGrid>
</form>
</body>
</html>
