<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.PackingAuditPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="包装QA审核--列表" />
  <table>
    <tr>
      <td><asp:CheckBox id="CheckBox1" runat="server" Text="订单号" /></td><td><asp:TextBox id="txtSOCode" runat="server" /></td>
      <td><asp:CheckBox id="CheckBox2" runat="server" Text="客户单号" /></td><td><asp:TextBox id="txtCustomerPO" runat="server" /></td>
      <td><asp:CheckBox id="CheckBox3" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="txtPartNo" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="CheckBox4" runat="server" Text="工作单号" /></td><td><asp:TextBox id="txtJobCode" runat="server" /></td>
      <td><asp:CheckBox id="Checkbox5" runat="server" Text="包装日期" /></td><td><asp:TextBox id="txtDate" runat="server" /></td>
      <td><asp:RadioButtonList id="rblStatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal">
        <asp:ListItem Value="0" Text="未结案" Selected="True" />
        <asp:ListItem Value="1" Text="已审核" />
        <asp:ListItem Value="2" Text="已结案" />
      </asp:RadioButtonList></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:Label id="lblDetailCaption" runat="server" Text="生产包装" />
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nSCBZID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sGZDH" HeaderText="工作单号" />
      <asp:BoundColumn DataField="sDDBH" HeaderText="订单号" />
      <asp:BoundColumn DataField="sKHDH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="dtBZRQ" HeaderText="包装日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="nBZSL" HeaderText="包装数量" />
      <asp:BoundColumn DataField="nBZXS" HeaderText="箱数" />
      <asp:BoundColumn DataField="sBZRY" HeaderText="包装人员" />
      <asp:BoundColumn DataField="sQARY" HeaderText="QA人员" />
      <asp:BoundColumn DataField="sQARQ" HeaderText="QA日期" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnAudit" runat="server" Text="审核" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
