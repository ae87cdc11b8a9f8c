<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.PayableDetailPage" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SupplierArchiveControl" Src="~/SupplierArchiveControl.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="应付账款维护--列表" />
  <asp:Table id="tbSearch" runat="server" /> <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="PayableGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nYFZKID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sSHDBH" HeaderText="收料单号" CommandName="Select" />
      <asp:BoundColumn DataField="sFKDXBH" HeaderText="供应商编号" />
      <asp:BoundColumn DataField="sFKDXMC" HeaderText="供应商名称" />
      <asp:BoundColumn DataField="sFPBH" HeaderText="发票号码" />
      <asp:BoundColumn DataField="dtYFRQ" HeaderText="应付日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sFKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="dlSL" HeaderText="数量" />
      <asp:BoundColumn DataField="dlYFDJ" HeaderText="单价" />
      <asp:BoundColumn DataField="dlYFJE" HeaderText="应付金额" />
      <asp:BoundColumn DataField="dlFKJE" HeaderText="已付金额" />
      <asp:BoundColumn DataField="dlYFJY" HeaderText="应付余额" />
      <asp:BoundColumn DataField="sYFZKBZ" HeaderText="备注" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetailCaption" runat="server" Text="应付账款维护--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:Label id="lblDetail" runat="server" />
  <table>
    <tr><td><asp:Label id="FormLabel" runat="server" Text="收料单号" /></td><td><asp:TextBox id="sSHDBH" runat="server" /></td>
        <td><asp:Label id="Label1" runat="server" Text="供应商" /></td>
        <td><asp:TextBox id="sFKDXBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="SupplierLinkButton" runat="server" Text="选择供应商" CausesValidation="False" />
          <asp:TextBox id="sFKDXMC" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label2" runat="server" Text="发票号码" /></td><td><asp:TextBox id="sFPBH" runat="server" /></td>
        <td><asp:Label id="Label3" runat="server" Text="应付日期" /></td><td><asp:TextBox id="dtYFRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label4" runat="server" Text="币别" /></td><td><asp:DropDownList id="sFKBZ" runat="server" /></td>
        <td><asp:Label id="Label5" runat="server" Text="数量" /></td><td><asp:TextBox id="dlSL" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label6" runat="server" Text="单价" /></td><td><asp:TextBox id="dlYFDJ" runat="server" /></td>
        <td><asp:Label id="Label8" runat="server" Text="应付金额" /></td><td><asp:TextBox id="dlYFJE" runat="server" /></td></tr>
    <tr><td>已付金额</td><td><asp:TextBox id="dlFKJE" runat="server" /></td>
        <td><asp:Label id="Label9" runat="server" Text="应付余额" /></td><td><asp:TextBox id="dlYFJY" runat="server" /></td></tr>
    <tr><td>备注</td><td colspan="3"><asp:TextBox id="sYFZKBZ" runat="server" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nYFZKID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nSHDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nYFZKZT" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nFKPZID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <uc1:SupplierArchiveControl id="SupplierPicker" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="paYFZK" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
