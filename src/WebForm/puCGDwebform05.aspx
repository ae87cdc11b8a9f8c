<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.PurchaseOrderEditPage" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="MaterialPickerControl" Src="~/MaterialPickerControl.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SupplierArchiveControl" Src="~/SupplierArchiveControl.ascx" %>
<%@ Register TagPrefix="uc1" TagName="MaterialPurchasePicker" Src="~/MaterialPurchasePicker.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="采购单变更--列表" />
  <asp:Label id="Label12" runat="server" Text="采购单号" /> <asp:TextBox id="txtCGDH" runat="server" />
  <asp:Label id="Label13" runat="server" Text="原料编号/简称" /> <asp:TextBox id="txtYLBH" runat="server" />
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nCGDID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sCGDH" HeaderText="采购单号" CommandName="Select" />
      <asp:BoundColumn DataField="nCGDHH" HeaderText="行号" />
      <asp:BoundColumn DataField="sGYSJC" HeaderText="供应商" />
      <asp:BoundColumn DataField="dtCGDRQ" HeaderText="采购日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="nCGSL" HeaderText="数量" />
      <asp:BoundColumn DataField="sCGDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dlCGDJ" HeaderText="单价" />
      <asp:BoundColumn DataField="dtJHRQ" HeaderText="交货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="nSHSL" HeaderText="已收数量" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetail" runat="server" Text="采购单变更--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <table>
    <tr><td><asp:Label id="Label1" runat="server" Text="采购单号" /></td><td><asp:TextBox id="sCGDH" runat="server" /></td>
      <td><asp:Label id="Label2" runat="server" Text="采购日期" /></td><td><asp:TextBox id="dtCGDRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label4" runat="server" Text="供应商编号" /></td><td><asp:TextBox id="sGYSBH" runat="server" /></td>
      <td><asp:Label id="Label5" runat="server" Text="送货地址" /></td><td><asp:TextBox id="sSHDZ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label6" runat="server" Text="行号" /></td><td><asp:TextBox id="nCGDHH" runat="server" /></td>
      <td><asp:Label id="Label7" runat="server" Text="原料编号" /></td><td><asp:TextBox id="sYCLBH" runat="server" AutoPostBack="True" /></td></tr>
    <tr><td><asp:Label id="Label3" runat="server" Text="采购数量" /></td><td><asp:TextBox id="nCGSL" runat="server" /></td>
      <td><asp:Label id="Label8" runat="server" Text="单价" /></td><td><asp:TextBox id="dlCGDJ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label9" runat="server" Text="交货日期" /></td><td><asp:TextBox id="dtJHRQ" runat="server" /></td>
      <td><asp:Label id="Label10" runat="server" Text="备注" /></td><td><asp:TextBox id="sCGDBZ" runat="server" /></td></tr>
    <tr><td><asp:Label id="采购员" runat="server" Text="采购员" /></td><td><asp:TextBox id="sCGY" runat="server" /></td>
      <td><asp:Label id="Label11" runat="server" Text="采购类型" /></td><td><asp:TextBox id="sCGDLX" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label14" runat="server" Text="事业部" /></td><td><asp:DropDownList id="nFGSID" runat="server" /></td>
      <td>确认号</td><td><asp:TextBox id="sGFWLBH" runat="server" /></td></tr>
    <tr><td>供应商交期回复</td><td><asp:TextBox id="sGYSJQHF" runat="server" /></td>
      <td colspan="2"><asp:CheckBox id="ckbDetailFlag" runat="server" Text="增加明细" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nCGDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nCGDZT" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <uc1:MaterialPickerControl id="ucMaterialSelector" runat="server" Visible="False" />
  <uc1:SupplierArchiveControl id="ucSupplierSelector" runat="server" Visible="False" />
  <uc1:MaterialPurchasePicker id="ucMaterialPriceSelector" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="puCGD" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
