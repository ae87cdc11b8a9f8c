<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.MpsQueryPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="MPS查询" />
  <table>
    <tr>
      <td><asp:CheckBox id="NbDdbhCheck" runat="server" Text="订单编号" /></td><td><asp:TextBox id="NbDdbhFilter" runat="server" /></td>
      <td><asp:CheckBox id="PlanDateCheck" runat="server" Text="排单日期" /></td><td><asp:TextBox id="PlanDateFilter" runat="server" /></td>
      <td><asp:CheckBox id="CustomerCodeCheck" runat="server" Text="客户编号" /></td><td><asp:TextBox id="CustomerCodeFilter" runat="server" /></td>
      <td><asp:CheckBox id="CustomerOrderCheck" runat="server" Text="客户单号" /></td><td><asp:TextBox id="CustomerOrderFilter" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="PlannerCheck" runat="server" Text="计划人员" /></td><td><asp:TextBox id="PlannerFilter" runat="server" /></td>
      <td><asp:CheckBox id="ProductCheck" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="ProductFilter" runat="server" /></td>
      <td><asp:CheckBox id="HandoverDateCheck" runat="server" Text="核准日期" /></td><td><asp:TextBox id="HandoverDateFilter" runat="server" /></td>
      <td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
    <tr>
      <td colspan="8"><asp:RadioButtonList id="rblStatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal">
        <asp:ListItem Value="0" Text="未核准" Selected="True" />
        <asp:ListItem Value="1" Text="已核准" />
        <asp:ListItem Value="2" Text="已核消" />
      </asp:RadioButtonList></td>
    </tr>
  </table>
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nMPSID" HeaderText="编号" />
      <asp:BoundColumn DataField="sNBDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nDGSL" HeaderText="订购数量" />
      <asp:BoundColumn DataField="nJHSYSL" HeaderText="计划数量" />
      <asp:BoundColumn DataField="sCPDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dtPDRQ" HeaderText="排单日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="dtJHSCRQ" HeaderText="计划生产日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="dtJHCHRQ" HeaderText="计划出货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="dtJHRQ" HeaderText="交货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sJHRY" HeaderText="计划人员" />
      <asp:BoundColumn DataField="sHZRY" HeaderText="核准人员" />
      <asp:BoundColumn DataField="sHZRQ" HeaderText="核准日期" />
      <asp:BoundColumn DataField="CompanyName" HeaderText="事业部" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetailCaption" runat="server" />
  <asp:Button id="Button1" runat="server" Visible="False" />
  <asp:TextBox id="txtMasterCode" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
