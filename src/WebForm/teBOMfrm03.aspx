<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.teBOMfrm03" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="BOM单核准" />
  <asp:RadioButtonList id="rblStatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow">
    <asp:ListItem Value="0" Text="未核准" Selected="True" />
    <asp:ListItem Value="1" Text="已核准" />
    <asp:ListItem Value="2" Text="全部" />
  </asp:RadioButtonList>
  <table>
    <tr>
      <td><asp:CheckBox id="ckb3" runat="server" Text="客户" /></td><td><asp:TextBox id="txt3" runat="server" /></td>
      <td><asp:CheckBox id="ckb4" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="txt4" runat="server" /></td>
      <td><asp:CheckBox id="ckbLJ" runat="server" Text="零件编号/简称" /></td><td><asp:TextBox id="txtLJ" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ckbSJRY" runat="server" Text="设计人员" /></td><td><asp:TextBox id="txtSJRY" runat="server" /></td>
      <td><asp:CheckBox id="ckbSJRQ" runat="server" Text="设计日期" /></td><td><asp:TextBox id="txtSJRQ" runat="server" /></td>
      <td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ckbSHRY" runat="server" Text="审核人员" /></td><td><asp:TextBox id="txtSHRY" runat="server" /></td>
      <td><asp:CheckBox id="ckbCheckDate" runat="server" Text="审核日期" /></td><td><asp:TextBox id="txtCheckDate" runat="server" /></td>
      <td colspan="2"></td>
    </tr>
  </table>
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nBOMZDID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sCPBH" HeaderText="成品编号" CommandName="Select" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sSJRY" HeaderText="设计人员" />
      <asp:BoundColumn DataField="dtSJRQ" HeaderText="设计日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sSHRY" HeaderText="审核人员" />
      <asp:BoundColumn DataField="sSHRQ" HeaderText="审核日期" />
      <asp:BoundColumn DataField="sBBH" HeaderText="版本号" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
      <asp:BoundColumn DataField="nBOMZT" HeaderText="状态码" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnCheck" runat="server" Text="核准" />
  <asp:Button id="btnCancel" runat="server" Text="取消核准" />
  <asp:Button id="btnViewFile" runat="server" Text="查看结构图" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nBOMLJID" HeaderText="编号" />
      <asp:BoundColumn DataField="sZJBH" HeaderText="零件编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="零件简称" />
      <asp:BoundColumn DataField="sYLMC" HeaderText="零件名称" />
      <asp:BoundColumn DataField="sYLGG" HeaderText="规格" />
      <asp:BoundColumn DataField="dlDWYH" HeaderText="单位用量" />
      <asp:BoundColumn DataField="nSHL" HeaderText="损耗率" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sGXMC" HeaderText="工序" />
      <asp:BoundColumn DataField="sYLSM" HeaderText="说明" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtMasterCode" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
