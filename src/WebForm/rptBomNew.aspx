<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptBomNew" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>BOM</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Panel id="Panel1" runat="server">
    <asp:Label id="Label1" runat="server" Text="产品BOM表" />
    <table>
      <tr><td>客户：<asp:Label id="lblCustomer" runat="server" /></td>
        <td>品名：<asp:Label id="lblPartNO" runat="server" /></td>
        <td><asp:Label id="lblVersion" runat="server" /></td></tr>
      <tr><td><asp:Label id="Label13" runat="server" Text="环保：" /><asp:Label id="lblSFHB" runat="server" /></td>
        <td>设计日期：<asp:Label id="lblDesignDate" runat="server" /></td>
        <td><asp:Label id="lblPages" runat="server" /></td></tr>
    </table>
  </asp:Panel>
  <asp:Panel id="Panel2" runat="server">
    <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="32">
      <PagerStyle Visible="False" />
      <Columns>
        <asp:BoundColumn DataField="nBOMLJID" HeaderText="序号" />
        <asp:BoundColumn DataField="sYLMC" HeaderText="名称(编号)" />
        <asp:BoundColumn DataField="dlDWYH" HeaderText="单位用量" />
        <asp:BoundColumn DataField="nSHL" HeaderText="损耗率" />
        <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
        <asp:BoundColumn DataField="sYLLB" HeaderText="类别" />
        <asp:BoundColumn DataField="sZZCS" HeaderText="制造厂商" />
        <asp:BoundColumn DataField="sSFHB" HeaderText="环保" />
        <asp:BoundColumn DataField="sYLSM" HeaderText="说明" />
      </Columns>
    </asp:DataGrid>
  </asp:Panel>
  <asp:Panel id="Panel3" runat="server">
    <asp:Label id="Label2" runat="server" Text="备注：" /><asp:Label id="lblRemark" runat="server" />
    <table>
      <tr><td><asp:Label id="Label9" runat="server" Text="设计：" /><asp:Label id="lblDesigner" runat="server" /></td>
        <td><asp:Label id="Label10" runat="server" Text="审核：" /><asp:Label id="lblChecker" runat="server" /></td>
        <td><asp:Label id="Label11" runat="server" Text="核准：" /><asp:Label id="lblConfirm" runat="server" /></td></tr>
    </table>
  </asp:Panel>
</form>
</body>
</html>
