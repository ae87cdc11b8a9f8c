<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.wFmGZDYLXX" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblDetailCaption" runat="server" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
    <Columns>
      <asp:BoundColumn DataField="sYLBH" HeaderText="物料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="物料简称" />
      <asp:BoundColumn DataField="sYLMC" HeaderText="物料名称" />
      <asp:BoundColumn DataField="sDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dlBLSL" HeaderText="备料数量" />
      <asp:BoundColumn DataField="dlYLSL" HeaderText="已领数量" />
      <asp:BoundColumn DataField="dlWLSL" HeaderText="未领数量" />
      <asp:BoundColumn DataField="dlKCSL" HeaderText="库存数量" />
      <asp:BoundColumn DataField="dlQLSL" HeaderText="欠料数量" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtnID" runat="server" Visible="False" />
</form>
</body>
</html>
