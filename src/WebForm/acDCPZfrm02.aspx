<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.acDCPZfrm02" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="冲账凭证核准--列表" />
  <table>
    <tr>
      <td><asp:CheckBox id="ckb1" runat="server" Text="冲账凭证号" /></td><td><asp:TextBox id="txt1" runat="server" /></td>
      <td><asp:CheckBox id="ckb2" runat="server" Text="冲账日期" /></td><td><asp:TextBox id="txt2" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ckb4" runat="server" Text="客户编号" /></td><td><asp:TextBox id="txt4" runat="server" /></td>
      <td><asp:CheckBox id="ckb5" runat="server" Text="供应商编号" /></td><td><asp:TextBox id="txt5" runat="server" /></td>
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
      <asp:BoundColumn DataField="nDCPZID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sDCPZH" HeaderText="冲账凭证号" CommandName="Select" />
      <asp:BoundColumn DataField="dtDCRQ" HeaderText="冲账日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sSKDXBH" HeaderText="客户编号" />
      <asp:BoundColumn DataField="sSKDXMC" HeaderText="客户名称" />
      <asp:BoundColumn DataField="sFKDXBH" HeaderText="供应商编号" />
      <asp:BoundColumn DataField="sFKDXMC" HeaderText="供应商名称" />
      <asp:BoundColumn DataField="sDCBZ" HeaderText="冲账币别" />
      <asp:BoundColumn DataField="dlDCJE" HeaderText="冲账金额" />
      <asp:BoundColumn DataField="dlCYFJE" HeaderText="冲应付金额" />
      <asp:BoundColumn DataField="dlCYSJE" HeaderText="冲应收金额" />
      <asp:BoundColumn DataField="sSHRQ" HeaderText="核准日期" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnCheck" runat="server" Text="核准" />
  <asp:Button id="btnCancel" runat="server" Text="取消核准" />
  <asp:Label id="lblDetailCaption" runat="server" Text="冲账项目" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nDCPZMXID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sFPBH" HeaderText="应付发票号码" />
      <asp:BoundColumn DataField="sFKDXBH" HeaderText="供应商编号" />
      <asp:BoundColumn DataField="sFKDXMC" HeaderText="供应商名称" />
      <asp:BoundColumn DataField="dtYFRQ" HeaderText="应付日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sFKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="dlYFJE" HeaderText="应付金额" />
      <asp:BoundColumn DataField="dlDCJE" HeaderText="冲账金额" />
    </Columns>
  </asp:DataGrid>
  <asp:DataGrid id="Datagrid1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nDCPZMXID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="Checkbox1" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sFPBH" HeaderText="应收发票号码" />
      <asp:BoundColumn DataField="sSKDXBH" HeaderText="客户编号" />
      <asp:BoundColumn DataField="sSKDXMC" HeaderText="客户名称" />
      <asp:BoundColumn DataField="dtYSRQ" HeaderText="应收日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="dlYSJE" HeaderText="应收金额" />
      <asp:BoundColumn DataField="dlDCJE" HeaderText="冲账金额" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnQCYCXM" runat="server" Text="删除已冲帐项目" />
  <asp:Button id="Button1" runat="server" Text="Button1" Visible="False" />
  <asp:TextBox id="txtMasterCode" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
