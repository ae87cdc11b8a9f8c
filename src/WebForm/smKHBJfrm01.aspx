<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.CustomerBomPage" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="UCteCPDA" Src="~/UCteCPDA.ascx" %>
<%@ Register TagPrefix="uc1" TagName="CustomerArchiveControl" Src="~/CustomerArchiveControl.ascx" %>
<%@ Register TagPrefix="uc1" TagName="UCteCPCB" Src="~/UCteCPCB.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="客户报价--列表" />
  <table>
    <tr>
      <td><asp:Label id="Label9" runat="server" Text="报价单号" /></td><td><asp:TextBox id="BomNoFilter" runat="server" /></td>
      <td><asp:Label id="Label10" runat="server" Text="客户编号" /></td><td><asp:TextBox id="CustomerFilter" runat="server" /></td>
      <td><asp:Label id="Label13" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="ProductFilter" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label14" runat="server" Text="报价日期从" /></td><td><asp:TextBox id="txtDateFm" runat="server" /></td>
      <td><asp:Label id="Label15" runat="server" Text="到" /></td><td><asp:TextBox id="txtDateTo" runat="server" /></td>
      <td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查找" /> <asp:Button id="btnDC" runat="server" Text="导出" /></td>
    </tr>
  </table>
  <asp:DataGrid id="BomGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nCPBJID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sBJDH" HeaderText="报价单号" CommandName="Select" />
      <asp:BoundColumn DataField="dtBJRQ" HeaderText="报价日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sKHBH" HeaderText="客户编号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="dlBJDJ" HeaderText="报价单价" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="sCPDW" HeaderText="单位" />
      <asp:BoundColumn DataField="nZDDGL" HeaderText="最低订购量" />
      <asp:BoundColumn DataField="sXSY" HeaderText="业务员" />
      <asp:BoundColumn DataField="sJHQZQ" HeaderText="交货周期" />
      <asp:BoundColumn DataField="sSHDD" HeaderText="送货地点" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetailCaption" runat="server" Text="客户报价--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:Label id="lblDetail" runat="server" />
  <table>
    <tr><td><asp:Label id="Label1" runat="server" Text="报价单号" /></td><td><asp:TextBox id="sBJDH" runat="server" /></td>
        <td><asp:Label id="Label4" runat="server" Text="报价日期" /></td><td><asp:TextBox id="dtBJRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label2" runat="server" Text="客户编号" /></td>
        <td><asp:TextBox id="sKHBH" runat="server" /> <asp:LinkButton id="CustomerCodeLink" runat="server" Text="选择客户" CausesValidation="False" /></td>
        <td><asp:Label id="Label3" runat="server" Text="成品编号" /></td>
        <td><asp:TextBox id="sCPBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="ProductCodeLink" runat="server" Text="选择成品" CausesValidation="False" /></td></tr>
    <tr><td><asp:Label id="Label5" runat="server" Text="报价单价" /></td>
        <td><asp:TextBox id="dlBJDJ" runat="server" /> <asp:LinkButton id="BomLink" runat="server" Text="成本组成" CausesValidation="False" /></td>
        <td><asp:Label id="Label6" runat="server" Text="业务员" /></td><td><asp:TextBox id="sXSY" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label7" runat="server" Text="交货周期" /></td><td><asp:TextBox id="sJHQZQ" runat="server" /></td>
        <td><asp:Label id="Label11" runat="server" Text="最低订购量" /></td><td><asp:TextBox id="nZDDGL" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label8" runat="server" Text="送货地点" /></td><td><asp:DropDownList id="sSHDD" runat="server" /></td>
        <td><asp:Label id="Label12" runat="server" Text="备注" /></td><td><asp:TextBox id="sBJBZ" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nCPBJID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="txtBOMZBID" runat="server" Text="0" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <uc1:UCteCPDA id="ProductSelector" runat="server" Visible="False" />
  <uc1:CustomerArchiveControl id="CustomerSelector" runat="server" Visible="False" />
  <uc1:UCteCPCB id="BomSelector" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="smKHBJ" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
