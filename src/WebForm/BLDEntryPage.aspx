<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.BLDEntryPage" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="MaterialPickerControl" Src="~/MaterialPickerControl.ascx" %>
<%@ Register TagPrefix="uc1" TagName="OrderPickerControl" Src="~/OrderPickerControl.ascx" %>
<%@ Register TagPrefix="uc1" TagName="PartPickerControl" Src="~/PartPickerControl.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="备料单--列表" />
  <asp:Label id="Label12" runat="server" Text="备料单号" /> <asp:TextBox id="txtBLBH" runat="server" />
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="ItemGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nBLDID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sYLBH" HeaderText="原料编号" CommandName="Select" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="dlBLSL" HeaderText="备料数量" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="sBLDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dlYLSL" HeaderText="已领数量" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="sBLDBH" HeaderText="备料单号" />
      <asp:BoundColumn DataField="dtBLRQ" HeaderText="备料日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sGZDBH" HeaderText="工作单号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sBLRY" HeaderText="备料人员" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetail" runat="server" Text="备料单--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:CheckBox id="ckbDetailFlag" runat="server" Text="按明细新增" AutoPostBack="True" />
  <asp:Label id="采购员" runat="server" />
  <table>
    <tr><td><asp:Label id="Label2" runat="server" Text="备料单号" /></td><td><asp:TextBox id="sBLDBH" runat="server" /></td>
        <td><asp:Label id="Label4" runat="server" Text="备料日期" /></td><td><asp:TextBox id="dtBLRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label1" runat="server" Text="工作单号" /></td>
        <td><asp:TextBox id="OrderCode" runat="server" /> <asp:LinkButton id="lbtnGZDH" runat="server" Text="选择工作单" CausesValidation="False" /></td>
        <td><asp:Label id="Label7" runat="server" Text="备料部门" /></td><td><asp:DropDownList id="sBLBM" runat="server" /></td></tr>
    <tr><td><asp:Label id="LBLYWY" runat="server" Text="备料人员" /></td><td><asp:TextBox id="sBLRY" runat="server" /></td>
        <td><asp:Label id="Label13" runat="server" Text="备注" /></td><td><asp:TextBox id="sBLBZ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label9" runat="server" Text="原料编号" /></td>
        <td><asp:TextBox id="sYLBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="lbtnYLBH" runat="server" Text="选择原料" CausesValidation="False" /></td>
        <td><asp:Label id="Label8" runat="server" Text="备料数量" /></td><td><asp:TextBox id="dlBLSL" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label3" runat="server" Text="单位" /></td><td><asp:TextBox id="sBLDW" runat="server" /></td>
        <td>已领数量</td><td><asp:TextBox id="dlYLSL" runat="server" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nBLDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nGZDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nBLDZT" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="OrderStatus" runat="server" Text="0" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <uc1:OrderPickerControl id="OrderPicker" runat="server" Visible="False" />
  <uc1:MaterialPickerControl id="MaterialPicker" runat="server" Visible="False" />
  <uc1:PartPickerControl id="PartPicker" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="prBLD" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
