<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.WorkOrderMasterPage" %>
<%@ Register TagPrefix="uc1" TagName="prGZDBL" Src="~/prGZDBL.ascx" %>
<%@ Register TagPrefix="uc1" TagName="prMPSforGZD" Src="~/prMPSforGZD.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="MPS生成工作单--列表" />
  <table>
    <tr>
      <td><asp:CheckBox id="WorkOrderNoCheck" runat="server" Text="工作单号" /></td><td><asp:TextBox id="WorkOrderNoText" runat="server" /></td>
      <td><asp:CheckBox id="OrderNoCheck" runat="server" Text="订单编号" /></td><td><asp:TextBox id="OrderNoText" runat="server" /></td>
      <td><asp:CheckBox id="DateCheck" runat="server" Text="生产日期" /></td><td><asp:TextBox id="DateText" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ProductSearchCheck" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="ProductText" runat="server" /></td>
      <td><asp:CheckBox id="CustomerCheck" runat="server" Text="客户单号" /></td><td><asp:TextBox id="CustomerText" runat="server" /></td>
      <td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:DataGrid id="MasterGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nGZDID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sGZDBH" HeaderText="工作单号" CommandName="Select" />
      <asp:BoundColumn DataField="sDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sKHDH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nSCSL" HeaderText="生产数量" />
      <asp:BoundColumn DataField="sDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dtSCRQ" HeaderText="生产日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="dtJHRQ" HeaderText="交货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sSCDWMC" HeaderText="生产部门" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="ShowMpsButton" runat="server" Text="从MPS生成工作单" />
  <asp:Button id="btnTLDSC" runat="server" Text="工作单备料" />
  <asp:Button id="btnDelete" runat="server" Text="删除" />
  <asp:Button id="ViewMaterialsButton" runat="server" Text="材料状况" />
  <asp:Button id="Button1" runat="server" Visible="False" />
  <uc1:prMPSforGZD id="UCprMPSforGZD1" runat="server" Visible="False" />
  <uc1:prGZDBL id="BomControl" runat="server" Visible="False" />
  <asp:Label id="lblDetailCaption" runat="server" Text="投料单" />
  <asp:CheckBox id="ProcessFilterCheck" runat="server" Text="工程" /> <asp:DropDownList id="ProcessDropDown" runat="server" />
  <asp:DataGrid id="DetailGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nTLDID" HeaderText="编号" />
      <asp:BoundColumn DataField="sYLBH" HeaderText="物料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="物料简称" />
      <asp:BoundColumn DataField="dlBLSL" HeaderText="备料数量" />
      <asp:BoundColumn DataField="dlYLSL" HeaderText="已领数量" />
      <asp:BoundColumn DataField="dlWGZSL" HeaderText="未领数量" />
      <asp:BoundColumn DataField="sDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sYLSM" HeaderText="说明" />
      <asp:BoundColumn DataField="sGXMC" HeaderText="工程" />
      <asp:BoundColumn DataField="sSFHB" HeaderText="环保" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtMasterCode" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
