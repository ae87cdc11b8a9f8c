<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.ItemStockPage" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="MaterialPickerControl" Src="~/MaterialPickerControl.ascx" %>
<%@ Register TagPrefix="uc1" TagName="WlJybPickerControl" Src="~/UCsyWLJYB.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" />
  <asp:Table id="tbSearch" runat="server" /> <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nYCLZCID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sZCDH" HeaderText="转仓单号" CommandName="Select" />
      <asp:BoundColumn DataField="dtZCRQ" HeaderText="转仓日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="dlZCSL" HeaderText="转仓数量" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sLYHCBH" HeaderText="来源仓" />
      <asp:BoundColumn DataField="sMDHCBH" HeaderText="目的仓" />
      <asp:BoundColumn DataField="sZCPH" HeaderText="批号" />
      <asp:BoundColumn DataField="sZCRY" HeaderText="转仓人员" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetailCaption" runat="server" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:Label id="lblDetail" runat="server" />
  <table>
    <tr><td><asp:Label id="Label1" runat="server" Text="转仓单号" /></td><td><asp:TextBox id="sZCDH" runat="server" /></td>
        <td><asp:Label id="DateLabel" runat="server" Text="转仓日期" /></td><td><asp:TextBox id="dtZCRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label2" runat="server" Text="转仓人员" /></td><td><asp:TextBox id="sZCRY" runat="server" /></td>
        <td><asp:Label id="Label8" runat="server" Text="批号" /></td><td><asp:TextBox id="sZCPH" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label3" runat="server" Text="来源仓" /></td><td><asp:TextBox id="sLYHCBH" runat="server" /></td>
        <td><asp:Label id="Label4" runat="server" Text="目的仓" /></td>
        <td><asp:TextBox id="sMDHCBH" runat="server" /> <asp:LinkButton id="lbtnJYM" runat="server" Text="选择交易码" CausesValidation="False" /></td></tr>
    <tr><td><asp:Label id="Label5" runat="server" Text="原料编号" /></td>
        <td><asp:TextBox id="sYCLBH" runat="server" /> <asp:LinkButton id="lbtnsYCLBH" runat="server" Text="选择原料" CausesValidation="False" /></td>
        <td><asp:Label id="Label6" runat="server" Text="转仓数量" /></td><td><asp:TextBox id="dlZCSL" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label7" runat="server" Text="备注" /></td><td colspan="3"><asp:TextBox id="sZCBZ" runat="server" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nYCLZCID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nZCZT" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <uc1:WlJybPickerControl id="WlJybPicker" runat="server" Visible="False" />
  <uc1:MaterialPickerControl id="YclDetailPicker" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="stYCLZC" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
