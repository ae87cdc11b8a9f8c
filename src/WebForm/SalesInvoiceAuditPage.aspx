<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.SalesInvoiceAuditPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="销售发票核准" />
  <table>
    <tr>
      <td><asp:CheckBox id="ByInvoiceNoCheck" runat="server" Text="发票号" /></td><td><asp:TextBox id="InvoiceNoFilterBox" runat="server" /></td>
      <td><asp:CheckBox id="ByNbddCheck" runat="server" Text="内部订单号" /></td><td><asp:TextBox id="NbddFilterBox" runat="server" /></td>
      <td><asp:CheckBox id="ByDateCheck" runat="server" Text="发票日期" /></td><td><asp:TextBox id="DateFilterBox" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ByProductCheck" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="ProductFilterBox" runat="server" /></td>
      <td><asp:CheckBox id="ByShdCheck" runat="server" Text="送货单号" /></td><td><asp:TextBox id="ExtraFilterBox" runat="server" /></td>
      <td><asp:CheckBox id="ByCustomerCodeCheck" runat="server" Text="客户单号" /></td><td><asp:TextBox id="CustomerCodeFilterBox" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ByCustomerIdCheck" runat="server" Text="客户编号" /></td><td><asp:TextBox id="CustomerIdFilterBox" runat="server" /></td>
    </tr>
  </table>
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
  <asp:RadioButtonList id="rblStatus" runat="server" RepeatDirection="Horizontal" AutoPostBack="True">
    <asp:ListItem Value="0" Text="未核准" Selected="True" />
    <asp:ListItem Value="1" Text="已核准" />
  </asp:RadioButtonList>
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:Button id="btnCheck" runat="server" Text="核准" />
  <asp:Button id="btnCancel" runat="server" Text="取消核准" />
  <asp:Label id="Label22" runat="server" Text="页码" /> <asp:TextBox id="txtPageNo" runat="server" Text="1" Width="40" />
  <asp:Label id="Label23" runat="server" Text="每页行数" /> <asp:TextBox id="txtLines" runat="server" Text="12" Width="40" />
  <asp:CheckBox id="ckTao" runat="server" Text="套打" />
  <asp:Button id="btnPrintFP" runat="server" Text="打印发票" />
  <asp:Button id="btnPrintZXD" runat="server" Text="打印装箱单" />
  <asp:TextBox id="txtDOT" runat="server" Visible="False" Text="0" />
  <asp:DataGrid id="MasterGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sFPBH" HeaderText="发票号" />
      <asp:ButtonColumn Text="选择" HeaderText="" CommandName="Select" />
      <asp:BoundColumn DataField="dtFPRQ" HeaderText="发票日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sKHBH" HeaderText="客户编号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="dlFPJE" HeaderText="金额" />
      <asp:BoundColumn DataField="sBZ" HeaderText="币种" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtMasterCode" runat="server" Visible="False" Text="无" />
  <asp:Label id="lblDetailCaption" runat="server" Text="发票明细" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nXSFPID" HeaderText="编号" />
      <asp:BoundColumn DataField="sNBDDBH" HeaderText="内部订单号" />
      <asp:BoundColumn DataField="sKHDH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nSHDSL" HeaderText="数量" />
      <asp:BoundColumn DataField="sCPDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dlFPDJ" HeaderText="单价" />
      <asp:BoundColumn DataField="dlFPJE" HeaderText="金额" />
    </Columns>
  </asp:DataGrid>
</form>
</body>
</html>
