<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.PaymentVoucherPage2" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="付款凭证核准--列表" />
  <table>
    <tr>
      <td><asp:CheckBox id="chkVoucherCode" runat="server" Text="付款凭证号" /></td><td><asp:TextBox id="txtVoucherCode" runat="server" /></td>
      <td><asp:CheckBox id="chkDate" runat="server" Text="付款日期" /></td><td><asp:TextBox id="txtDate" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="chkCheckNo" runat="server" Text="支票号码" /></td><td><asp:TextBox id="txtCheckNo" runat="server" /></td>
      <td><asp:CheckBox id="chkSupplierCode" runat="server" Text="供应商编号" /></td><td><asp:TextBox id="txtSupplierCode" runat="server" /></td>
    </tr>
    <tr>
      <td colspan="3"><asp:RadioButtonList id="rblStatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal">
        <asp:ListItem Value="0" Text="未核准" Selected="True" />
        <asp:ListItem Value="1" Text="已核准" />
      </asp:RadioButtonList></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nFKPZID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sFKPZH" HeaderText="付款凭证号" CommandName="Select" />
      <asp:BoundColumn DataField="dtFKRQ" HeaderText="付款日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sFKDXBH" HeaderText="供应商编号" />
      <asp:BoundColumn DataField="sFKDXMC" HeaderText="供应商名称" />
      <asp:BoundColumn DataField="dlFKJE" HeaderText="付款金额" />
      <asp:BoundColumn DataField="dlCZJE" HeaderText="冲帐金额" />
      <asp:BoundColumn DataField="sFKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="sZPHM" HeaderText="支票号码" />
      <asp:BoundColumn DataField="sJSR" HeaderText="经手人" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnCheck" runat="server" Text="核准" />
  <asp:Button id="btnCancel" runat="server" Text="取消核准" />
  <asp:Label id="lblDetailCaption" runat="server" Text="冲帐项目" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nFKPZMXID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sFPBH" HeaderText="发票号码" />
      <asp:BoundColumn DataField="sFKDXBH" HeaderText="供应商编号" />
      <asp:BoundColumn DataField="sFKDXMC" HeaderText="供应商名称" />
      <asp:BoundColumn DataField="dtYFRQ" HeaderText="应付日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sFKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="dlYFJE" HeaderText="应付金额" />
      <asp:BoundColumn DataField="dlFKJE" HeaderText="冲帐金额" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnQCYCXM" runat="server" Text="清除已冲帐项目" />
  <asp:Button id="Button1" runat="server" Text="Button1" Visible="False" />
  <asp:TextBox id="txtMasterCode" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
