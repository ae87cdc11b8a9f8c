<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.stCPCCfrm02" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="成品出仓过账" />
  <asp:RadioButtonList id="rblStatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow">
    <asp:ListItem Value="0" Text="未过账" Selected="True" />
    <asp:ListItem Value="1" Text="已过账" />
    <asp:ListItem Value="2" Text="已结案" />
  </asp:RadioButtonList>
  <table>
    <tr>
      <td><asp:Label id="Label2" runat="server" Text="订单编号" /></td><td><asp:TextBox id="txtDDBH" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="送货单号" /></td><td><asp:TextBox id="txtSHDBH" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label4" runat="server" Text="出仓日期" /></td><td><asp:TextBox id="txtCCRQ" runat="server" /></td>
      <td><asp:Label id="Label5" runat="server" Text="出仓人员" /></td><td><asp:TextBox id="txtCCRY" runat="server" /></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:Label id="lblDetailCaption" runat="server" Text="出仓单" />
  <asp:CheckBox id="ckbSelectAll" runat="server" Text="全选" AutoPostBack="True" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="5">
    <Columns>
      <asp:BoundColumn DataField="nSHDCCID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="dtCCRQ" HeaderText="出仓日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sSHDBH" HeaderText="送货单号" />
      <asp:BoundColumn DataField="sDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nCCSL" HeaderText="出仓数量" />
      <asp:BoundColumn DataField="sCPDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sHCBH" HeaderText="仓库" />
      <asp:BoundColumn DataField="sYHID" HeaderText="出仓人员" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnCCGZ" runat="server" Text="过账" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
