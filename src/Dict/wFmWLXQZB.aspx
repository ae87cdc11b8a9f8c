<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.MaterialRequirementPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblDetailCaption" runat="server" Text="物料需求准备" />
  原料编号 <asp:TextBox id="MaterialCodeBox" runat="server" ReadOnly="True" />
  原料简称 <asp:TextBox id="MaterialShortNameBox" runat="server" ReadOnly="True" />
  <asp:Button id="btnDC" runat="server" Text="导出" />
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
    <Columns>
      <asp:BoundColumn DataField="sYLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="dlZXQSL" HeaderText="总需求" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlYLSL" HeaderText="已领用" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlKCSL" HeaderText="库存" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlIQCKC" HeaderText="IQC库存" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlCGZTSL" HeaderText="采购在途" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlQLSL" HeaderText="欠料" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
    </Columns>
  </asp:DataGrid>
</form>
</body>
</html>
