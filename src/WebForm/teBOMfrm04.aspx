<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.teBOMfrm04" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="BOM查询" />
  <table>
    <tr>
      <td><asp:CheckBox id="ckb3" runat="server" Text="客户" /></td><td><asp:TextBox id="txt3" runat="server" /></td>
      <td><asp:CheckBox id="ckb4" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="txt4" runat="server" /></td>
      <td><asp:CheckBox id="ckbLJ" runat="server" Text="零件编号/简称/名称" /></td><td><asp:TextBox id="txtLJ" runat="server" /></td>
      <td><asp:CheckBox id="ckbYLBH" runat="server" Text="零件明细按零件过滤" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ckbSJRY" runat="server" Text="设计人员" /></td><td><asp:TextBox id="txtSJRY" runat="server" /></td>
      <td><asp:CheckBox id="ckbSJRQ" runat="server" Text="设计日期" /></td><td><asp:TextBox id="txtSJRQ" runat="server" /></td>
      <td><asp:CheckBox id="ckbSHRY" runat="server" Text="审核人员" /></td><td><asp:TextBox id="txtSHRY" runat="server" /></td>
      <td><asp:CheckBox id="ckbCheckDate" runat="server" Text="审核日期" /></td><td><asp:TextBox id="txtCheckDate" runat="server" /></td>
    </tr>
  </table>
  <asp:RadioButtonList id="rblStatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal">
    <asp:ListItem Value="0">未审核</asp:ListItem>
    <asp:ListItem Value="1">已审核</asp:ListItem>
    <asp:ListItem Value="2" Selected="True">全部</asp:ListItem>
  </asp:RadioButtonList>
  <asp:Button id="btnSearch" runat="server" Text="查询" />
  <asp:Button id="btnViewFile" runat="server" Text="查看结构图" />
  <asp:Label id="Label22" runat="server" Text="页码" /> <asp:TextBox id="txtPageNo" runat="server" Text="1" />
  <asp:Label id="Label1" runat="server" Text="每页行数" /> <asp:TextBox id="txtLines" runat="server" Text="32" />
  <asp:Button id="btnPrintBOM" runat="server" Text="打印BOM" />
  <asp:CheckBox id="ckbStatus" runat="server" Text="只导出BOM单头" />
  <asp:Button id="btnDC" runat="server" Text="导出Excel" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nBOMZDID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sCPBH" HeaderText="成品编号" CommandName="Select" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sBBH" HeaderText="版本号" />
      <asp:BoundColumn DataField="sSJRY" HeaderText="设计人员" />
      <asp:BoundColumn DataField="dtSJRQ" HeaderText="设计日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sSHRY" HeaderText="审核人员" />
      <asp:BoundColumn DataField="sSHRQ" HeaderText="审核日期" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
      <asp:BoundColumn DataField="sSFHB" HeaderText="环保" />
      <asp:BoundColumn DataField="sBZ" HeaderText="备注" />
    </Columns>
  </asp:DataGrid>
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nBOMLJID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sZJBH" HeaderText="零件编号" CommandName="Select" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="简称" />
      <asp:BoundColumn DataField="sYLMC" HeaderText="名称" />
      <asp:BoundColumn DataField="sYLGG" HeaderText="规格" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dlDWYH" HeaderText="单位用量" />
      <asp:BoundColumn DataField="nSHL" HeaderText="损耗率" />
      <asp:BoundColumn DataField="sGXMC" HeaderText="工序" />
      <asp:BoundColumn DataField="sZZCS" HeaderText="制造厂商" />
      <asp:BoundColumn DataField="sSFHB" HeaderText="环保" />
      <asp:BoundColumn DataField="sYLSM" HeaderText="说明" />
    </Columns>
  </asp:DataGrid>
  <asp:DataGrid id="dgdYLDY" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sDYLBH" HeaderText="代用料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="简称" />
      <asp:BoundColumn DataField="sYLMC" HeaderText="名称" />
      <asp:BoundColumn DataField="sYLGG" HeaderText="规格" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dlDWYL" HeaderText="单位用量" />
      <asp:BoundColumn DataField="sZZCS" HeaderText="制造厂商" />
      <asp:BoundColumn DataField="sDYBZ" HeaderText="备注" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtMasterCode" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
