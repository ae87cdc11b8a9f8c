<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.prSCBZfrm02" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="生产包装查询" />
  <table>
    <tr>
      <td><asp:CheckBox id="CheckBox1" runat="server" Text="订单编号" /></td><td><asp:TextBox id="txtSOCode" runat="server" /></td>
      <td><asp:CheckBox id="CheckBox2" runat="server" Text="客户单号" /></td><td><asp:TextBox id="txtCustomerPO" runat="server" /></td>
      <td><asp:CheckBox id="Checkbox5" runat="server" Text="包装日期" /></td><td><asp:TextBox id="txtDate" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="CheckBox3" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="txtPartNo" runat="server" /></td>
      <td><asp:CheckBox id="CheckBox4" runat="server" Text="工作单号" /></td><td><asp:TextBox id="txtJobCode" runat="server" /></td>
      <td colspan="2"><asp:RadioButtonList id="rblStatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal">
        <asp:ListItem Value="0" Text="未完成" Selected="True" />
        <asp:ListItem Value="1" Text="已检验" />
        <asp:ListItem Value="2" Text="已完成" />
      </asp:RadioButtonList></td>
    </tr>
  </table>
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" /> <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
  <asp:Label id="lblDetailCaption" runat="server" Text="生产包装--明细" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sGZDH" HeaderText="工作单号" />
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
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblCount" runat="server" />
</form>
</body>
</html>
