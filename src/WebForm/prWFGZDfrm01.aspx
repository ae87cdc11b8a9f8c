<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.WorkOrderHostForm" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="BomDetailControl" Src="~/prGZDBL.ascx" %>
<%@ Register TagPrefix="uc1" TagName="OrderPickerControl" Src="~/OrderPickerControl.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SalesOrderSelector" Src="~/UCsmXSDD.ascx" %>
<%@ Register TagPrefix="uc1" TagName="WorkOrderBomPage" Src="~/WorkOrderBomPage.ascx" %>
<%@ Register TagPrefix="uc1" TagName="ProductSearchControl" Src="~/UCteCPDA.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="外发工作单--列表" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nWFGZDID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sWFGZDBH" HeaderText="外发工作单号" CommandName="Select" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nWFSCSL" HeaderText="外发数量" />
      <asp:BoundColumn DataField="dtWFSCRQ" HeaderText="外发日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sWFSCDW" HeaderText="外发加工厂" />
      <asp:BoundColumn DataField="sDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sGZDH" HeaderText="工作单号" />
      <asp:BoundColumn DataField="dlHJJE" HeaderText="合计金额" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetailCaption" runat="server" Text="外发工作单--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <table>
    <tr><td><asp:Label id="Label1" runat="server" Text="外发工作单号" /></td><td><asp:TextBox id="sWFGZDBH" runat="server" /></td>
        <td><asp:Label id="Label15" runat="server" Text="事业部" /></td><td><asp:DropDownList id="nFGSID" runat="server" AutoPostBack="True" /></td></tr>
    <tr><td><asp:Label id="Label2" runat="server" Text="成品编号" /></td>
        <td><asp:TextBox id="sCPBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="lbtnCPBH" runat="server" Text="选择成品" CausesValidation="False" /></td>
        <td><asp:Label id="Label14" runat="server" Text="外发加工厂" /></td><td><asp:DropDownList id="sWFSCDW" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label7" runat="server" Text="订单编号" /></td>
        <td><asp:TextBox id="sDDBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="lbtnDD" runat="server" Text="选择订单" CausesValidation="False" /></td>
        <td><asp:Label id="Label16" runat="server" Text="工作单号" /></td>
        <td><asp:TextBox id="sGZDH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="lbtnGZD" runat="server" Text="选择工作单" CausesValidation="False" /></td></tr>
    <tr><td><asp:Label id="Label5" runat="server" Text="客户" /></td><td><asp:TextBox id="sKHJC" runat="server" /></td>
        <td><asp:Label id="Label8" runat="server" Text="外发类别" /></td><td><asp:DropDownList id="nWFLB" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label3" runat="server" Text="外发数量" /></td><td><asp:TextBox id="nWFSCSL" runat="server" /></td>
        <td><asp:Label id="Label4" runat="server" Text="外发日期" /></td><td><asp:TextBox id="dtWFSCRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label10" runat="server" Text="加工单价" /></td><td><asp:TextBox id="dlGGDJ" runat="server" /></td>
        <td><asp:Label id="Label11" runat="server" Text="材料单价" /></td><td><asp:TextBox id="dlCLDJ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label12" runat="server" Text="其他费用" /></td><td><asp:TextBox id="dlQTFY" runat="server" /></td>
        <td><asp:Label id="Label13" runat="server" Text="结算币别" /></td><td><asp:DropDownList id="sJSBZ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label22" runat="server" Text="制单人员" /></td><td><asp:TextBox id="sZDRY" runat="server" /></td>
        <td><asp:Label id="Label6" runat="server" Text="制单日期" /></td><td><asp:TextBox id="dtZDRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label9" runat="server" Text="备注" /></td>
        <td colspan="3"><asp:TextBox id="sWFGZDBZ" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nWFGZDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nWFGZDZT" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nMPSID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nDDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nWCSL" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nBOMZDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sGZDBZ" runat="server" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <asp:Button id="btnGZDBL" runat="server" Text="外发备料" />
  <uc1:ProductSearchControl id="UCteCPDA1" runat="server" Visible="False" />
  <uc1:OrderPickerControl id="UCprGZD1" runat="server" Visible="False" />
  <uc1:SalesOrderSelector id="UCsmXSDD1" runat="server" Visible="False" />
  <uc1:BomDetailControl id="UCprGZDBL1" runat="server" Visible="False" />
  <uc1:WorkOrderBomPage id="UCprWFGZDBL1" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="prWFGZD" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
