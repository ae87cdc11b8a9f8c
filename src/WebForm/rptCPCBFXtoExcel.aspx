<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.CpcbfxToExcelPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312"><title>成品成本分析</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Panel id="Panel1" runat="server">
    <asp:Label id="Label1" runat="server" Text="成品成本分析" />
    <table>
      <tr><td><asp:Label id="Label2" runat="server" Text="品名：" /><asp:Label id="lblCPDATA" runat="server" /></td>
        <td><asp:Label id="lblKHMC" runat="server" /></td><td><asp:Label id="Label3" runat="server" /></td></tr>
      <tr><td><asp:Label id="lblBJSL" runat="server" /></td><td><asp:Label id="lblHL" runat="server" /></td>
        <td><asp:Label id="lblPages" runat="server" /></td></tr>
    </table>
  </asp:Panel>
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True">
    <PagerStyle Visible="False" />
    <Columns>
      <asp:BoundColumn DataField="nYLQDID" HeaderText="序号" />
      <asp:BoundColumn DataField="sYLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="sYLGG" HeaderText="规格" />
      <asp:BoundColumn DataField="sZZCS" HeaderText="制造厂商" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dlDWYH" HeaderText="单位用量" DataFormatString="{0:n4}" />
      <asp:BoundColumn DataField="dlKCDJ" HeaderText="单价" DataFormatString="{0:n4}" />
      <asp:BoundColumn DataField="dlYLCB" HeaderText="材料成本" DataFormatString="{0:n4}" />
    </Columns>
  </asp:DataGrid>
  <asp:Panel id="ProcessPanel" runat="server">
    <asp:Label id="Label10" runat="server" Text="加工工序" />
    <asp:DataGrid id="ProcessGrid" runat="server" AutoGenerateColumns="False">
      <Columns>
        <asp:BoundColumn DataField="nGXQDID" HeaderText="序号" />
        <asp:BoundColumn DataField="sGXBH" HeaderText="工序编号" />
        <asp:BoundColumn DataField="sGXMC" HeaderText="工序名称" />
        <asp:BoundColumn DataField="nJGCS" HeaderText="加工次数" />
        <asp:BoundColumn DataField="dlDWCB" HeaderText="单位成本" DataFormatString="{0:n4}" />
        <asp:BoundColumn DataField="dlJGF" HeaderText="加工费" DataFormatString="{0:n4}" />
      </Columns>
    </asp:DataGrid>
  </asp:Panel>
  <asp:Panel id="pnlTotal" runat="server">
    <table>
      <tr><td><asp:Label id="MaterialRateLabel" runat="server" Text="A材料费" /></td><td><asp:Label id="lblCLF" runat="server" /></td></tr>
      <tr><td><asp:Label id="ProcessRateLabel" runat="server" Text="B加工费" /></td><td><asp:Label id="lblGGF" runat="server" /></td></tr>
      <tr><td><asp:Label id="TotalRateLabel" runat="server" Text="A+B" /></td><td><asp:Label id="lblHJ" runat="server" /></td></tr>
    </table>
  </asp:Panel>
  <asp:Panel id="Panel3" runat="server">
    <asp:Label id="Label4" runat="server" Text="业务：" /><asp:Label id="lblZC" runat="server" />
    <asp:Label id="Label5" runat="server" Text="确认：" /><asp:Label id="lblQR" runat="server" />
    <asp:Label id="Label6" runat="server" Text="审核：" />
    <asp:Label id="Label7" runat="server" />
    <asp:Label id="Label8" runat="server" />
    <asp:Label id="Label9" runat="server" />
  </asp:Panel>
</form>
</body>
</html>
