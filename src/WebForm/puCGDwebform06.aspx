<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.PurchaseOrderWriteOffPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="采购单核消" />
  <table>
    <tr>
      <td><asp:CheckBox id="CheckOrderCode" runat="server" Text="采购单号" /></td><td><asp:TextBox id="TextOrderCode" runat="server" /></td>
      <td><asp:CheckBox id="CheckOrderDate" runat="server" Text="采购日期" /></td><td><asp:TextBox id="TextOrderDate" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="CheckSupplierCode" runat="server" Text="供应商编号" /></td><td><asp:TextBox id="TextSupplierCode" runat="server" /></td>
      <td><asp:CheckBox id="CheckMaterialFilter" runat="server" Text="原料编号/简称" /></td><td><asp:TextBox id="TextMaterialFilter" runat="server" /></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sCGDH" HeaderText="采购单号" />
      <asp:ButtonColumn DataTextField="sGYSJC" HeaderText="供应商" CommandName="Select" />
      <asp:BoundColumn DataField="dtCGDRQ" HeaderText="采购日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sCGY" HeaderText="采购员" />
      <asp:BoundColumn DataField="sSHDZ" HeaderText="送货地址" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="dlCGJE" HeaderText="金额" DataFormatString="{0:n2}" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnZDHX" runat="server" Text="整单核消" />
  <asp:Label id="lblDetailCaption" runat="server" Text="采购单明细" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nCGDID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="nCGDHH" HeaderText="行号" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="nCGSL" HeaderText="数量" />
      <asp:BoundColumn DataField="nSHSL" HeaderText="已收数量" />
      <asp:BoundColumn DataField="sCGDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dlCGDJ" HeaderText="单价" />
      <asp:BoundColumn DataField="dtJHRQ" HeaderText="交货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnMXHX" runat="server" Text="明细核消" />
  <asp:Button id="Button2" runat="server" Text="取消明细" />
  <asp:TextBox id="txtMasterCode" runat="server" Visible="False" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
  <asp:Button id="Button1" runat="server" Visible="False" />
</form>
</body>
</html>
