<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.acDCPZfrm01" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="CustomerArchiveControl" Src="~/CustomerArchiveControl.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SupplierArchiveControl" Src="~/SupplierArchiveControl.ascx" %>
<%@ Register TagPrefix="uc1" TagName="UCacYFZK_acYSZK" Src="~/cacDCPZ_acYFZK_acYSZK.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="冲账凭证--列表" />
  <asp:Table id="tbSearch" runat="server" /> <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nDCPZID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sDCPZH" HeaderText="冲账凭证号" CommandName="Select" />
      <asp:BoundColumn DataField="dtDCRQ" HeaderText="冲账日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sSKDXBH" HeaderText="客户编号" />
      <asp:BoundColumn DataField="sSKDXMC" HeaderText="客户名称" />
      <asp:BoundColumn DataField="sFKDXBH" HeaderText="供应商编号" />
      <asp:BoundColumn DataField="sFKDXMC" HeaderText="供应商名称" />
      <asp:BoundColumn DataField="sDCBZ" HeaderText="冲账币别" />
      <asp:BoundColumn DataField="dlDCJE" HeaderText="冲账金额" />
      <asp:BoundColumn DataField="dlCYFJE" HeaderText="冲应付金额" />
      <asp:BoundColumn DataField="dlCYSJE" HeaderText="冲应收金额" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetailCaption" runat="server" Text="冲账凭证--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:Label id="lblDetail" runat="server" />
  <table>
    <tr><td><asp:Label id="Label3" runat="server" Text="冲账凭证号" /></td><td><asp:TextBox id="sDCPZH" runat="server" /></td>
        <td><asp:Label id="Label16" runat="server" Text="冲账日期" /></td><td><asp:TextBox id="dtDCRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label15" runat="server" Text="客户" /></td>
        <td colspan="3"><asp:TextBox id="sSKDXBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="lbtnKH" runat="server" Text="选择客户" CausesValidation="False" />
          <asp:TextBox id="sSKDXMC" runat="server" /> <asp:Label id="lbl" runat="server" Text="收款币别" /> <asp:DropDownList id="sSKBZ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label1" runat="server" Text="供应商" /></td>
        <td colspan="3"><asp:TextBox id="sFKDXBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="lbtnGYS" runat="server" Text="选择供应商" CausesValidation="False" />
          <asp:TextBox id="sFKDXMC" runat="server" /> <asp:Label id="Label2" runat="server" Text="付款币别" /> <asp:DropDownList id="sFKBZ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label6" runat="server" Text="冲账金额" /></td><td><asp:TextBox id="dlDCJE" runat="server" /></td>
        <td><asp:Label id="Label11" runat="server" Text="冲账币别" /></td><td><asp:DropDownList id="sDCBZ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label8" runat="server" Text="凭证字" /></td><td><asp:TextBox id="sDCPZZ" runat="server" /></td>
        <td><asp:Label id="Label14" runat="server" Text="经手人" /></td><td><asp:TextBox id="sJSR" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label9" runat="server" Text="核准人" /></td><td><asp:TextBox id="sSHRY" runat="server" /></td>
        <td>核准日期</td><td><asp:TextBox id="sSHRQ" runat="server" /></td></tr>
    <tr><td>摘要</td><td colspan="3"><asp:TextBox id="sDCZY" runat="server" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nDCPZID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nDCPZZT" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nYFZKZT" runat="server" Text="0" /><asp:TextBox id="dlYFJY" runat="server" Text="0" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <asp:Button id="btnYFZKCZ" runat="server" Text="应收应付冲账" />
  <uc1:CustomerArchiveControl id="UCacKHDA1" runat="server" Visible="False" />
  <uc1:SupplierArchiveControl id="UCacGYSDA1" runat="server" Visible="False" />
  <uc1:UCacYFZK_acYSZK id="UCacYFZK_acYSZK1" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="acDCPZ" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
