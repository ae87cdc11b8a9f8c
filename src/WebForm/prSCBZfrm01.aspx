<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.prSCBZfrm01" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="OrderPickerControl" Src="~/OrderPickerControl.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="生产包装--列表" />
  <table>
    <tr>
      <td><asp:CheckBox id="CheckBox1" runat="server" Text="订单编号" /></td><td><asp:TextBox id="txtSOCode" runat="server" /></td>
      <td><asp:CheckBox id="CheckBox2" runat="server" Text="客户单号" /></td><td><asp:TextBox id="txtCustomerPO" runat="server" /></td>
      <td><asp:Label id="Label2" runat="server" Text="包装日期" /></td><td><asp:TextBox id="txtDate" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="CheckBox3" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="txtPartNo" runat="server" /></td>
      <td><asp:CheckBox id="CheckBox4" runat="server" Text="工作单号" /></td><td><asp:TextBox id="txtJobCode" runat="server" /></td>
      <td><asp:CheckBox id="chkAll" runat="server" Text="全部" AutoPostBack="True" /></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /> <asp:Button id="btnExport" runat="server" Text="导出" /></td>
    </tr>
  </table>
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nSCBZID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sGZDH" HeaderText="工作单号" CommandName="Select" />
      <asp:BoundColumn DataField="dtBZRQ" HeaderText="包装日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sKHDH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nBZSL" HeaderText="包装数量" />
      <asp:BoundColumn DataField="nDXSL" HeaderText="每箱数量" />
      <asp:BoundColumn DataField="nBZXS" HeaderText="箱数" />
      <asp:BoundColumn DataField="sBZXX" HeaderText="箱型" />
      <asp:BoundColumn DataField="sBZRY" HeaderText="包装人" />
      <asp:BoundColumn DataField="sQARY" HeaderText="QA" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblCount" runat="server" />
  <asp:Label id="Label3" runat="server" Text="生产包装--明细" />
  <table>
    <tr><td><asp:Label id="Label4" runat="server" Text="工作单号" /></td>
        <td><asp:TextBox id="JOCODE" runat="server" AutoPostBack="True" /> <asp:LinkButton id="lbtnGZDH" runat="server" Text="选择工作单" CausesValidation="False" /></td>
        <td><asp:Label id="Label5" runat="server" Text="包装日期" /></td><td><asp:TextBox id="PKG_DATE" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label16" runat="server" Text="订单编号" /></td><td><asp:TextBox id="SOCODE" runat="server" /></td>
        <td><asp:Label id="Label6" runat="server" Text="成品编号" /></td><td><asp:TextBox id="PARTNO" runat="server" /> <asp:TextBox id="STOREUNIT" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label7" runat="server" Text="包装数量" /></td><td><asp:TextBox id="PKG_QTY" runat="server" /></td>
        <td><asp:Label id="Label8" runat="server" Text="每箱数量" /></td><td><asp:TextBox id="CT_PERQTY" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label9" runat="server" Text="箱数" /></td><td><asp:TextBox id="CT_NUM" runat="server" /></td>
        <td><asp:Label id="Label10" runat="server" Text="箱型" /></td><td><asp:TextBox id="CT_TYPE" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label11" runat="server" Text="包装人" /></td><td><asp:TextBox id="PKG_MAN" runat="server" /></td>
        <td><asp:Label id="Label12" runat="server" Text="QA" /></td><td><asp:TextBox id="PKG_QAMAN" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label13" runat="server" Text="包装说明" /></td>
        <td colspan="3"><asp:TextBox id="PKG_1" runat="server" /> <asp:TextBox id="PKG_2" runat="server" /> <asp:TextBox id="PKG_3" runat="server" /></td></tr>
    <tr><td>备注</td><td colspan="3"><asp:TextBox id="PKG_MEM" runat="server" /></td></tr>
  </table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <uc1:OrderPickerControl id="UCprGZD1" runat="server" Visible="False" />
  <asp:TextBox id="txtSql" runat="server" Visible="False" />
  <asp:TextBox id="txtID" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtGZDID" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
