<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.ProductionReturnPage" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="WorkOrderPicker" Src="~/WorkOrderPicker.ascx" %>
<%@ Register TagPrefix="uc1" TagName="MaterialPickerControl" Src="~/MaterialPickerControl.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="外发生产退料单--列表" />
  <asp:Label id="Label12" runat="server" Text="单号" /> <asp:TextBox id="txtBLBH" runat="server" /> <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="MasterGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nWFSCTLDID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sWFSCTLDBH" HeaderText="退料单号" CommandName="Select" />
      <asp:BoundColumn DataField="dtTLRQ" HeaderText="退料日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sWFGZDBH" HeaderText="外发工作单号" />
      <asp:BoundColumn DataField="sYLBH" HeaderText="物料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="物料简称" />
      <asp:BoundColumn DataField="dlTLSL" HeaderText="退料数量" />
      <asp:BoundColumn DataField="dlYTSL" HeaderText="应退数量" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sTLRY" HeaderText="退料人员" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetail" runat="server" Text="外发生产退料单--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:CheckBox id="ckbDetailFlag" runat="server" Text="明细录入（新增本单的下一行）" AutoPostBack="True" />
  <table>
    <tr><td><asp:Label id="Label2" runat="server" Text="退料单号" /></td><td><asp:TextBox id="sWFSCTLDBH" runat="server" /></td>
        <td><asp:Label id="Label4" runat="server" Text="退料日期" /></td><td><asp:TextBox id="dtTLRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label1" runat="server" Text="外发工作单号" /></td>
        <td><asp:TextBox id="sWFGZDBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="WorkOrderLink" runat="server" Text="选择外发工作单" CausesValidation="False" /></td>
        <td><asp:Label id="LBLYWY" runat="server" Text="退料人员" /></td><td><asp:TextBox id="sTLRY" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label9" runat="server" Text="物料编号" /></td>
        <td><asp:TextBox id="sYLBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="ItemCodeLink" runat="server" Text="选择物料" CausesValidation="False" /></td>
        <td><asp:Label id="Label8" runat="server" Text="退料数量" /></td><td><asp:TextBox id="dlTLSL" runat="server" /></td></tr>
    <tr><td><asp:Label id="采购员" runat="server" Text="应退数量" /></td><td><asp:TextBox id="dlYTSL" runat="server" /></td>
        <td><asp:Label id="Label13" runat="server" Text="备注" /></td><td><asp:TextBox id="sTLBZ" runat="server" TextMode="MultiLine" Rows="2" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nWFSCTLDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nWFSCTLDZT" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nDDZT" runat="server" Text="0" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <uc1:WorkOrderPicker id="WorkOrderPicker" runat="server" Visible="False" />
  <uc1:MaterialPickerControl id="ItemPicker" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="prWFSCTLD" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
