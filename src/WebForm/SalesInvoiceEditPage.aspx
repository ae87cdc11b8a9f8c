<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.SalesInvoiceEditPage" %>
<%@ Register TagPrefix="uc1" TagName="CustomerArchiveControl" Src="~/CustomerArchiveControl.ascx" %>
<%@ Register TagPrefix="uc1" TagName="UCsmSHDforprFP" Src="~/UCsmSHDforprFP.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="销售发票--列表" />
  <asp:Label id="Label19" runat="server" Text="发票号" /> <asp:TextBox id="txtsFPBH" runat="server" />
  <asp:Label id="Label20" runat="server" Text="成品编号/简称" /> <asp:TextBox id="Textbox1" runat="server" />
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="ItemsGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nXSFPID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sFPBH" HeaderText="发票号" CommandName="Select" />
      <asp:BoundColumn DataField="dtFPRQ" HeaderText="发票日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sKHBH" HeaderText="客户编号" />
      <asp:BoundColumn DataField="sSHDBH" HeaderText="送货单号" />
      <asp:BoundColumn DataField="sKHDH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nSHDSL" HeaderText="数量" />
      <asp:BoundColumn DataField="sCPDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dlFPDJ" HeaderText="单价" />
      <asp:BoundColumn DataField="dlFPJE" HeaderText="金额" />
      <asp:BoundColumn DataField="sBZ" HeaderText="币种" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetail" runat="server" Text="销售发票--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <table>
    <tr><td><asp:Label id="Label1" runat="server" Text="发票号" /></td><td><asp:TextBox id="sFPBH" runat="server" /></td>
        <td><asp:Label id="Label2" runat="server" Text="发票日期" /></td><td><asp:TextBox id="dtFPRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label7" runat="server" Text="客户编号" /></td>
        <td><asp:TextBox id="sKHBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="lbtnKHBH" runat="server" Text="选择客户" CausesValidation="False" /></td>
        <td><asp:Label id="Label4" runat="server" Text="交货日期" /></td><td><asp:TextBox id="dtJHRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="采购员" runat="server" Text="客户名称" /></td><td><asp:TextBox id="sKHMC" runat="server" TextMode="MultiLine" Rows="2" /></td>
        <td><asp:Label id="Label5" runat="server" Text="发票联系人" /></td><td><asp:TextBox id="sFPLXR" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label12" runat="server" Text="发票地址" /></td><td><asp:TextBox id="sKHFPDZ" runat="server" TextMode="MultiLine" Rows="2" /></td>
        <td><asp:Label id="Label9" runat="server" Text="送货地址" /></td><td><asp:TextBox id="sKHSHDZ" runat="server" TextMode="MultiLine" Rows="2" /></td></tr>
    <tr><td><asp:Label id="Label10" runat="server" Text="币种" /></td><td><asp:TextBox id="sBZ" runat="server" /></td>
        <td><asp:Label id="Label8" runat="server" Text="装货港" /></td><td><asp:TextBox id="sLoading" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label3" runat="server" Text="卸货港" /></td><td><asp:TextBox id="sDischarge" runat="server" /></td>
        <td><asp:Label id="Label6" runat="server" Text="船名" /></td><td><asp:TextBox id="sVessel" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label13" runat="server" Text="开航日期" /></td><td><asp:TextBox id="sSailing" runat="server" /></td>
        <td><asp:Label id="Label14" runat="server" Text="客户单号" /></td><td><asp:TextBox id="sKHDH" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label11" runat="server" Text="数量" /></td><td><asp:TextBox id="nSHDSL" runat="server" /></td>
        <td><asp:Label id="Label15" runat="server" Text="单价" /></td><td><asp:TextBox id="dlFPDJ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label16" runat="server" Text="金额" /></td><td><asp:TextBox id="dlFPJE" runat="server" /></td>
        <td><asp:Label id="Label17" runat="server" Text="备注" /></td><td><asp:TextBox id="sFPBZ" runat="server" TextMode="MultiLine" Rows="2" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nXSFPID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:Label id="Label18" runat="server" Text="送货单编号" /><asp:TextBox id="nSHDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nFPZT" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <asp:Button id="btnAdd" runat="server" Text="新增" />
  <asp:Button id="btnAddDetail" runat="server" Text="增加明细" />
  <asp:Button id="btnUpdate" runat="server" Text="修改" />
  <asp:Button id="btnSave" runat="server" Text="保存" Enabled="False" />
  <asp:Button id="btnCancel" runat="server" Text="取消" />
  <asp:Button id="btnDelete" runat="server" Text="删除" />
  <asp:Button id="btnDetail" runat="server" Text="btnDetail" Visible="False" />
  <uc1:CustomerArchiveControl id="CustomerSearchControl" runat="server" Visible="False" />
  <uc1:UCsmSHDforprFP id="UCsmSHDforprFP1" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="smXSFP" />
</form>
</body>
</html>
