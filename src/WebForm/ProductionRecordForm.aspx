<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.ProductionRecordForm" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="OrderPickerControl" Src="~/OrderPickerControl.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="生产日报--列表" />
  <table>
    <tr>
      <td><asp:Label id="Label3" runat="server" Text="工作单号" /></td><td><asp:TextBox id="txtMadeOrder" runat="server" /></td>
      <td><asp:Label id="Label18" runat="server" Text="生产日期" /></td>
      <td><asp:Label id="Label15" runat="server" Text="从" /> <asp:TextBox id="txtFM" runat="server" />
        <asp:Label id="Label16" runat="server" Text="到" /> <asp:TextBox id="txtTO" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ckbDeptName" runat="server" Text="生产部门" /></td><td><asp:DropDownList id="ddlDeptName" runat="server" /></td>
      <td><asp:CheckBox id="ckbWC" runat="server" Text="工作中心" /></td><td><asp:DropDownList id="ddlWCSelect" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label13" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="txtPartNO" runat="server" /></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /></td><td><asp:Label id="lblCount" runat="server" /></td>
    </tr>
  </table>
  <asp:DataGrid id="RecordGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nSCRBID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sGZDH" HeaderText="工作单号" CommandName="Select" />
      <asp:BoundColumn DataField="dtSCRQ" HeaderText="生产日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sSCBM" HeaderText="生产部门" />
      <asp:BoundColumn DataField="sSCXZ" HeaderText="工作中心" />
      <asp:BoundColumn DataField="sSCBB" HeaderText="班别" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nGZDSL" HeaderText="工单数量" />
      <asp:BoundColumn DataField="nSCSL" HeaderText="生产数量" />
      <asp:BoundColumn DataField="nFPSL" HeaderText="废品数量" />
      <asp:BoundColumn DataField="sYHID" HeaderText="录入人" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="Label2" runat="server" Text="生产日报--明细" />
  <table>
    <tr><td><asp:Label id="Label5" runat="server" Text="生产日期" /></td><td><asp:TextBox id="PRODUCEDDATE" runat="server" /></td>
        <td><asp:Label id="Label7" runat="server" Text="班别" /></td><td><asp:DropDownList id="ddlType" runat="server">
          <asp:ListItem Value="白班" Text="白班" />
          <asp:ListItem Value="夜班" Text="夜班" />
        </asp:DropDownList></td></tr>
    <tr><td><asp:Label id="Label4" runat="server" Text="生产部门" /></td><td><asp:DropDownList id="DEPTNAME" runat="server" AutoPostBack="True" /></td>
        <td><asp:Label id="Label6" runat="server" Text="工作中心" /></td><td><asp:DropDownList id="ddlWC" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label8" runat="server" Text="工作单号" /></td>
        <td><asp:TextBox id="JOCODE" runat="server" AutoPostBack="True" /> <asp:LinkButton id="lbtnGZDBH" runat="server" Text="选择工作单" CausesValidation="False" /></td>
        <td><asp:Label id="Label17" runat="server" Text="成品" /></td><td><asp:TextBox id="PARTNO" runat="server" /> <asp:TextBox id="txtPartName" runat="server" ReadOnly="True" /></td></tr>
    <tr><td><asp:Label id="Label11" runat="server" Text="生产数量" /></td><td><asp:TextBox id="PRODUCEDQTY" runat="server" Text="0" /></td>
        <td><asp:Label id="Label14" runat="server" Text="废品数量" /></td><td><asp:TextBox id="WASTEQTY" runat="server" Text="0" /></td></tr>
    <tr><td><asp:Label id="Label12" runat="server" Text="工单数量" /></td><td><asp:TextBox id="txtJobQty" runat="server" ReadOnly="True" /></td>
        <td><asp:Label id="Label9" runat="server" Text="备注" /></td><td><asp:TextBox id="txtRemark" runat="server" /></td></tr>
  </table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <uc1:OrderPickerControl id="WorkOrderPicker" runat="server" Visible="False" />
  <asp:TextBox id="txtInputID" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtSql" runat="server" Visible="False" />
  <asp:TextBox id="txtID" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtGZDID" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
