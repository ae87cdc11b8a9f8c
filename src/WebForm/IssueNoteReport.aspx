<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.IssueNoteReport" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Panel id="Panel1" runat="server">
  <h3><asp:Label id="Label1" runat="server" Text="备料单" /></h3>
  <table>
    <tr><td><asp:Label id="Label2" runat="server" Text="备料单号：" /><asp:Label id="lblBLDBH" runat="server" /></td>
        <td><asp:Label id="Label3" runat="server" Text="工作单号：" /><asp:Label id="lblGZDBH" runat="server" /></td>
        <td><asp:Label id="Label5" runat="server" Text="备料日期：" /><asp:Label id="lblBLRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label7" runat="server" Text="备料部门：" /><asp:Label id="lblBLBM" runat="server" /></td>
        <td><asp:Label id="Label4" runat="server" Text="备料人员：" /><asp:Label id="lblBLRY" runat="server" /></td>
        <td><asp:Label id="lblPages" runat="server" /></td></tr>
  </table>
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True">
    <PagerStyle Visible="False" />
    <Columns>
      <asp:BoundColumn DataField="PinPai" HeaderText="品牌" />
      <asp:BoundColumn DataField="MaterialCode" HeaderText="原料编号" />
      <asp:BoundColumn DataField="MaterialName" HeaderText="原料简称" />
      <asp:BoundColumn DataField="Qty" HeaderText="数量" />
      <asp:BoundColumn DataField="Unit" HeaderText="单位" />
      <asp:BoundColumn DataField="sSFHB" HeaderText="环保" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblBLDBZ" runat="server" />
  <br /><asp:Label id="Label25" runat="server" Text="发料人：" /> <asp:Label id="Label26" runat="server" Text="领料人：" />
</asp:Panel>
</form>
</body>
</html>
