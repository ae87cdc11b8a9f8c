<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.MaterialIssueHostForm" %>
<%@ Register TagPrefix="uc1" TagName="UCprTLDforLY" Src="~/UCprTLDforLY.ascx" %>
<%@ Register TagPrefix="uc1" TagName="UCprBLDforLY" Src="~/UCprBLDforLY.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="领料" />
  <table>
    <tr>
      <td><asp:Label id="Label1" runat="server" Text="工作单号" /></td><td><asp:TextBox id="txtGZDH" runat="server" /></td>
      <td><asp:Label id="Label2" runat="server" Text="出仓日期" /></td><td><asp:TextBox id="txtCCRQ" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="出仓批号" /></td><td><asp:TextBox id="txtCCPH" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label4" runat="server" Text="领料人员" /></td><td><asp:TextBox id="txtLYRY" runat="server" /></td>
      <td><asp:Label id="Label5" runat="server" Text="领料单号" /></td><td><asp:TextBox id="txtLLDBH" runat="server" /></td>
      <td><asp:Label id="Label6" runat="server" Text="原料编号/简称" /></td><td><asp:TextBox id="txtYLBH" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ckbSCBM" runat="server" Text="生产部门" /></td><td><asp:DropDownList id="ddlSCBM" runat="server" /></td>
      <td><asp:CheckBox id="ckbWLY" runat="server" Text="物料员" /></td><td><asp:DropDownList id="ddlWLY" runat="server" /></td>
      <td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:Button id="btnLY" runat="server" Text="按工作单领料" /> <asp:Button id="btnBTDLY" runat="server" Text="按备料单领料" />
  <asp:Button id="btnDelete" runat="server" Text="删除" /> <asp:Button id="btnDC" runat="server" Text="导出" />
  <asp:Label id="Label22" runat="server" Text="页码" /><asp:TextBox id="txtPageNo" runat="server" Text="1" Width="40" />
  <asp:Label id="Label7" runat="server" Text="每页行数" /><asp:TextBox id="txtLines" runat="server" Text="32" Width="40" />
  <asp:Button id="btnPrintLYB" runat="server" Text="打印领料汇总表" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
    <Columns>
      <asp:BoundColumn DataField="nYCLLYID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sLLDBH" HeaderText="领料单号" />
      <asp:BoundColumn DataField="sGZDBH" HeaderText="工作单号" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="dlYLSL" HeaderText="领用数量" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sHCBH" HeaderText="仓库" />
      <asp:BoundColumn DataField="sLYBM" HeaderText="领用部门" />
      <asp:BoundColumn DataField="sCCPH" HeaderText="出仓批号" />
      <asp:BoundColumn DataField="dtCCRQ" HeaderText="出仓日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sLYRY" HeaderText="领料人员" />
      <asp:BoundColumn DataField="sWLYMC" HeaderText="物料员" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <uc1:UCprTLDforLY id="UCprTLDforLY1" runat="server" Visible="False" />
  <uc1:UCprBLDforLY id="UCprBLDforLY1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
