<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptPayableBalance" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312"><title>供应商对账单</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="供应商对账单" />
  <table>
    <tr><td><asp:Label id="Label2" runat="server" Text="TO：" /><asp:Label id="lblVendorName" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="打印日期：" /><asp:Label id="lblPrintDate" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label4" runat="server" Text="ATTN：" /><asp:Label id="lblContactor" runat="server" /></td>
      <td><asp:Label id="lblEndDate" runat="server" /></td></tr>
    <tr><td><asp:Label id="lblBuyer" runat="server" /></td>
      <td><asp:Label id="Label5" runat="server" Text="付款方式：" /><asp:Label id="lblPayment" runat="server" /></td></tr>
  </table>
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="dtSLRQ" HeaderText="收料日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sGYSSHDH" HeaderText="送货单号" />
      <asp:BoundColumn DataField="sCGDH" HeaderText="采购单号" />
      <asp:BoundColumn DataField="sYLMC" HeaderText="品名" />
      <asp:BoundColumn DataField="nCGSL" HeaderText="订购数量" />
      <asp:BoundColumn DataField="nSLSL" HeaderText="收货数量" DataFormatString="{0:n0}" />
      <asp:BoundColumn DataField="sCGDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dlCGDJ" HeaderText="单价" DataFormatString="{0:n4}" />
      <asp:BoundColumn DataField="dlYFJE" HeaderText="金额" DataFormatString="{0:n2}" />
      <asp:BoundColumn DataField="sFKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="dtYFRQ" HeaderText="应付日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sSLBZ" HeaderText="备注" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblContinue" runat="server" />
  <table>
    <tr><td><asp:Label id="Label6" runat="server" Text="供应商确认：" /></td><td><asp:Label id="Label7" runat="server" /></td>
      <td><asp:Label id="Label8" runat="server" Text="制表：" /></td><td><asp:Label id="Label9" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label10" runat="server" Text="审核：" /></td><td><asp:Label id="Label12" runat="server" /></td>
      <td><asp:Label id="Label14" runat="server" Text="日期：" /></td><td><asp:Label id="Label18" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label21" runat="server" Text="请核对后签回，谢谢！" /></td><td><asp:Label id="Label24" runat="server" /></td></tr>
  </table>
</form>
</body>
</html>
