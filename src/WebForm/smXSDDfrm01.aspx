<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.smXSDDfrm01" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="UCteCPDA" Src="~/UCteCPDA.ascx" %>
<%@ Register TagPrefix="uc1" TagName="CustomerArchiveControl" Src="~/CustomerArchiveControl.ascx" %>
<%@ Register TagPrefix="uc1" TagName="PartPickerControl" Src="~/PartPickerControl.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="销售订单--列表" />
  <asp:Label id="Label12" runat="server" Text="订单编号/客户单号" /> <asp:TextBox id="txtDDBH" runat="server" />
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nXSDDID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sNBDDBH" HeaderText="订单编号" CommandName="Select" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="dtDDRQ" HeaderText="订单日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="nDDHH" HeaderText="行号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nDGSL" HeaderText="订购数量" />
      <asp:BoundColumn DataField="dlDGDJ" HeaderText="单价" />
      <asp:BoundColumn DataField="dlDDJE" HeaderText="金额" />
      <asp:BoundColumn DataField="dtJHRQ" HeaderText="交货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sDDLB" HeaderText="订单类别" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetail" runat="server" Text="销售订单--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:CheckBox id="ckbDetailFlag" runat="server" Text="按明细新增" AutoPostBack="True" />
  <asp:CheckBox id="ckbKHDH" runat="server" Text="检查客户单号重复" Checked="True" />
  <asp:CheckBox id="CheckBox1" runat="server" /> <asp:Label id="采购员" runat="server" />
  <table>
    <tr><td><asp:Label id="Label1" runat="server" Text="订单编号" /></td><td><asp:TextBox id="sNBDDBH" runat="server" /></td>
        <td><asp:Label id="Label2" runat="server" Text="订单日期" /></td><td><asp:TextBox id="dtDDRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label7" runat="server" Text="客户编号" /></td>
        <td><asp:TextBox id="sKHBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="lbtnKHBH" runat="server" Text="选择客户" CausesValidation="False" /></td>
        <td><asp:Label id="Label13" runat="server" Text="客户单号" /></td><td><asp:TextBox id="sKHDDBH" runat="server" /></td></tr>
    <tr><td><asp:Label id="LBLYWY" runat="server" Text="业务员" /></td><td><asp:DropDownList id="sYWYBH" runat="server" /></td>
        <td><asp:Label id="Label5" runat="server" Text="订单类别" /></td><td><asp:DropDownList id="sDDLB" runat="server">
          <asp:ListItem Value="" Text="请选择" />
          <asp:ListItem Value="正常订单" Text="正常订单" />
          <asp:ListItem Value="先行订单" Text="先行订单" />
        </asp:DropDownList></td></tr>
    <tr><td><asp:Label id="Label4" runat="server" Text="事业单位" /></td><td><asp:DropDownList id="nSYDW" runat="server" /></td>
        <td><asp:Label id="Label14" runat="server" Text="送货地址" /></td><td><asp:TextBox id="sSHDZ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label9" runat="server" Text="成品编号" /></td>
        <td><asp:TextBox id="sCPBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="lbtnCPBH" runat="server" Text="选择成品" CausesValidation="False" /></td>
        <td><asp:Label id="Label10" runat="server" Text="行号" /></td><td><asp:TextBox id="nDDHH" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label8" runat="server" Text="订购数量" /></td><td><asp:TextBox id="nDGSL" runat="server" /></td>
        <td><asp:Label id="Label6" runat="server" Text="送货地点" /></td><td><asp:DropDownList id="sSHDD" runat="server" AutoPostBack="True" /></td></tr>
    <tr><td><asp:Label id="Label3" runat="server" Text="单价" /></td>
        <td><asp:TextBox id="dlDGDJ" runat="server" /> <asp:LinkButton id="lbtnDGDJ" runat="server" Text="选择报价" CausesValidation="False" /></td>
        <td>交货日期</td><td><asp:TextBox id="dtJHRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label11" runat="server" Text="备注" /></td><td colspan="3"><asp:TextBox id="sDDBZ" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nXSDDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dlDDJE" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nBJDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nDDZT" runat="server" Text="0" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <uc1:CustomerArchiveControl id="UCacKHDA1" runat="server" Visible="False" />
  <uc1:UCteCPDA id="UCteCPDA1" runat="server" Visible="False" />
  <uc1:PartPickerControl id="UCsmCPBJ1" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="smXSDD" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
