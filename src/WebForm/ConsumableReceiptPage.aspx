<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.ConsumableReceiptPage" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="MaterialPickerControl" Src="~/MaterialPickerControl.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="无单收料--列表" />
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nYCLSLID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sSLDH" HeaderText="收料单号" CommandName="Select" />
      <asp:BoundColumn DataField="dtSLRQ" HeaderText="收料日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sGYSSHDH" HeaderText="送货单号" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="nSLSL" HeaderText="收料数量" />
      <asp:BoundColumn DataField="sSLDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sHCBH" HeaderText="仓库" />
      <asp:BoundColumn DataField="sSLRY" HeaderText="收料人员" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetailCaption" runat="server" Text="无单收料--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:Label id="lblDetail" runat="server" />
  <asp:Table id="tbDetail" runat="server" />
  <table>
    <tr><td><asp:Label id="Label1" runat="server" Text="收料单号" /></td><td><asp:TextBox id="sSLDH" runat="server" /></td>
        <td><asp:Label id="Label8" runat="server" Text="送货单号" /></td><td><asp:TextBox id="sGYSSHDH" runat="server" /></td></tr>
    <tr><td><asp:Label id="dsds" runat="server" Text="收料日期" /></td><td><asp:TextBox id="dtSLRQ" runat="server" /></td>
        <td><asp:Label id="Label2" runat="server" Text="收料人员" /></td><td><asp:TextBox id="sSLRY" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label3" runat="server" Text="原料编号" /></td>
        <td><asp:TextBox id="sYCLBH" runat="server" /> <asp:LinkButton id="ConsumableCodeLink" runat="server" Text="选择原料" CausesValidation="False" /></td>
        <td><asp:Label id="Label6" runat="server" Text="仓库" /></td><td><asp:DropDownList id="sHCBH" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label5" runat="server" Text="收料数量" /></td><td><asp:TextBox id="nSLSL" runat="server" /></td>
        <td>单位</td><td><asp:TextBox id="sSLDW" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label7" runat="server" Text="备注" /></td><td colspan="3"><asp:TextBox id="sSLBZ" runat="server" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nYCLSLID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nCGDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nSLDZT" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <uc1:MaterialPickerControl id="SelectorControl" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="stYCLSL" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
