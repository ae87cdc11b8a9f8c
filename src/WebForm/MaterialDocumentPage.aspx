<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.MaterialDocumentPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="回收查询" />
  <asp:RadioButtonList id="rblStatus" runat="server" RepeatDirection="Horizontal" AutoPostBack="True">
    <asp:ListItem Value="0" Text="未过帐" Selected="True" />
    <asp:ListItem Value="1" Text="本月已过帐" />
    <asp:ListItem Value="2" Text="以前已过帐" />
  </asp:RadioButtonList>
  <table>
    <tr>
      <td><asp:Label id="Label3" runat="server" Text="回收日期" /></td><td><asp:TextBox id="txtCCRQ" runat="server" /></td>
      <td><asp:Label id="Label4" runat="server" Text="回收单号" /></td><td><asp:TextBox id="txtLLDBH" runat="server" /></td>
      <td><asp:Label id="Label5" runat="server" Text="原料编号/简称" /></td><td><asp:TextBox id="txtYLBH" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ckbSCBM" runat="server" Text="退料部门" /></td><td><asp:DropDownList id="ddlSCBM" runat="server" /></td>
      <td><asp:CheckBox id="ckbWLY" runat="server" Text="物料员" /></td><td><asp:DropDownList id="ddlWLY" runat="server" /></td>
      <td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:Label id="lblDetailCaption" runat="server" Text="回收单" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
    <Columns>
      <asp:BoundColumn DataField="nYCLHSID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sYCLHSDH" HeaderText="回收单号" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="dlHSSL" HeaderText="回收数量" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sHCBH" HeaderText="仓库" />
      <asp:BoundColumn DataField="sTLBM" HeaderText="退料部门" />
      <asp:BoundColumn DataField="sSCTLDH" HeaderText="工作单号" />
      <asp:BoundColumn DataField="dtYCLHSRQ" HeaderText="回收日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sYCLHSRY" HeaderText="回收人员" />
      <asp:BoundColumn DataField="sHSBZ" HeaderText="备注" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:CheckBox id="ckbSelectAll" runat="server" Text="全选" AutoPostBack="True" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
