<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.MpsConfirmPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="MPS核消" />
  <table>
    <tr>
      <td><asp:CheckBox id="NbOrderFilterCheck" runat="server" Text="订单编号" /></td><td><asp:TextBox id="NbOrderFilterText" runat="server" /></td>
      <td><asp:CheckBox id="DateFilterCheck" runat="server" Text="排单日期" /></td><td><asp:TextBox id="DateFilterText" runat="server" /></td>
      <td><asp:CheckBox id="CustomerCodeCheck" runat="server" Text="客户编号" /></td><td><asp:TextBox id="CustomerCodeText" runat="server" /></td>
      <td><asp:CheckBox id="CustomerOrderCheck" runat="server" Text="客户单号" /></td><td><asp:TextBox id="CustomerOrderText" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="OperatorCheck" runat="server" Text="计划人员" /></td><td><asp:TextBox id="OperatorText" runat="server" /></td>
      <td><asp:CheckBox id="ProductFilterCheck" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="ProductFilterText" runat="server" /></td>
      <td><asp:CheckBox id="HandoverDateCheck" runat="server" Text="核准日期" /></td><td><asp:TextBox id="HandoverDateText" runat="server" /></td>
      <td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查找" /> <asp:Button id="btnDC" runat="server" Text="导出" /></td>
    </tr>
  </table>
  <asp:CheckBox id="ckbSelectAll" runat="server" Text="全选" AutoPostBack="True" />
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nMPSID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择">
        <ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:ButtonColumn DataTextField="sNBDDBH" HeaderText="订单编号" CommandName="Select" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nDGSL" HeaderText="订购数量" />
      <asp:BoundColumn DataField="nJHSYSL" HeaderText="计划数量" />
      <asp:BoundColumn DataField="dtPDRQ" HeaderText="排单日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="dtJHSCRQ" HeaderText="计划生产日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="dtJHCHRQ" HeaderText="计划出货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sJHRY" HeaderText="计划人员" />
      <asp:BoundColumn DataField="sHZRY" HeaderText="核准人员" />
      <asp:BoundColumn DataField="sHZRQ" HeaderText="核准日期" />
      <asp:BoundColumn DataField="CompanyName" HeaderText="事业部" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetailCaption" runat="server" />
  <asp:Button id="ConfirmButton" runat="server" Text="核消" />
  <asp:TextBox id="txtMasterCode" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
