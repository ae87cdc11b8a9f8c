<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.CpjcBatchSelectControl" %>
<asp:Panel id="Panel1" runat="server">
  <table>
    <tr>
      <td><asp:CheckBox id="CheckBox1" runat="server" Text="订单编号" /></td><td><asp:TextBox id="txtSOCode" runat="server" /></td>
      <td><asp:CheckBox id="CheckBox2" runat="server" Text="客户单号" /></td><td><asp:TextBox id="txtCustomerPO" runat="server" /></td>
      <td><asp:CheckBox id="CheckBox3" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="txtPartNo" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="CheckBox4" runat="server" Text="工作单号" /></td><td><asp:TextBox id="txtJobCode" runat="server" /></td>
      <td><asp:CheckBox id="Checkbox5" runat="server" Text="包装日期" /></td><td><asp:TextBox id="txtDate" runat="server" /></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
    <tr>
      <td>进仓日期</td><td><asp:TextBox id="InspectionDateBox" runat="server" ReadOnly="True" /></td>
      <td>进仓人员</td><td><asp:TextBox id="txtJCRY" runat="server" ReadOnly="True" /></td>
      <td>备注</td><td><asp:TextBox id="InspectionRemarkBox" runat="server" ReadOnly="True" /></td>
    </tr>
  </table>
  <asp:CheckBox id="ckbSelectAll" runat="server" Text="全选" AutoPostBack="True" />
  <asp:DataGrid id="BatchItemGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nSCBZID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="dtBZRQ" HeaderText="包装日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sGZDH" HeaderText="工作单号" />
      <asp:BoundColumn DataField="sDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nBZSL" HeaderText="包装数量" />
      <asp:BoundColumn DataField="sCPDW" HeaderText="单位" />
      <asp:BoundColumn DataField="nBZXS" HeaderText="箱数" />
      <asp:BoundColumn DataField="sBZRY" HeaderText="包装人员" />
      <asp:BoundColumn DataField="sQARY" HeaderText="品检人员" />
      <asp:BoundColumn DataField="nGZDID" HeaderText="工作单" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnOK" runat="server" Text="确定" /> <asp:Button id="btnClose" runat="server" Text="关闭" />
  <asp:Button id="Button1" runat="server" Visible="False" />
  <asp:TextBox id="CheckDateBox" runat="server" Visible="False" />
  <asp:TextBox id="txtCCRY" runat="server" Visible="False" />
</asp:Panel>
