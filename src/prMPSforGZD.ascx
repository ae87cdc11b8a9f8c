<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.UCprMPSforGZD" %>
<asp:Panel id="Panel1" runat="server">
  <table>
    <tr>
      <td><asp:Label id="Label1" runat="server" Text="订单编号" /></td><td><asp:TextBox id="OrderNoFilterBox" runat="server" /></td>
      <td><asp:Label id="Label4" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="PartFilterBox" runat="server" /></td>
      <td><asp:Label id="Label5" runat="server" Text="客户单号" /></td><td><asp:TextBox id="CustomerOrderFilterBox" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label6" runat="server" Text="计划人员" /></td><td><asp:TextBox id="DispatcherBox" runat="server" /></td>
      <td><asp:Label id="Label2" runat="server" Text="计划出货日期从" /></td><td><asp:TextBox id="txtDateFM" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="至" /></td><td><asp:TextBox id="txtDateTO" runat="server" /></td>
    </tr>
  </table>
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:CheckBox id="ckbSelectAll" runat="server" Text="全选" AutoPostBack="True" />
  <asp:DataGrid id="MpsGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nMPSID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择">
        <ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:BoundColumn DataField="sNBDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nJHSYSL" HeaderText="计划数量" />
      <asp:BoundColumn DataField="dtJHCHRQ" HeaderText="计划出货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="nYKGDSL" HeaderText="已开工单" />
      <asp:TemplateColumn HeaderText="生产数量">
        <ItemTemplate><asp:TextBox id="txtQty" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="生产日期">
        <ItemTemplate><asp:TextBox id="txtSCRQ" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="生产部门">
        <ItemTemplate><asp:DropDownList id="ddlSCBM" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="备注">
        <ItemTemplate><asp:TextBox id="txtGZDBZ" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="dtJHSCRQ" HeaderText="计划生产日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sJHRY" HeaderText="计划人员" />
      <asp:BoundColumn DataField="dtJHRQ" HeaderText="交货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="CompanyName" HeaderText="事业部" />
      <asp:BoundColumn DataField="nSYDW" HeaderText="事业部编号" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnOK" runat="server" Text="生成工作单" /> <asp:Button id="btnClose" runat="server" Text="关闭" />
  <asp:Button id="Button1" runat="server" Visible="False" />
</asp:Panel>
