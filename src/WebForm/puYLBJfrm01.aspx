<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.puYLBJfrm01" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SupplierArchiveControl" Src="~/SupplierArchiveControl.ascx" %>
<%@ Register TagPrefix="uc1" TagName="MaterialPickerControl" Src="~/MaterialPickerControl.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" />
  <asp:Table id="tbSearch" runat="server" /> <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:Button id="btnDC" runat="server" Text="导出" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nYLBJID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sBJDH" HeaderText="报价单号" CommandName="Select" />
      <asp:BoundColumn DataField="sGYSBH" HeaderText="供应商编号" />
      <asp:BoundColumn DataField="sGYSJC" HeaderText="供应商简称" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="dlBJDJ" HeaderText="单价" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="nZDCGL" HeaderText="最低采购量" />
      <asp:BoundColumn DataField="sCGDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sCGY" HeaderText="采购员" />
      <asp:BoundColumn DataField="dtBJRQ" HeaderText="报价日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sCGDD" HeaderText="采购地点" />
      <asp:BoundColumn DataField="nJHQZQ" HeaderText="交货周期" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetailCaption" runat="server" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:Label id="lblDetail" runat="server" />
  <asp:CheckBox id="ckbDetailFlag" runat="server" Text="同一报价单增加原料" />
  <table>
    <tr><td><asp:Label id="Label1" runat="server" Text="报价单号" /></td><td><asp:TextBox id="sBJDH" runat="server" /></td>
        <td><asp:Label id="Label7" runat="server" Text="报价日期" /></td><td><asp:TextBox id="dtBJRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label2" runat="server" Text="供应商编号" /></td>
        <td><asp:TextBox id="sGYSBH" runat="server" /> <asp:LinkButton id="lbtnGYSBH" runat="server" Text="选择供应商" CausesValidation="False" /></td>
        <td><asp:Label id="Label3" runat="server" Text="原料编号" /></td>
        <td><asp:TextBox id="sYCLBH" runat="server" /> <asp:LinkButton id="lbtnYCLBH" runat="server" Text="选择原料" CausesValidation="False" /></td></tr>
    <tr><td><asp:Label id="Label4" runat="server" Text="单价" /></td><td><asp:TextBox id="dlBJDJ" runat="server" /></td>
        <td><asp:Label id="Label5" runat="server" Text="最低采购量" /></td><td><asp:TextBox id="nZDCGL" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label6" runat="server" Text="采购员" /></td><td><asp:TextBox id="sCGY" runat="server" /></td>
        <td><asp:Label id="Label8" runat="server" Text="采购地点" /></td><td><asp:DropDownList id="sCGDD" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label11" runat="server" Text="交货周期(天)" /></td><td><asp:TextBox id="nJHQZQ" runat="server" /></td>
        <td><asp:Label id="Label12" runat="server" Text="备注" /></td><td><asp:TextBox id="sBJBZ" runat="server" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nYLBJID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <uc1:SupplierArchiveControl id="UCacGYSDA1" runat="server" Visible="False" />
  <uc1:MaterialPickerControl id="UCteYCLDA1" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="puYLBJ" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
