<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.SalesOrderAuditPage" %>
<%@ Register TagPrefix="uc1" TagName="SalesOrderAllocationControl" Src="~/SalesOrderAllocationControl.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="销售订单核准" />
  <table>
    <tr>
      <td><asp:CheckBox id="OrderNoCheck" runat="server" Text="订单编号" /></td><td><asp:TextBox id="OrderNoText" runat="server" /></td>
      <td><asp:CheckBox id="DateCheck" runat="server" Text="订单日期" /></td><td><asp:TextBox id="DateText" runat="server" /></td>
      <td><asp:CheckBox id="CustomerCodeCheck" runat="server" Text="客户编号" /></td><td><asp:TextBox id="CustomerCodeText" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ProductCheck" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="ProductText" runat="server" /></td>
      <td><asp:CheckBox id="CustomerOrderCheck" runat="server" Text="客户单号" /></td><td><asp:TextBox id="CustomerOrderText" runat="server" /></td>
      <td><asp:CheckBox id="Checkbox1" runat="server" Text="业务员" /></td><td><asp:DropDownList id="SalesmanDropDown" runat="server" /></td>
    </tr>
    <tr>
      <td colspan="4"><asp:RadioButtonList id="rblStatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal">
        <asp:ListItem Value="0" Text="未核准" Selected="True" />
        <asp:ListItem Value="1" Text="已核准" />
      </asp:RadioButtonList></td>
      <td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:DataGrid id="MasterGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sNBDDBH" HeaderText="订单编号" />
      <asp:ButtonColumn DataTextField="sKHDDBH" HeaderText="客户单号" CommandName="Select" />
      <asp:BoundColumn DataField="dtDDRQ" HeaderText="订单日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sYWYBH" HeaderText="业务员" />
      <asp:BoundColumn DataField="sKHBH" HeaderText="客户编号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="dlDDJE" HeaderText="订单金额" />
      <asp:BoundColumn DataField="nXSDDID" HeaderText="编号" />
      <asp:BoundColumn DataField="sDDLB" HeaderText="订单类别" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnCheck" runat="server" Text="核准" />
  <asp:Button id="btnCancel" runat="server" Text="取消核准" />
  <asp:Button id="AdvanceLinkButton" runat="server" Text="先行对应查询" />
  <asp:Button id="btnDYSD" runat="server" Text="先行对应设定" />
  <asp:Label id="lblDetailCaption" runat="server" Text="订单明细" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nXSDDID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sCPBH" HeaderText="成品编号" CommandName="Select" />
      <asp:BoundColumn DataField="nDDHH" HeaderText="行号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nDGSL" HeaderText="订购数量" />
      <asp:BoundColumn DataField="dlDGDJ" HeaderText="单价" />
      <asp:BoundColumn DataField="dlDDJE" HeaderText="金额" />
      <asp:BoundColumn DataField="dtJHRQ" HeaderText="交货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="nSHSL" HeaderText="已送货" />
      <asp:BoundColumn DataField="nZC" HeaderText="未送货" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <uc1:SalesOrderAllocationControl id="AdvanceLinkControl" runat="server" Visible="False" />
  <asp:TextBox id="txtMasterCode" runat="server" Visible="False" Text="无" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
  <asp:Button id="Button1" runat="server" Visible="False" />
</form>
</body>
</html>
