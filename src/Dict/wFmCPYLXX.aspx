<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.wFmCPYLXX" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblDetailCaption" runat="server" />
  产品编号 <asp:TextBox id="txtCPBH" runat="server" ReadOnly="True" /> 模拟生产数量 <asp:TextBox id="txtSCSL" runat="server" ReadOnly="True" />
  <asp:Button id="btnSearch" runat="server" Text="导出" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
    <Columns>
      <asp:BoundColumn DataField="sYLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dlDWYH" HeaderText="单位用量" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlXQSL" HeaderText="需求量" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlKCSL" HeaderText="库存" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlIQCKC" HeaderText="IQC库存" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlCGZTSL" HeaderText="采购在途" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlYFPSL" HeaderText="订单需求" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlQLSL" HeaderText="结余" DataFormatString="{0:0.####}" />
    </Columns>
  </asp:DataGrid>
</form>
</body>
</html>
