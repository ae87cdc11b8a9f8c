<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.ReceiptVoucherReportPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="收款明细报表" />
  <table>
    <tr>
      <td><asp:CheckBox id="VoucherNoCheck" runat="server" Text="凭证号" /></td><td><asp:TextBox id="VoucherNoText" runat="server" /></td>
      <td><asp:CheckBox id="DateCheck" runat="server" Text="收款日期" /></td>
      <td><asp:TextBox id="txtDateFM" runat="server" /> <asp:Label id="Label1" runat="server" Text="到" /> <asp:TextBox id="txtDateTO" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="CheckNoCheck" runat="server" Text="支票号码" /></td><td><asp:TextBox id="CheckNoText" runat="server" /></td>
      <td><asp:CheckBox id="PayerCodeCheck" runat="server" Text="客户编号" /></td><td><asp:TextBox id="PayerCodeText" runat="server" /></td>
      <td><asp:CheckBox id="Checkbox1" runat="server" Text="发票编号" /></td><td><asp:TextBox id="Textbox4" runat="server" /></td>
    </tr>
  </table>
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:Button id="btnDC" runat="server" Text="导出明细" />
  <asp:Button id="ExportSummaryButton" runat="server" Text="导出汇总" />
  <asp:DataGrid id="VoucherGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sSKPZH" HeaderText="凭证号" />
      <asp:BoundColumn DataField="dtSKRQ" HeaderText="收款日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sSKDXBH" HeaderText="客户编号" />
      <asp:BoundColumn DataField="sSKDXMC" HeaderText="客户" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币种" />
      <asp:BoundColumn DataField="dlSKJE" HeaderText="收款金额" />
      <asp:BoundColumn DataField="dlYSJE" HeaderText="应收金额" />
      <asp:BoundColumn DataField="sFPBH" HeaderText="发票编号" />
      <asp:BoundColumn DataField="dtYSRQ" HeaderText="应收日期" DataFormatString="{0:d}" />
    </Columns>
  </asp:DataGrid>
</form>
</body>
</html>
