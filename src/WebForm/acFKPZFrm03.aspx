<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.PaymentVoucherReportPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="付款明细报表" />
  <table>
    <tr>
      <td><asp:CheckBox id="chkVoucherCode" runat="server" Text="付款凭证号" /></td><td><asp:TextBox id="txtVoucherCode" runat="server" /></td>
      <td><asp:CheckBox id="chkDate" runat="server" Text="付款日期从" /></td><td><asp:TextBox id="txtDateFM" runat="server" /></td>
      <td><asp:Label id="Label1" runat="server" Text="到" /></td><td><asp:TextBox id="txtDateTO" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="chkCheckNo" runat="server" Text="支票号码" /></td><td><asp:TextBox id="txtCheckNo" runat="server" /></td>
      <td><asp:CheckBox id="chkSupplierCode" runat="server" Text="供应商编号" /></td><td><asp:TextBox id="txtSupplierCode" runat="server" /></td>
      <td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sFKPZH" HeaderText="付款凭证号" />
      <asp:BoundColumn DataField="dtFKRQ" HeaderText="付款日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sFKDXBH" HeaderText="供应商编号" />
      <asp:BoundColumn DataField="sFKDXMC" HeaderText="供应商名称" />
      <asp:BoundColumn DataField="sFKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="dlFKJE" HeaderText="付款金额" />
      <asp:BoundColumn DataField="dlYFJE" HeaderText="应付金额" />
      <asp:BoundColumn DataField="sFPBH" HeaderText="发票号码" />
      <asp:BoundColumn DataField="dtYFRQ" HeaderText="应付日期" DataFormatString="{0:d}" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnDC" runat="server" Text="导出明细" />
  <asp:Button id="btnDCHZ" runat="server" Text="导出汇总" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
