<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.SalesOrderWriteOffPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="先行订单核消" />
  <table>
    <tr>
      <td><asp:CheckBox id="ckbOrderNoFilter" runat="server" Text="订单编号" /></td><td><asp:TextBox id="txtOrderNoFilter" runat="server" /></td>
      <td><asp:CheckBox id="ckbOrderDateFilter" runat="server" Text="订单日期至" /></td><td><asp:TextBox id="txtOrderDate" runat="server" /></td>
      <td><asp:CheckBox id="ckbCustomerFilter" runat="server" Text="客户编号" /></td><td><asp:TextBox id="txtCustomerFilter" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ckbCustomerOrderFilter" runat="server" Text="客户单号" /></td><td><asp:TextBox id="txtCustomerOrderFilter" runat="server" /></td>
      <td><asp:CheckBox id="ckbProductFilter" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="txtProductFilter" runat="server" /></td>
      <td><asp:CheckBox id="ckbDeliveryDateFilter" runat="server" Text="交货日期至" /></td><td><asp:TextBox id="txtDeliveryDate" runat="server" /></td>
    </tr>
    <tr>
      <td colspan="2"><asp:RadioButtonList id="rblStatus" runat="server" RepeatDirection="Horizontal">
        <asp:ListItem Value="1" Text="未核消" Selected="True" />
        <asp:ListItem Value="23" Text="已核消" />
        <asp:ListItem Value="3" Text="已取消" />
      </asp:RadioButtonList></td>
      <td colspan="2"><asp:CheckBox id="ckbUnprintedOrders" runat="server" Text="对应数量小于订购数量" />
        <asp:CheckBox id="ckbUnshippedQty" runat="server" Text="工作单数量小于订购数量" /></td>
      <td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查找" /> <asp:Button id="btnDC" runat="server" Text="导出" /></td>
    </tr>
  </table>
  <asp:Label id="lblDetailCaption" runat="server" Text="先行订单" />
  <asp:CheckBox id="ckbSelectAll" runat="server" Text="全选" AutoPostBack="True" />
  <asp:DataGrid id="OrderGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nXSDDID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择">
        <ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:ButtonColumn DataTextField="sNBDDBH" HeaderText="订单编号" CommandName="Select" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="dtDDRQ" HeaderText="订单日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="nDDHH" HeaderText="行号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="dtJHRQ" HeaderText="交货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="nDGSL" HeaderText="订购数量" />
      <asp:BoundColumn DataField="nDYZSDDSL" HeaderText="对应数量" />
      <asp:BoundColumn DataField="nSHSL" HeaderText="送货数量" />
      <asp:BoundColumn DataField="nMPSSL" HeaderText="计划数量" />
      <asp:BoundColumn DataField="nGZDSL" HeaderText="工作单数量" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
      <asp:BoundColumn DataField="CompanyName" HeaderText="事业单位" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="WriteOffButton" runat="server" Text="核消" />
  <asp:Button id="CancelButton" runat="server" Text="取消" />
  <asp:Button id="PrintOrderButton" runat="server" Text="对应资料" />
  <asp:TextBox id="txtMasterCode" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
