<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.ReceiptVoucherPage" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="CustomerArchiveControl" Src="~/CustomerArchiveControl.ascx" %>
<%@ Register TagPrefix="uc1" TagName="UCacYSZK" Src="~/cacSKPZ_acYSZK.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="收款凭证--列表" />
  <asp:Table id="tbSearch" runat="server" /> <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nSKPZID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sSKPZH" HeaderText="凭证号" CommandName="Select" />
      <asp:BoundColumn DataField="dtSKRQ" HeaderText="收款日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sSKDXBH" HeaderText="客户编号" />
      <asp:BoundColumn DataField="sSKDXMC" HeaderText="客户" />
      <asp:BoundColumn DataField="dlSKJE" HeaderText="收款金额" />
      <asp:BoundColumn DataField="dlCZJE" HeaderText="冲帐金额" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币种" />
      <asp:BoundColumn DataField="sZPHM" HeaderText="支票号码" />
      <asp:BoundColumn DataField="sSKZY" HeaderText="摘要" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetailCaption" runat="server" Text="收款凭证--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <table>
    <tr><td><asp:Label id="Label1" runat="server" Text="凭证号" /></td><td><asp:TextBox id="sSKPZH" runat="server" /></td>
        <td><asp:Label id="Label2" runat="server" Text="收款日期" /></td><td><asp:TextBox id="dtSKRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label3" runat="server" Text="客户编号" /></td>
        <td><asp:TextBox id="sSKDXBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="lbtnGYS" runat="server" Text="选择客户" CausesValidation="False" /></td>
        <td><asp:Label id="lbl" runat="server" Text="客户名称" /></td><td><asp:TextBox id="sSKDXMC" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label4" runat="server" Text="收款金额" /></td><td><asp:TextBox id="dlSKJE" runat="server" /></td>
        <td><asp:Label id="Label5" runat="server" Text="币种" /></td><td><asp:DropDownList id="sSKBZ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label7" runat="server" Text="收款方式" /></td><td><asp:DropDownList id="nFKFSID" runat="server" /></td>
        <td><asp:Label id="Label6" runat="server" Text="收款类型" /></td><td><asp:TextBox id="sSKLX" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label10" runat="server" Text="支票号码" /></td><td><asp:TextBox id="sZPHM" runat="server" /></td>
        <td><asp:Label id="Label11" runat="server" Text="支票日期" /></td><td><asp:TextBox id="sZPRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label12" runat="server" Text="银行名称" /></td><td><asp:TextBox id="sYHMC" runat="server" /></td>
        <td><asp:Label id="Label13" runat="server" Text="银行帐号" /></td><td><asp:TextBox id="sYHZH" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label8" runat="server" Text="凭证字" /></td><td><asp:TextBox id="sSKPZZ" runat="server" /></td>
        <td><asp:Label id="Label14" runat="server" Text="经手人" /></td><td><asp:TextBox id="sJSR" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label9" runat="server" Text="摘要" /></td><td colspan="3"><asp:TextBox id="sSKZY" runat="server" Width="300" /></td></tr>
  </table>
  <asp:TextBox id="nSKPZID" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="nSKPZZT" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="sYHID" runat="server" Visible="False" />
  <asp:TextBox id="dtXTSJ" runat="server" Visible="False" />
  <asp:TextBox id="dlYFJY" runat="server" Visible="False" />
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <asp:Button id="btnYSZKCZ" runat="server" Text="应收冲帐" />
  <uc1:CustomerArchiveControl id="CustomerSelector" runat="server" Visible="False" />
  <uc1:UCacYSZK id="ReceivableControl" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="acSKPZ" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
