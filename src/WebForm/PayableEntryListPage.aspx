<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.PayableEntryListPage" %>
<%@ Register TagPrefix="uc1" TagName="UCacYCLSLforYFZK" Src="~/UCacYCLSLforYFZK.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="应付账款申请--列表" />
  <table>
    <tr>
      <td><asp:Label id="Label2" runat="server" Text="收料单号" /></td><td><asp:TextBox id="txtSHDBH" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="供应商编号" /></td><td><asp:TextBox id="txtFKDXBH" runat="server" /></td>
      <td><asp:Label id="Label4" runat="server" Text="发票号码" /></td><td><asp:TextBox id="txtFPBH" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label5" runat="server" Text="应付日期" /></td><td><asp:TextBox id="txtYFRQ" runat="server" /></td>
      <td><asp:Label id="Label6" runat="server" Text="备注" /></td><td><asp:TextBox id="txtFKBZ" runat="server" AutoPostBack="True" /></td>
      <td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:Label id="lblDetailCaption" runat="server" Text="未审核的应付账款" />
  <asp:CheckBox id="ckbSelectAll" runat="server" Text="全选" AutoPostBack="True" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nYFZKID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sSHDBH" HeaderText="收料单号" />
      <asp:BoundColumn DataField="sFKDXBH" HeaderText="供应商编号" />
      <asp:BoundColumn DataField="sFKDXMC" HeaderText="供应商名称" />
      <asp:BoundColumn DataField="sFPBH" HeaderText="发票号码" />
      <asp:BoundColumn DataField="dtYFRQ" HeaderText="应付日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sFKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="dlYFJE" HeaderText="应付金额" />
      <asp:BoundColumn DataField="sYFZKBZ" HeaderText="备注" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnSL" runat="server" Text="申请" />
  <asp:Button id="btnDelete" runat="server" Text="删除" />
  <uc1:UCacYCLSLforYFZK id="UCacYCLSLforYFZK1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
