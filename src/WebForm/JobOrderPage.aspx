<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.JobOrderPage" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="UCteCPDA" Src="~/UCteCPDA.ascx" %>
<%@ Register TagPrefix="uc1" TagName="prGZDBL" Src="~/prGZDBL.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="工作单--列表" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nGZDID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sGZDBH" HeaderText="工作单号" CommandName="Select" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nSCSL" HeaderText="生产数量" />
      <asp:BoundColumn DataField="sDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dtSCRQ" HeaderText="生产日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sSCDWMC" HeaderText="生产部门" />
      <asp:BoundColumn DataField="sDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sKHDH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sZDRY" HeaderText="制单人员" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetailCaption" runat="server" Text="工作单--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:Label id="lblDetail" runat="server" />
  <table>
    <tr><td><asp:Label id="Label1" runat="server" Text="工作单号" /></td><td><asp:TextBox id="sGZDBH" runat="server" /></td>
        <td><asp:Label id="Label2" runat="server" Text="事业部" /></td><td><asp:DropDownList id="nSYDW" runat="server" AutoPostBack="True" /></td></tr>
    <tr><td><asp:Label id="Label3" runat="server" Text="成品编号" /></td>
        <td><asp:TextBox id="sCPBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="lbtnCPBH" runat="server" Text="选择成品" CausesValidation="False" /></td>
        <td><asp:Label id="Label4" runat="server" Text="生产部门" /></td><td><asp:DropDownList id="sSCBM" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label5" runat="server" Text="生产数量" /></td><td><asp:TextBox id="nSCSL" runat="server" /></td>
        <td><asp:Label id="Label6" runat="server" Text="单位" /></td><td><asp:TextBox id="sDW" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label7" runat="server" Text="生产日期" /></td><td><asp:TextBox id="dtSCRQ" runat="server" /></td>
        <td><asp:Label id="Label8" runat="server" Text="完成数量" /></td><td><asp:TextBox id="nWCSL" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label9" runat="server" Text="订单编号" /></td><td><asp:TextBox id="sDDBH" runat="server" /></td>
        <td>客户单号</td><td><asp:TextBox id="sKHDH" runat="server" /></td></tr>
    <tr><td>客户</td><td><asp:TextBox id="sKHJC" runat="server" /></td>
        <td><asp:Label id="Label22" runat="server" Text="制单人员" /></td><td><asp:TextBox id="sZDRY" runat="server" /></td></tr>
    <tr><td>制单日期</td><td><asp:TextBox id="dtZDRQ" runat="server" /></td>
        <td>备注</td><td><asp:TextBox id="sGZDBZ" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nGZDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nMPSID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nDDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nDDLB" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nGZDZT" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nBOMZDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <asp:Button id="btnGZDBL" runat="server" Text="工作单备料" />
  <uc1:UCteCPDA id="ProductLookupControl" runat="server" Visible="False" />
  <uc1:prGZDBL id="BomListControl" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="prGZD" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
