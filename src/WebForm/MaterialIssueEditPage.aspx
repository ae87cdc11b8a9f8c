<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.MaterialIssueEditPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="领料过帐" />
  <table>
    <tr>
      <td><asp:Label id="Label1" runat="server" Text="工作单号" /></td><td><asp:TextBox id="WorkOrderNoBox" runat="server" /></td>
      <td><asp:Label id="Label2" runat="server" Text="出仓日期" /></td><td><asp:TextBox id="OutDateBox" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="出仓批号" /></td><td><asp:TextBox id="BatchNoBox" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label4" runat="server" Text="领料人员" /></td><td><asp:TextBox id="txtLYRY" runat="server" /></td>
      <td><asp:Label id="Label6" runat="server" Text="领料单号" /></td><td><asp:TextBox id="txtLLDBH" runat="server" /></td>
      <td><asp:Label id="Label5" runat="server" Text="原料编号/简称" /></td><td><asp:TextBox id="MaterialCodeBox" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ProductionDeptCheck" runat="server" Text="生产部门" /></td><td><asp:DropDownList id="ProductionDeptList" runat="server" /></td>
      <td><asp:CheckBox id="SourceCheck" runat="server" Text="物料员" /></td><td><asp:DropDownList id="SourceList" runat="server" /></td>
      <td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:Label id="lblDetailCaption" runat="server" Text="未过帐领料" />
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
    <Columns>
      <asp:BoundColumn DataField="nYCLLYID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sLLDBH" HeaderText="领料单号" />
      <asp:BoundColumn DataField="sGZDBH" HeaderText="工作单号" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:ButtonColumn DataTextField="sYLJC" HeaderText="原料简称" CommandName="Select" />
      <asp:BoundColumn DataField="dlKCSL" HeaderText="库存" />
      <asp:BoundColumn DataField="dlYLSL" HeaderText="领用数量" />
      <asp:TemplateColumn HeaderText="本次过帐"><ItemTemplate><asp:TextBox id="txtBCGZ" runat="server" Width="70" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="dlIQCKC" HeaderText="IQC库存" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sLYBM" HeaderText="领用部门" />
      <asp:BoundColumn DataField="sCCPH" HeaderText="出仓批号" />
      <asp:BoundColumn DataField="dtCCRQ" HeaderText="出仓日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sWLYMC" HeaderText="物料员" />
      <asp:BoundColumn DataField="sHCBH" HeaderText="出仓编号" />
    </Columns>
  </asp:DataGrid>
  <asp:CheckBox id="ckbSelectAll" runat="server" Text="全选" AutoPostBack="True" />
  <asp:Button id="btnDelete" runat="server" Text="过帐" />
  <asp:Label id="Label7" runat="server" Text="出仓编号" /><asp:DropDownList id="WarehouseList" runat="server" />
  <asp:Button id="UpdateWarehouseButton" runat="server" Text="更改出仓编号" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
