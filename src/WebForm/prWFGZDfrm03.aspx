<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.prWFGZDfrm03" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="外发工作单核准" />
  <table>
    <tr><td><asp:CheckBox id="ckb5" runat="server" Text="外发工作单号" /></td><td><asp:TextBox id="txt5" runat="server" /></td>
        <td><asp:CheckBox id="ckb6" runat="server" Text="工作单号" /></td><td><asp:TextBox id="txt6" runat="server" /></td>
        <td><asp:CheckBox id="ckb1" runat="server" Text="订单编号" /></td><td><asp:TextBox id="txt1" runat="server" /></td></tr>
    <tr><td><asp:CheckBox id="ckb2" runat="server" Text="外发日期" /></td><td><asp:TextBox id="txt2" runat="server" /></td>
        <td><asp:CheckBox id="ckb4" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="txt4" runat="server" /></td>
        <td><asp:RadioButtonList id="rblStatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal">
          <asp:ListItem Value="0" Text="未审核" Selected="True" />
          <asp:ListItem Value="1" Text="已审核" />
        </asp:RadioButtonList></td>
        <td><asp:Button id="btnSearch" runat="server" Text="查找" /> <asp:Button id="Button1" runat="server" Text="导出" /></td></tr>
  </table>
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nWFGZDID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sWFGZDBH" HeaderText="外发工作单号" CommandName="Select" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nWFSCSL" HeaderText="外发数量" />
      <asp:BoundColumn DataField="nWCSL" HeaderText="已收数量" />
      <asp:BoundColumn DataField="dtWFSCRQ" HeaderText="外发日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sWFSCDWMC" HeaderText="外发加工厂" />
      <asp:BoundColumn DataField="sDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sGZDH" HeaderText="工作单号" />
      <asp:BoundColumn DataField="dlHJJE" HeaderText="合计金额" />
      <asp:BoundColumn DataField="sJSBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnCheck" runat="server" Text="核准" /> <asp:Button id="btnCancel" runat="server" Text="取消核准" />
  <asp:Button id="btnYLXX" runat="server" Text="物料状况" />
  <br /><asp:Label id="lblDetailCaption" runat="server" Text="外发投料单" />
  <asp:CheckBox id="ckbGC" runat="server" Text="工程" /> <asp:DropDownList id="ddlGC" runat="server" AutoPostBack="True" />
  <asp:DataGrid id="dgdTLD" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sYLBH" HeaderText="物料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="物料简称" />
      <asp:BoundColumn DataField="dlBZYL" HeaderText="标准用量" />
      <asp:BoundColumn DataField="dlYLSL" HeaderText="用料数量" />
      <asp:BoundColumn DataField="dlBLSL" HeaderText="备料数量" />
      <asp:BoundColumn DataField="sDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sGCMC" HeaderText="工程" />
      <asp:BoundColumn DataField="sYLSM" HeaderText="说明" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="Label22" runat="server" Text="页码" /> <asp:TextBox id="txtPageNo" runat="server" Text="1" Width="40" />
  <asp:Label id="Label1" runat="server" Text="每页行数" /> <asp:TextBox id="txtLines" runat="server" Text="12" Width="40" />
  <asp:Button id="btnPrintTLD" runat="server" Text="打印投料单" />
  <asp:TextBox id="txtMasterCode" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
