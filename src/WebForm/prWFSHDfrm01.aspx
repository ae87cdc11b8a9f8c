<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.prWFSHDfrm01" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="WorkOrderPicker" Src="~/WorkOrderPicker.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="外发收货单--列表" />
  <asp:Label id="Label12" runat="server" Text="单号" /> <asp:TextBox id="txtBLBH" runat="server" /> <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nWFSHDID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sWFSHDBH" HeaderText="收货单号" CommandName="Select" />
      <asp:BoundColumn DataField="dtSHRQ" HeaderText="收货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sWFGZDBH" HeaderText="外发工作单号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="dlSHSL" HeaderText="收货数量" />
      <asp:BoundColumn DataField="sCPDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sJGFSHDBH" HeaderText="加工方送货单号" />
      <asp:BoundColumn DataField="sSHRY" HeaderText="收货人员" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetail" runat="server" Text="外发收货单--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:CheckBox id="ckbDetailFlag" runat="server" Text="明细录入（新增本单的下一行）" AutoPostBack="True" />
  <table>
    <tr><td><asp:Label id="Label2" runat="server" Text="收货单号" /></td><td><asp:TextBox id="sWFSHDBH" runat="server" /></td>
        <td><asp:Label id="Label4" runat="server" Text="收货日期" /></td><td><asp:TextBox id="dtSHRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label1" runat="server" Text="外发工作单号" /></td>
        <td><asp:TextBox id="sWFGZDBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="lbtnGZDH" runat="server" Text="选择外发工作单" CausesValidation="False" /></td>
        <td><asp:Label id="LBLYWY" runat="server" Text="收货人员" /></td><td><asp:TextBox id="sSHRY" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label9" runat="server" Text="成品编号" /></td><td><asp:TextBox id="sCPBH" runat="server" /></td>
        <td><asp:Label id="Label8" runat="server" Text="收货数量" /></td><td><asp:TextBox id="dlSHSL" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label7" runat="server" Text="加工方送货单号" /></td><td><asp:TextBox id="sJGFSHDBH" runat="server" /></td>
        <td><asp:Label id="采购员" runat="server" Text="备注" /></td><td><asp:TextBox id="sSHBZ" runat="server" TextMode="MultiLine" Rows="2" /></td></tr>
    <tr><td colspan="4"><asp:Label id="Label13" runat="server" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nWFSHDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nWFSHDZT" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nDDZT" runat="server" Text="0" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <uc1:WorkOrderPicker id="UCprWFGZD1" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="prWFSHD" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
