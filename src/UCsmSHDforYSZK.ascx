<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.UCsmSHDforYSZK" %>
<asp:Panel id="Panel1" runat="server">
  <table>
    <tr>
      <td><asp:Label id="Label1" runat="server" Text="送货单号" /></td><td><asp:TextBox id="DeliveryNoBox" runat="server" /></td>
      <td><asp:Label id="Label4" runat="server" Text="内部订单号" /></td><td><asp:TextBox id="OrderNoFilterBox" runat="server" /></td>
      <td><asp:Label id="Label5" runat="server" Text="客户编号" /></td><td><asp:TextBox id="CustomerCodeBox" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label6" runat="server" Text="客户单号" /></td><td><asp:TextBox id="CustomerOrderFilterBox" runat="server" /></td>
      <td><asp:Label id="Label7" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="ProductCodeBox" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label2" runat="server" Text="送货日期从" /></td><td><asp:TextBox id="txtDateFM" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="到" /></td><td><asp:TextBox id="txtDateTO" runat="server" /></td>
      <td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:CheckBox id="ckbSelectAll" runat="server" Text="全选" AutoPostBack="True" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nSHDID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sSHDBH" HeaderText="送货单号" />
      <asp:BoundColumn DataField="dtSHRQ" HeaderText="送货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="dlSHDJE" HeaderText="送货金额" />
      <asp:BoundColumn DataField="sNBDDBH" HeaderText="内部订单号" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPMC" HeaderText="成品名称" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nSHSL" HeaderText="送货数量" />
      <asp:BoundColumn DataField="sCPDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dlDGDJ" HeaderText="订单单价" />
      <asp:BoundColumn DataField="nYSZKSL" HeaderText="已应收数量" />
      <asp:TemplateColumn HeaderText="应收数量"><ItemTemplate><asp:TextBox id="txtYSZKSL" runat="server" Width="60" /></ItemTemplate></asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="应收单价"><ItemTemplate><asp:TextBox id="txtDJ" runat="server" Width="60" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sKHBH" HeaderText="客户编号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币种" />
      <asp:TemplateColumn HeaderText="应收日期"><ItemTemplate><asp:TextBox id="txtSHRQ" runat="server" Width="80" Text='<%# DataBinder.Eval(Container.DataItem, "dtSHRQ", "{0:d}") %>' /></ItemTemplate></asp:TemplateColumn>
    </Columns>
  </asp:DataGrid>
  备注 <asp:TextBox id="txtSKBZ" runat="server" />
  <asp:Button id="btnOK" runat="server" Text="确定" />
  <asp:Button id="btnClose" runat="server" Text="关闭" />
</asp:Panel>
