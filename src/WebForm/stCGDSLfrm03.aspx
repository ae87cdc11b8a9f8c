<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.stCGDSLfrm03" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="收料查询" />
  <asp:RadioButtonList id="rblStatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow">
    <asp:ListItem Value="0" Text="处理中" Selected="True" />
    <asp:ListItem Value="1" Text="已过账" />
    <asp:ListItem Value="2" Text="已核消采购单" />
  </asp:RadioButtonList>
  <table>
    <tr>
      <td><asp:Label id="Label1" runat="server" Text="采购单号" /></td><td><asp:TextBox id="txtCGDH" runat="server" /></td>
      <td><asp:Label id="Label2" runat="server" Text="原料编号/简称" /></td><td><asp:TextBox id="txtYLBH" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="送货单号" /></td><td><asp:TextBox id="txtGYSSHDH" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label4" runat="server" Text="收料单号" /></td><td><asp:TextBox id="txtSLDH" runat="server" /></td>
      <td><asp:Label id="Label6" runat="server" Text="收料日期" /></td><td><asp:TextBox id="txtSLRQ" runat="server" /></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:Label id="lblDetailCaption" runat="server" Text="收料明细" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nYCLSLID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sSLDH" HeaderText="收料单号" />
      <asp:BoundColumn DataField="dtSLRQ" HeaderText="收料日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sGYSSHDH" HeaderText="送货单号" />
      <asp:BoundColumn DataField="sCGDH" HeaderText="采购单号" />
      <asp:BoundColumn DataField="sGYSJC" HeaderText="供应商" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="nSLSL" HeaderText="收料数量" />
      <asp:BoundColumn DataField="sSLDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sHCBH" HeaderText="仓库" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
      <asp:BoundColumn DataField="dtIQC" HeaderText="过账日期" DataFormatString="{0:d}" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnDelete" runat="server" Text="删除" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
