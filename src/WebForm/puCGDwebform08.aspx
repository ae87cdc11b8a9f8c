<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.PurchaseOrderListPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="变更单货前确认" />
  <table>
    <tr>
      <td><asp:CheckBox id="OrderNoFilterCheck" runat="server" Text="采购单号" /></td><td><asp:TextBox id="OrderNoFilterBox" runat="server" /></td>
      <td><asp:CheckBox id="OrderDateFilterCheck" runat="server" Text="采购日期" /></td>
      <td><asp:TextBox id="OrderDateFromBox" runat="server" /> 至 <asp:TextBox id="Textbox5" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="SupplierCodeFilterCheck" runat="server" Text="供应商编号" /></td><td><asp:TextBox id="SupplierCodeFilterBox" runat="server" /></td>
      <td><asp:CheckBox id="UpdateTimeFilterCheck" runat="server" Text="变更日期" /></td>
      <td><asp:TextBox id="UpdateTimeFromBox" runat="server" /> 至 <asp:TextBox id="Textbox4" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ServiceCodeFilterCheck" runat="server" Text="确认号" /></td><td><asp:TextBox id="ServiceCodeFilterBox" runat="server" /></td>
      <td><asp:CheckBox id="ItemFilterCheck" runat="server" Text="原料编号/简称" /></td><td><asp:TextBox id="ItemFilterBox" runat="server" /></td>
    </tr>
    <tr>
      <td colspan="2"><asp:CheckBox id="ckbSelectAll" runat="server" Text="只列未确认的" AutoPostBack="True" /></td>
      <td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查找" /> <asp:Button id="btnDC" runat="server" Text="导出" /></td>
    </tr>
  </table>
  <asp:Label id="lblDetailCaption" runat="server" Text="变更明细" />
  <asp:DataGrid id="OrderGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nCGDID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="确认号"><ItemTemplate><asp:TextBox id="txtDH" runat="server" Width="80" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sGFWLBH" HeaderText="已给确认号" />
      <asp:BoundColumn DataField="sGYSBH" HeaderText="供应商编号" />
      <asp:ButtonColumn DataTextField="sCGDH" HeaderText="采购单号" CommandName="Select" />
      <asp:BoundColumn DataField="nCGDHH" HeaderText="行号" />
      <asp:BoundColumn DataField="sGYSJC" HeaderText="供应商" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="nCGSL" HeaderText="数量" />
      <asp:BoundColumn DataField="dlCGDJ" HeaderText="单价" />
      <asp:BoundColumn DataField="dtJHRQ" HeaderText="交货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sBGSM" HeaderText="变更说明" />
      <asp:BoundColumn DataField="dtXTSJ" HeaderText="变更日期" DataFormatString="{0:d}" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnUpdate" runat="server" Text="确认" />
  <asp:Label id="Label14" runat="server" Text="页号" /> <asp:TextBox id="txtPageNo" runat="server" Text="1" Width="40" />
  <asp:Label id="Label13" runat="server" Text="每页行数" /> <asp:TextBox id="txtLines" runat="server" Text="20" Width="40" />
  <asp:Button id="btnDY" runat="server" Text="打印变更单" />
  <asp:TextBox id="txtMasterCode" runat="server" Visible="False" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
