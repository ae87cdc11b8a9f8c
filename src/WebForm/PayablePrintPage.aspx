<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.PayablePrintPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="应付账款查询--列表" />
  <table>
    <tr>
      <td><asp:Label id="Label2" runat="server" Text="收料单号" /></td><td><asp:TextBox id="txtSHDBH" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="供应商编号" /></td><td><asp:TextBox id="txtFKDXBH" runat="server" /></td>
      <td><asp:Label id="Label4" runat="server" Text="发票号码" /></td><td><asp:TextBox id="txtFPBH" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label5" runat="server" Text="应付日期" /></td><td><asp:TextBox id="txtYFRQ" runat="server" /></td>
      <td><asp:Label id="Label6" runat="server" Text="状态" /></td>
      <td colspan="2"><asp:RadioButtonList id="rblStatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal">
        <asp:ListItem Value="0" Text="未审核" Selected="True" />
        <asp:ListItem Value="1" Text="已审核" />
        <asp:ListItem Value="2" Text="已付款" />
        <asp:ListItem Value="3" Text="已结案" />
      </asp:RadioButtonList></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label1" runat="server" Text="收料截止日期" /></td><td><asp:TextBox id="txtSLJZRQ" runat="server" /></td>
      <td><asp:Label id="Label14" runat="server" Text="页码" /></td><td><asp:TextBox id="txtPageNo" runat="server" Text="1" /></td>
      <td><asp:Label id="Label13" runat="server" Text="每页行数" /></td><td><asp:TextBox id="txtLines" runat="server" Text="20" /></td>
      <td><asp:Button id="btnPrint" runat="server" Text="打印对账单" /></td>
    </tr>
  </table>
  <asp:Label id="lblDetailCaption" runat="server" Text="应付账款" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nYFZKID" HeaderText="编号" />
      <asp:BoundColumn DataField="sSHDBH" HeaderText="收料单号" />
      <asp:BoundColumn DataField="sFKDXBH" HeaderText="供应商编号" />
      <asp:BoundColumn DataField="sFKDXMC" HeaderText="供应商名称" />
      <asp:BoundColumn DataField="sFPBH" HeaderText="发票号码" />
      <asp:BoundColumn DataField="dtYFRQ" HeaderText="应付日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sFKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="dlYFJE" HeaderText="应付金额" />
      <asp:BoundColumn DataField="dlFKJE" HeaderText="已付金额" />
      <asp:BoundColumn DataField="dlYFJY" HeaderText="应付余额" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
