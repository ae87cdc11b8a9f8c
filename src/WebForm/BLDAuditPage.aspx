<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.BLDAuditPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="备料单核准" />
  <table>
    <tr>
      <td><asp:CheckBox id="CodeFilterCheck" runat="server" Text="备料单号" /></td><td><asp:TextBox id="CodeFilterText" runat="server" /></td>
      <td><asp:CheckBox id="DateFilterCheck" runat="server" Text="备料日期" /></td><td><asp:TextBox id="DateFilterText" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="OrderFilterCheck" runat="server" Text="工作单号" /></td><td><asp:TextBox id="OrderFilterText" runat="server" /></td>
      <td><asp:CheckBox id="KeywordFilterCheck" runat="server" Text="成品编号/备注" /></td><td><asp:TextBox id="KeywordFilterText" runat="server" /></td>
    </tr>
    <tr>
      <td colspan="2"><asp:RadioButtonList id="rblStatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal">
        <asp:ListItem Value="0" Text="未核准" Selected="True" />
        <asp:ListItem Value="1" Text="已核准" />
      </asp:RadioButtonList></td>
      <td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查找" />
        <asp:Button id="btnCheck" runat="server" Text="核准" /> <asp:Button id="btnCancel" runat="server" Text="取消核准" />
        <asp:Button id="Button1" runat="server" Text="关闭" Visible="False" /></td>
    </tr>
  </table>
  <asp:TextBox id="TextBox1" runat="server" Visible="False" /> <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
  <asp:DataGrid id="ItemGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sBLDBH" HeaderText="备料单号" />
      <asp:ButtonColumn Text="选择" HeaderText="选择" CommandName="Select" />
      <asp:BoundColumn DataField="dtBLRQ" HeaderText="备料日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sBLBM" HeaderText="备料部门" />
      <asp:BoundColumn DataField="sBLRY" HeaderText="备料人员" />
      <asp:BoundColumn DataField="sGZDBH" HeaderText="工作单号" />
      <asp:BoundColumn DataField="sDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sKHDH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtMasterCode" runat="server" Visible="False" />
  <asp:Label id="lblDetailCaption" runat="server" Text="备料单--明细" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sYLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="sYLGG" HeaderText="规格" />
      <asp:BoundColumn DataField="sZZCS" HeaderText="制造商" />
      <asp:BoundColumn DataField="dlBLSL" HeaderText="备料数量" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="sBLDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dlYLSL" HeaderText="已领数量" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="sBLBZ" HeaderText="备注" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="Label22" runat="server" Text="打印页码" /> <asp:TextBox id="txtPageNo" runat="server" Text="1" />
  <asp:Label id="Label1" runat="server" Text="每页行数" /> <asp:TextBox id="txtLines" runat="server" Text="12" />
  <asp:Button id="btnPrintTLD" runat="server" Text="打印备料单" />
</form>
</body>
</html>
