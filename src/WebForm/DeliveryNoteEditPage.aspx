<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.DeliveryNoteEditPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="送货单修改--列表" />
  <asp:Label id="Label14" runat="server" Text="送货单号" /> <asp:TextBox id="txtSHDH" runat="server" />
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nSHDID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sSHDBH" HeaderText="送货单号" CommandName="Select" />
      <asp:BoundColumn DataField="dtSHRQ" HeaderText="送货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sNBDDBH" HeaderText="内部订单号" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nSHSL" HeaderText="送货数量" />
      <asp:BoundColumn DataField="sCPDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dlDGDJ" HeaderText="单价" />
      <asp:BoundColumn DataField="dlSHDJE" HeaderText="金额" />
      <asp:BoundColumn DataField="sYSFS" HeaderText="运输方式" />
      <asp:BoundColumn DataField="FPZWSM" HeaderText="开票状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetail" runat="server" Text="送货单修改--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <table>
    <tr><td><asp:Label id="Label1" runat="server" Text="送货单号" /></td>
        <td><asp:TextBox id="sSHDBH" runat="server" /></td>
        <td><asp:Label id="Label2" runat="server" Text="送货日期" /></td><td><asp:TextBox id="dtSHRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label7" runat="server" Text="客户编号" /></td>
        <td><asp:TextBox id="sKHBH" runat="server" AutoPostBack="True" /></td>
        <td><asp:Label id="Label11" runat="server" Text="运输方式" /></td>
        <td><asp:DropDownList id="sYSFS" runat="server">
          <asp:ListItem Value="海运" Text="海运" />
          <asp:ListItem Value="空运" Text="空运" />
          <asp:ListItem Value="陆运" Text="陆运" />
          <asp:ListItem Value="快递" Text="快递" />
        </asp:DropDownList></td></tr>
    <tr><td><asp:Label id="采购员" runat="server" Text="送货地址" /></td>
        <td colspan="3"><asp:TextBox id="sSHDZ" runat="server" TextMode="MultiLine" Rows="2" /></td></tr>
    <tr><td><asp:Label id="Label9" runat="server" Text="成品编号" /></td><td><asp:TextBox id="sCPBH" runat="server" /></td>
        <td><asp:Label id="Label10" runat="server" Text="送货数量" /></td><td><asp:TextBox id="nSHSL" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label8" runat="server" Text="单只重量" /></td><td><asp:TextBox id="dlBZDXZL" runat="server" /></td>
        <td><asp:Label id="Label3" runat="server" Text="箱数" /></td><td><asp:TextBox id="nBZXS" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label4" runat="server" Text="净重" /></td><td><asp:TextBox id="dlBZJZ" runat="server" /></td>
        <td><asp:Label id="Label6" runat="server" Text="毛重" /></td><td><asp:TextBox id="dlBZZL" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label13" runat="server" Text="箱型" /></td><td><asp:TextBox id="sBZXX" runat="server" /></td>
        <td><asp:Label id="Label5" runat="server" Text="箱号" /></td><td><asp:TextBox id="sBZXH" runat="server" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nSHDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:Label id="Label12" runat="server" Text="订单编号" /><asp:TextBox id="nXSDDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nSHDZT" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nSFYKFP" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <asp:Button id="btnUpdate" runat="server" Text="修改" />
  <asp:Button id="btnSave" runat="server" Text="保存" Enabled="False" />
  <asp:Button id="btnCancel" runat="server" Text="取消" />
  <asp:Button id="btnDelete" runat="server" Text="删除" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="smSHD01" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
