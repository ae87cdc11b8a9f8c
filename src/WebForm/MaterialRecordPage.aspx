<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.MaterialRecordPage" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="MaterialPickerControl" Src="~/MaterialPickerControl.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="原料回收--列表" />
  <asp:Label id="Label5" runat="server" Text="回收单号" /> <asp:TextBox id="SearchRecordNoBox" runat="server" />
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="RecordGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nYCLHSID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sYCLBH" HeaderText="原料编号" CommandName="Select" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="dlHSSL" HeaderText="回收数量" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sHCBH" HeaderText="仓库" />
      <asp:BoundColumn DataField="sYCLHSDH" HeaderText="回收单号" />
      <asp:BoundColumn DataField="dtYCLHSRQ" HeaderText="回收日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sTLBM" HeaderText="退料部门" />
      <asp:BoundColumn DataField="sSCTLDH" HeaderText="工作单号" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetail" runat="server" Text="原料回收--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:CheckBox id="ckbDetailFlag" runat="server" Text="在本单增加明细" AutoPostBack="True" />
  <table>
    <tr><td><asp:Label id="Label2" runat="server" Text="回收单号" /></td><td><asp:TextBox id="sYCLHSDH" runat="server" /></td>
        <td><asp:Label id="Label4" runat="server" Text="回收日期" /></td><td><asp:TextBox id="dtYCLHSRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="采购员" runat="server" Text="回收人员" /></td><td><asp:TextBox id="sYCLHSRY" runat="server" /></td>
        <td><asp:Label id="Label7" runat="server" Text="工作单号" /></td><td><asp:TextBox id="sSCTLDH" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label8" runat="server" Text="退料部门" /></td><td><asp:DropDownList id="sTLBM" runat="server" /></td>
        <td><asp:Label id="Label9" runat="server" Text="仓库" /></td><td><asp:DropDownList id="sHCBH" runat="server" /></td></tr>
    <tr><td><asp:Label id="LBLYWY" runat="server" Text="原料编号" /></td>
        <td><asp:TextBox id="sYCLBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="MaterialCodeLink" runat="server" Text="选择原料" CausesValidation="False" /></td>
        <td><asp:Label id="Label13" runat="server" Text="回收数量" /></td><td><asp:TextBox id="dlHSSL" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label12" runat="server" Text="备注" /></td><td colspan="3"><asp:TextBox id="sHSBZ" runat="server" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nYCLHSID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nYCLHSZT" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nTLDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="OrderStateBox" runat="server" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <uc1:MaterialPickerControl id="MaterialPicker" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="stYCLHS" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
