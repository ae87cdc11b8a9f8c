<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.PurchaseOrderPage" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="MaterialPickerControl" Src="~/MaterialPickerControl.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SupplierArchiveControl" Src="~/SupplierArchiveControl.ascx" %>
<%@ Register TagPrefix="uc1" TagName="MaterialPurchasePicker" Src="~/MaterialPurchasePicker.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="采购订单--列表" />
  <asp:Label id="Label12" runat="server" Text="采购单号" /> <asp:TextBox id="txtCGDH" runat="server" />
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nCGDID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sCGDH" HeaderText="采购单号" CommandName="Select" />
      <asp:BoundColumn DataField="nCGDHH" HeaderText="行号" />
      <asp:BoundColumn DataField="sGYSBH" HeaderText="供应商编号" />
      <asp:BoundColumn DataField="sGYSJC" HeaderText="供应商简称" />
      <asp:BoundColumn DataField="dtCGDRQ" HeaderText="采购日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="nCGSL" HeaderText="采购数量" />
      <asp:BoundColumn DataField="sCGDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dlCGDJ" HeaderText="单价" />
      <asp:BoundColumn DataField="dlCGJE" HeaderText="金额" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="dtJHRQ" HeaderText="交货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sCGY" HeaderText="采购员" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetail" runat="server" Text="采购订单--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:CheckBox id="ckbDetailFlag" runat="server" Text="当前采购单增加明细" AutoPostBack="True" />
  <table>
    <tr><td><asp:Label id="Label1" runat="server" Text="采购单号" /></td><td><asp:TextBox id="sCGDH" runat="server" /></td>
        <td><asp:Label id="Label2" runat="server" Text="采购日期" /></td><td><asp:TextBox id="dtCGDRQ" runat="server" /></td>
        <td><asp:Label id="Label14" runat="server" Text="事业部" /></td><td><asp:DropDownList id="nFGSID" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label3" runat="server" Text="供应商编号" /></td>
        <td><asp:TextBox id="sGYSBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="lbtnGYS" runat="server" Text="选择供应商" CausesValidation="False" /></td>
        <td><asp:Label id="Label11" runat="server" Text="采购单类型" /></td><td><asp:DropDownList id="sCGDLX" runat="server" /></td>
        <td><asp:Label id="采购员" runat="server" Text="采购员" /></td><td><asp:DropDownList id="sCGY" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label4" runat="server" Text="送货地址" /></td>
        <td colspan="5"><asp:DropDownList id="sSHDZ" runat="server" AutoPostBack="True" /></td></tr>
    <tr><td><asp:Label id="Label5" runat="server" Text="行号" /></td><td><asp:TextBox id="nCGDHH" runat="server" /></td>
        <td><asp:Label id="Label6" runat="server" Text="原料编号" /></td>
        <td><asp:TextBox id="sYCLBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="lbtnYLBH" runat="server" Text="选择原料" CausesValidation="False" /></td>
        <td><asp:Label id="Label7" runat="server" Text="采购数量" /></td><td><asp:TextBox id="nCGSL" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label8" runat="server" Text="单价" /></td>
        <td><asp:TextBox id="dlCGDJ" runat="server" /> <asp:LinkButton id="lbtnCGDJ" runat="server" Text="选择报价" CausesValidation="False" /></td>
        <td><asp:Label id="Label9" runat="server" Text="交货日期" /></td><td><asp:TextBox id="dtJHRQ" runat="server" /></td>
        <td><asp:Label id="Label10" runat="server" Text="备注" /></td><td><asp:TextBox id="sCGDBZ" runat="server" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nCGDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nCGDZT" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sGFWLBH" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sGYSJQHF" runat="server" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <uc1:SupplierArchiveControl id="SupplierPicker" runat="server" Visible="False" />
  <uc1:MaterialPickerControl id="MaterialPicker" runat="server" Visible="False" />
  <uc1:MaterialPurchasePicker id="PriceQuotePicker" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="puCGD" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
