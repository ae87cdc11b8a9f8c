<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptJobDetail" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Panel id="Panel1" runat="server">
  <asp:Label id="Label1" runat="server" Text="生产工作单" /> <asp:Label id="lblPages" runat="server" />
  <table>
    <tr><td><asp:Label id="Label6" runat="server" Text="工作单号：" /></td><td><asp:Label id="Label9" runat="server" /></td>
        <td><asp:Label id="Label13" runat="server" Text="订单编号：" /></td><td><asp:Label id="Label21" runat="server" /></td>
        <td><asp:Label id="Label2" runat="server" Text="客户单号：" /></td><td><asp:Label id="Label4" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label12" runat="server" Text="客户：" /></td><td><asp:Label id="Label20" runat="server" /></td>
        <td><asp:Label id="Label15" runat="server" Text="成品编号：" /></td><td><asp:Label id="Label22" runat="server" /></td>
        <td><asp:Label id="Label16" runat="server" Text="成品简称：" /></td><td><asp:Label id="Label23" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label17" runat="server" Text="生产数量：" /></td><td><asp:Label id="Label24" runat="server" /></td>
        <td><asp:Label id="Label7" runat="server" Text="生产日期：" /></td><td><asp:Label id="Label10" runat="server" /></td>
        <td><asp:Label id="Label19" runat="server" Text="完成日期：" /></td><td><asp:Label id="Label26" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label18" runat="server" Text="生产部门：" /></td><td><asp:Label id="Label14" runat="server" /></td>
        <td><asp:Label id="Label8" runat="server" Text="工程：" /></td><td><asp:Label id="lblGC" runat="server" /></td>
        <td><asp:Label id="Label11" runat="server" Text="环保：" /></td><td><asp:Label id="lblSFHB" runat="server" /></td></tr>
  </table>
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True">
    <PagerStyle Visible="False" />
    <Columns>
      <asp:BoundColumn DataField="MaterialCode" HeaderText="物料编号" />
      <asp:BoundColumn DataField="MaterialName" HeaderText="物料名称" />
      <asp:BoundColumn DataField="PinPai" HeaderText="品牌" />
      <asp:BoundColumn DataField="BomQty" HeaderText="单位用量" />
      <asp:BoundColumn DataField="Qty" HeaderText="备料数量" />
      <asp:BoundColumn DataField="Unit" HeaderText="单位" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblBomRemark" runat="server" />
  <br><asp:Label id="Label3" runat="server" Text="核准人员：" /> <asp:Label id="Label5" runat="server" />
  <asp:Label id="Label25" runat="server" Text="领料人：" />
</asp:Panel>
</form>
</body>
</html>
