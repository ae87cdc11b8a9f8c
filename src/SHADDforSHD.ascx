<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.UCsmXSDDforprSHD" %>
<asp:Panel id="Panel1" runat="server">
  <table>
    <tr>
      <td><asp:Label id="Label6" runat="server" Text="送货单号" /></td>
      <td><asp:TextBox id="DeliveryNoTextBox" runat="server" /> <asp:Button id="btnNew" runat="server" Text="新单号" /></td>
      <td>送货日期</td><td><asp:TextBox id="txtSHRQ" runat="server" ReadOnly="True" /></td>
      <td><asp:Label id="Label7" runat="server" Text="运输方式" /></td><td><asp:TextBox id="txtYSFS" runat="server" ReadOnly="True" /></td>
    </tr>
    <tr>
      <td>送货地址</td><td colspan="5"><asp:TextBox id="DeliveryAddressTextBox" runat="server" TextMode="MultiLine" Rows="2" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label1" runat="server" Text="内部订单号" /></td><td><asp:TextBox id="OrderNoFilter" runat="server" /></td>
      <td><asp:Label id="Label4" runat="server" Text="客户编号" /></td><td><asp:TextBox id="CustomerCodeBox" runat="server" /></td>
      <td><asp:Label id="Label5" runat="server" Text="客户单号" /></td><td><asp:TextBox id="CustomerOrderNoFilter" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label2" runat="server" Text="订单日期从" /></td><td><asp:TextBox id="txtDateFM" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="到" /></td><td><asp:TextBox id="txtDateTO" runat="server" /></td>
      <td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:CheckBox id="ckbSelectAll" runat="server" Text="全选" AutoPostBack="True" />
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nXSDDID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="nDGSL" HeaderText="订购数量" />
      <asp:BoundColumn DataField="nYSHSL" HeaderText="已送数量" />
      <asp:TemplateColumn HeaderText="送货数量"><ItemTemplate><asp:TextBox id="txtQty" runat="server" Width="60" /></ItemTemplate></asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="单只重量"><ItemTemplate><asp:TextBox id="txtDXZL" runat="server" Width="50" Text="0" /></ItemTemplate></asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="箱数"><ItemTemplate><asp:TextBox id="txtBZXS" runat="server" Width="40" Text="1" /></ItemTemplate></asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="每箱净重"><ItemTemplate><asp:TextBox id="txtJZL" runat="server" Width="50" Text="0" /></ItemTemplate></asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="每箱毛重"><ItemTemplate><asp:TextBox id="txtZZL" runat="server" Width="50" Text="0" /></ItemTemplate></asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="箱型"><ItemTemplate><asp:TextBox id="txtXX" runat="server" Width="60" /></ItemTemplate></asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="箱号"><ItemTemplate><asp:TextBox id="txtXH" runat="server" Width="60" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sNBDDBH" HeaderText="内部订单号" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="nDDHH" HeaderText="行号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="dtJHRQ" HeaderText="交期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sCPDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnOK" runat="server" Text="确定" />
  <asp:Button id="btnClose" runat="server" Text="关闭" />
</asp:Panel>
