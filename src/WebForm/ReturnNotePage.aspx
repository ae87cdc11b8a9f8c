<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.ReturnNotePage" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="WorkOrderPicker" Src="~/WorkOrderPicker.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="外发退货单--列表" />
  <asp:Label id="Label12" runat="server" Text="单号" /> <asp:TextBox id="txtBLBH" runat="server" /> <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="ItemGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nWFTHDID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sWFTHDBH" HeaderText="退货单号" CommandName="Select" />
      <asp:BoundColumn DataField="dtTHRQ" HeaderText="退货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sWFGZDBH" HeaderText="外发工作单号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="dlTHSL" HeaderText="退货数量" />
      <asp:BoundColumn DataField="sCPDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sTHRY" HeaderText="退货人员" />
      <asp:BoundColumn DataField="sTHBZ" HeaderText="备注" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetail" runat="server" Text="外发退货单--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:CheckBox id="ckbDetailFlag" runat="server" Text="明细录入（新增本单的下一行）" AutoPostBack="True" />
  <table>
    <tr><td><asp:Label id="Label2" runat="server" Text="退货单号" /></td><td><asp:TextBox id="sWFTHDBH" runat="server" /></td>
        <td><asp:Label id="Label4" runat="server" Text="退货日期" /></td><td><asp:TextBox id="dtTHRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label1" runat="server" Text="外发工作单号" /></td>
        <td><asp:TextBox id="sWFGZDBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="WorkOrderLinkButton" runat="server" Text="选择外发工作单" CausesValidation="False" /></td>
        <td><asp:Label id="LBLYWY" runat="server" Text="退货人员" /></td><td><asp:TextBox id="sTHRY" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label9" runat="server" Text="成品编号" /></td><td><asp:TextBox id="sCPBH" runat="server" /></td>
        <td><asp:Label id="Label8" runat="server" Text="退货数量" /></td><td><asp:TextBox id="dlTHSL" runat="server" /></td></tr>
    <tr><td><asp:Label id="采购员" runat="server" Text="备注" /></td><td colspan="3"><asp:TextBox id="sTHBZ" runat="server" TextMode="MultiLine" Rows="2" /></td></tr>
    <tr><td colspan="4"><asp:Label id="Label13" runat="server" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nWFTHDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nWFTHDZT" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nDDZT" runat="server" Text="0" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <uc1:WorkOrderPicker id="WorkOrderPicker" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="prWFTHD" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
