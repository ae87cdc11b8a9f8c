<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.ConsumableLedgerPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="原料流转查询" />
  <table>
    <tr>
      <td><asp:Label id="Label1" runat="server" Text="内部单号" /></td><td><asp:TextBox id="txtJYDH" runat="server" /></td>
      <td><asp:Label id="Label2" runat="server" Text="单据号" /></td><td><asp:TextBox id="txtXGDH" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="原料编号/简称" /></td><td><asp:TextBox id="txtYLBH" runat="server" /></td>
      <td><asp:Label id="Label7" runat="server" Text="来源说明" /></td><td><asp:TextBox id="Textbox5" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label4" runat="server" Text="登记时间从" /></td><td><asp:TextBox id="txtJYRQ" runat="server" /></td>
      <td><asp:Label id="Label5" runat="server" Text="到" /></td><td><asp:TextBox id="Textbox4" runat="server" /></td>
      <td><asp:Label id="Label6" runat="server" Text="来源仓/目的仓" /></td>
      <td><asp:TextBox id="txtLYHCBH" runat="server" Width="60" /> <asp:TextBox id="txtMDHCBH" runat="server" Width="60" /></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:Label id="lblDetailCaption" runat="server" />
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nYCLLZBID" HeaderText="编号" />
      <asp:BoundColumn DataField="sLYSM" HeaderText="来源说明" />
      <asp:BoundColumn DataField="sLYBNBDH" HeaderText="内部单号" />
      <asp:BoundColumn DataField="sLYBWBDH" HeaderText="单据号" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="dtJYRQ" HeaderText="交易日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="nJYSL" HeaderText="交易数量" />
      <asp:BoundColumn DataField="sJYDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sLYHCBH" HeaderText="来源仓" />
      <asp:BoundColumn DataField="sMDHCBH" HeaderText="目的仓" />
      <asp:BoundColumn DataField="nKCSL" HeaderText="交易前库存" />
      <asp:BoundColumn DataField="nJYHKC" HeaderText="交易后库存" />
      <asp:BoundColumn DataField="dtXTSJ" HeaderText="登记时间" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
