<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.UCsmXSDDforprMPS" %>
<asp:Panel id="Panel1" runat="server">
  <table>
    <tr>
      <td><asp:Label id="Label1" runat="server" Text="订单编号" /></td><td><asp:TextBox id="OrderNoFilterBox" runat="server" /></td>
      <td><asp:Label id="Label4" runat="server" Text="客户编号" /></td><td><asp:TextBox id="CustomerCodeBox" runat="server" /></td>
      <td><asp:Label id="Label6" runat="server" Text="客户单号" /></td><td><asp:TextBox id="CustomerOrderFilterBox" runat="server" /></td>
      <td><asp:Label id="Label5" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="ProductFilterBox" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label2" runat="server" Text="订单日期从" /></td><td><asp:TextBox id="txtDateFM" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="至" /></td><td><asp:TextBox id="txtDateTO" runat="server" /></td>
      <td><asp:Label id="Label7" runat="server" Text="交货日期从" /></td><td><asp:TextBox id="DeliveryDateFromBox" runat="server" /></td>
      <td><asp:Label id="Label8" runat="server" Text="至" /></td><td><asp:TextBox id="DeliveryDateToBox" runat="server" /></td>
    </tr>
  </table>
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:CheckBox id="ckbSelectAll" runat="server" Text="全选" AutoPostBack="True" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nXSDDID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择">
        <ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:BoundColumn DataField="sNBDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="nDGSL" HeaderText="订购数量" />
      <asp:BoundColumn DataField="nYJHSL" HeaderText="已计划" />
      <asp:TemplateColumn HeaderText="计划数量">
        <ItemTemplate><asp:TextBox id="txtQty" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="计划生产日期">
        <ItemTemplate><asp:TextBox id="txtJHSCRQ" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="计划出货日期">
        <ItemTemplate><asp:TextBox id="txtJHCHRQ" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nSHSL" HeaderText="已送货" />
      <asp:BoundColumn DataField="nKCSL" HeaderText="库存" />
      <asp:BoundColumn DataField="dtJHRQ" HeaderText="交货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnOK" runat="server" Text="确定" /> <asp:Button id="btnClose" runat="server" Text="关闭" />
</asp:Panel>
