<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.InvoiceReceivableSelector" %>
<asp:Panel id="Panel1" runat="server">
  <table>
    <tr>
      <td><asp:Label id="Label2" runat="server" Text="发票编号" /></td><td><asp:TextBox id="InvoiceNoTextBox" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="客户编号" /></td><td><asp:TextBox id="CustomerCodeTextBox" runat="server" /></td>
      <td><asp:Label id="Label4" runat="server" Text="发票日期" /></td><td><asp:TextBox id="InvoiceDateTextBox" runat="server" /></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:CheckBox id="ckbSelectAll" runat="server" Text="全选" AutoPostBack="True" />
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sFPBH" HeaderText="发票编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
      <asp:BoundColumn DataField="dtFPRQ" HeaderText="发票日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sBZ" HeaderText="币种" />
      <asp:BoundColumn DataField="dlFPJE" HeaderText="发票金额" />
      <asp:TemplateColumn HeaderText="应收金额"><ItemTemplate><asp:TextBox id="txtYSJE" runat="server" Width="80" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sKHBH" HeaderText="客户编号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
    </Columns>
  </asp:DataGrid>
  备注 <asp:TextBox id="PaymentNoteTextBox" runat="server" />
  <asp:Button id="btnOK" runat="server" Text="确定" />
  <asp:Button id="btnClose" runat="server" Text="关闭" />
</asp:Panel>
