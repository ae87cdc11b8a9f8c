<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.PaymentVoucherPage" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SupplierArchiveControl" Src="~/SupplierArchiveControl.ascx" %>
<%@ Register TagPrefix="uc1" TagName="PrepaymentLedgerControl" Src="~/cacYFZK.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="付款凭证--列表" />
  <asp:Table id="tbSearch" runat="server" /> <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="MasterGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nFKPZID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sFKPZH" HeaderText="付款凭证号" CommandName="Select" />
      <asp:BoundColumn DataField="dtFKRQ" HeaderText="付款日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sFKDXBH" HeaderText="供应商编号" />
      <asp:BoundColumn DataField="sFKDXMC" HeaderText="供应商名称" />
      <asp:BoundColumn DataField="sFKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="dlFKJE" HeaderText="付款金额" />
      <asp:BoundColumn DataField="dlCZJE" HeaderText="冲帐金额" />
      <asp:BoundColumn DataField="sZPHM" HeaderText="支票号码" />
      <asp:BoundColumn DataField="sJSR" HeaderText="经手人" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetailCaption" runat="server" Text="付款凭证--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:Label id="lblDetail" runat="server" />
  <table>
    <tr><td><asp:Label id="Label1" runat="server" Text="付款凭证号" /></td><td><asp:TextBox id="sFKPZH" runat="server" /></td>
        <td><asp:Label id="Label2" runat="server" Text="付款日期" /></td><td><asp:TextBox id="dtFKRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="GenericLabel" runat="server" Text="供应商" /></td>
        <td colspan="3"><asp:TextBox id="sFKDXBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="SupplierLinkButton" runat="server" Text="选择供应商" CausesValidation="False" />
          <asp:TextBox id="sFKDXMC" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label3" runat="server" Text="币别" /></td><td><asp:DropDownList id="sFKBZ" runat="server" /></td>
        <td><asp:Label id="Label4" runat="server" Text="付款方式" /></td><td><asp:DropDownList id="nFKFSID" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label5" runat="server" Text="付款金额" /></td><td><asp:TextBox id="dlFKJE" runat="server" /></td>
        <td><asp:Label id="Label6" runat="server" Text="付款类型" /></td><td><asp:TextBox id="sFKLX" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label7" runat="server" Text="支票号码" /></td><td><asp:TextBox id="sZPHM" runat="server" /></td>
        <td><asp:Label id="Label8" runat="server" Text="支票日期" /></td><td><asp:TextBox id="sZPRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label9" runat="server" Text="银行名称" /></td><td><asp:TextBox id="sYHMC" runat="server" /></td>
        <td><asp:Label id="Label10" runat="server" Text="银行帐号" /></td><td><asp:TextBox id="sYHZH" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label11" runat="server" Text="凭证字" /></td><td><asp:TextBox id="sFKPZZ" runat="server" /></td>
        <td><asp:Label id="Label12" runat="server" Text="经手人" /></td><td><asp:TextBox id="sJSR" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label13" runat="server" Text="摘要" /></td><td colspan="3"><asp:TextBox id="sFKZY" runat="server" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nFKPZID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nFKPZZT" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:Label id="Label14" runat="server" /><asp:TextBox id="PrepaymentId" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sFPBH" runat="server" /><asp:TextBox id="dtYFRQ" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nYFZKZT" runat="server" Text="0" /><asp:TextBox id="dlYFJY" runat="server" Text="0" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <asp:Button id="PrepaymentActionButton" runat="server" Text="应付账款冲帐" />
  <uc1:SupplierArchiveControl id="SupplierPicker" runat="server" Visible="False" />
  <uc1:PrepaymentLedgerControl id="PrepaymentPicker" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="acFKPZ" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
