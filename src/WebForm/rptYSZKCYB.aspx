<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptYSZKCYB" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312"><title>应收差异表</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Panel id="Panel1" runat="server">
    <asp:Label id="Label1" runat="server" /> <asp:Label id="Label12" runat="server" />
  </asp:Panel>
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="CompanyName" HeaderText="事业部" />
      <asp:BoundColumn DataField="sSHDBH" HeaderText="送货单号" />
      <asp:BoundColumn DataField="dtSHRQ" HeaderText="送货日期" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundColumn DataField="sSKDXMC" HeaderText="客户" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="dlYSSL" HeaderText="应收数量" DataFormatString="{0:0.##}" />
      <asp:BoundColumn DataField="dlYSJE" HeaderText="应收金额" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="sFPBH" HeaderText="发票编号" />
      <asp:BoundColumn DataField="dlFPSL" HeaderText="发票数量" DataFormatString="{0:0.##}" />
      <asp:BoundColumn DataField="dlFPJE" HeaderText="发票金额" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="dlCYJE" HeaderText="差异" DataFormatString="{0:0.00}" />
    </Columns>
  </asp:DataGrid>
  <asp:Panel id="Panel3" runat="server">
    <table>
      <tr><td><asp:Label id="Label2" runat="server" Text="差异合计" /></td>
          <td><asp:Label id="Label3" runat="server" Text="W/H：" /></td><td><asp:Label id="lblAmount_W" runat="server" /></td>
          <td><asp:Label id="Label4" runat="server" Text="SMT：" /></td><td><asp:Label id="lblAmount_S" runat="server" /></td>
          <td><asp:Label id="Label5" runat="server" Text="FFC：" /></td><td><asp:Label id="lblAmount_F" runat="server" /></td>
          <td><asp:Label id="Label6" runat="server" Text="MOTOR：" /></td><td><asp:Label id="lblAmount_M" runat="server" /></td>
          <td><asp:Label id="Label7" runat="server" Text="合计：" /></td><td><asp:Label id="lblAmount" runat="server" /></td></tr>
      <tr><td><asp:Label id="Label8" runat="server" Text="制表：" /></td><td><asp:Label id="Label9" runat="server" /></td>
          <td><asp:Label id="Label10" runat="server" Text="审核：" /></td><td><asp:Label id="Label11" runat="server" /></td></tr>
    </table>
  </asp:Panel>
</form>
</body>
</html>
