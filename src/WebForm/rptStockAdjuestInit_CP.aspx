<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptStockAdjuestInit_CP" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Panel id="Panel1" runat="server">
    <asp:Label id="Label1" runat="server" Text="成品盘点表" />
    <asp:Label id="Label12" runat="server" Text="类别" /> <asp:Label id="lblClass" runat="server" Text="成品" />
    <asp:Label id="Label13" runat="server" Text="物料员" /> <asp:Label id="lblMaterialer" runat="server" />
    <asp:Label id="lblNo" runat="server" /> <asp:Label id="lblTotalNO" runat="server" />
  </asp:Panel>
  <asp:Panel id="Panel2" runat="server">
    <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True">
      <PagerStyle Visible="False" />
      <Columns>
        <asp:TemplateColumn HeaderText="序号" />
        <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
        <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
        <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
        <asp:BoundColumn DataField="sHCBH" HeaderText="仓库" />
        <asp:BoundColumn DataField="nKCSL" HeaderText="账面数量" />
        <asp:TemplateColumn HeaderText="盘点数量" />
      </Columns>
    </asp:DataGrid>
  </asp:Panel>
  <asp:Panel id="Panel3" runat="server">
    <asp:Label id="Label2" runat="server" Text="数量合计" /> <asp:Label id="lblCountQty" runat="server" />
    <asp:Label id="Label3" runat="server" Text="金额合计" /> <asp:Label id="lblCountAmount" runat="server" />
    <asp:Label id="Label4" runat="server" Text="盘点人" /> <asp:Label id="Label5" runat="server" />
    <asp:Label id="Label7" runat="server" Text="复盘人" /> <asp:Label id="Label8" runat="server" />
    <asp:Label id="Label9" runat="server" Text="仓库主管" /> <asp:Label id="Label10" runat="server" />
    <asp:Label id="Label11" runat="server" Text="日期" />
  </asp:Panel>
</form>
</body>
</html>
