<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptReceivable_1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312"><title>应收余额表</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="应收余额表" />
  <asp:Label id="Label2" runat="server" Text="截止日期：" /> <asp:Label id="lblDate" runat="server" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="sSKDXBH" HeaderText="客户编号" />
      <asp:BoundColumn DataField="sSKDXMC" HeaderText="客户" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币种" />
      <asp:BoundColumn DataField="dlYSJE" HeaderText="应收金额" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="dlSKJE" HeaderText="已收金额" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="dlYSJY" HeaderText="应收余额" DataFormatString="{0:0.00}" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="Label3" runat="server" Text="制表：" /> <asp:Label id="Label7" runat="server" />
  <asp:Label id="Label6" runat="server" Text="审核：" />
</form>
</body>
</html>
