<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.ReceivablePage" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="CustomerArchiveControl" Src="~/CustomerArchiveControl.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="应收账款维护--列表" />
  <asp:Label id="SearchLabel" runat="server" Text="查找条件" />
  <asp:Table id="tbSearch" runat="server" /> <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nYSZKID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sSKDXBH" HeaderText="客户编号" CommandName="Select" />
      <asp:BoundColumn DataField="sSKDXMC" HeaderText="客户" />
      <asp:BoundColumn DataField="dtYSRQ" HeaderText="应收日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sFPBH" HeaderText="发票编号" />
      <asp:BoundColumn DataField="sSHDBH" HeaderText="送货单号" />
      <asp:BoundColumn DataField="dlSL" HeaderText="数量" />
      <asp:BoundColumn DataField="dlYSDJ" HeaderText="单价" />
      <asp:BoundColumn DataField="dlYSJE" HeaderText="应收金额" />
      <asp:BoundColumn DataField="dlYSJY" HeaderText="应收余额" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币种" />
      <asp:BoundColumn DataField="sYSZKBZ" HeaderText="备注" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetailCaption" runat="server" Text="应收账款维护--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:Label id="lblDetail" runat="server" />
  <table>
    <tr><td><asp:Label id="Label1" runat="server" Text="客户编号" /></td>
        <td><asp:TextBox id="sSKDXBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="CustomerLinkButton" runat="server" Text="选择客户" CausesValidation="False" /></td>
        <td><asp:Label id="Label2" runat="server" Text="客户名称" /></td><td><asp:TextBox id="sSKDXMC" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label3" runat="server" Text="发票编号" /></td><td><asp:TextBox id="sFPBH" runat="server" /></td>
        <td><asp:Label id="Label4" runat="server" Text="送货单号" /></td><td><asp:TextBox id="sSHDBH" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label5" runat="server" Text="应收日期" /></td><td><asp:TextBox id="dtYSRQ" runat="server" /></td>
        <td><asp:Label id="Label6" runat="server" Text="币种" /></td><td><asp:DropDownList id="sSKBZ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label8" runat="server" Text="数量" /></td><td><asp:TextBox id="dlSL" runat="server" /></td>
        <td><asp:Label id="Label9" runat="server" Text="单价" /></td><td><asp:TextBox id="dlYSDJ" runat="server" /></td></tr>
    <tr><td>应收金额</td><td><asp:TextBox id="dlYSJE" runat="server" /></td>
        <td>应收余额</td><td><asp:TextBox id="dlYSJY" runat="server" /></td></tr>
    <tr><td>客户单号</td><td><asp:TextBox id="sKHDDBH" runat="server" /></td>
        <td>成品简称</td><td><asp:TextBox id="sCPJC" runat="server" /></td></tr>
    <tr><td>备注</td><td colspan="3"><asp:TextBox id="sYSZKBZ" runat="server" Width="300" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nYSZKID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nSHDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nYSZKZT" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dlSKJE" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nSKPZID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <uc1:CustomerArchiveControl id="CustomerPickerControl" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="paYSZK" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
