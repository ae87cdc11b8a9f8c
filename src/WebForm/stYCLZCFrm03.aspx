<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.ItemStockReportPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="转仓查询" />
  <asp:RadioButtonList id="rblStatus" runat="server" RepeatDirection="Horizontal" AutoPostBack="True">
    <asp:ListItem Value="0" Text="未过帐" Selected="True" />
    <asp:ListItem Value="1" Text="本月已过帐" />
    <asp:ListItem Value="2" Text="以前已过帐" />
  </asp:RadioButtonList>
  <table>
    <tr>
      <td><asp:Label id="Label1" runat="server" Text="转仓单号" /></td><td><asp:TextBox id="txtZCDH" runat="server" /></td>
      <td><asp:Label id="Label2" runat="server" Text="转仓日期" /></td><td><asp:TextBox id="txtZCRQ" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="转仓人员" /></td><td><asp:TextBox id="txtZCRY" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label4" runat="server" Text="来源仓" /></td><td><asp:TextBox id="txtLYHCBH" runat="server" /></td>
      <td><asp:Label id="Label6" runat="server" Text="目的仓" /></td><td><asp:TextBox id="txtMDHCBH" runat="server" /></td>
      <td><asp:Label id="Label7" runat="server" Text="批号" /></td><td><asp:TextBox id="txtZCPH" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label5" runat="server" Text="原料编号/简称" /></td><td><asp:TextBox id="txtYLBH" runat="server" /></td>
      <td colspan="4"><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:Label id="lblDetailCaption" runat="server" Text="转仓单" /> <asp:Label id="Label8" runat="server" />
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
    <Columns>
      <asp:BoundColumn DataField="nYCLZCID" HeaderText="编号" />
      <asp:BoundColumn DataField="sZCDH" HeaderText="转仓单号" />
      <asp:BoundColumn DataField="dtZCRQ" HeaderText="转仓日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="dlZCSL" HeaderText="转仓数量" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sLYHCBH" HeaderText="来源仓" />
      <asp:BoundColumn DataField="sMDHCBH" HeaderText="目的仓" />
      <asp:BoundColumn DataField="sZCPH" HeaderText="批号" />
      <asp:BoundColumn DataField="sZCRY" HeaderText="转仓人员" />
      <asp:BoundColumn DataField="sZCBZ" HeaderText="备注" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
