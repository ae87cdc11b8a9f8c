<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.PrepaymentLedgerControl" %>
<asp:Panel id="Panel1" runat="server">
  <table>
    <tr>
      <td><asp:Label id="Label2" runat="server" Text="收料单号" /></td><td><asp:TextBox id="txtSHDBH" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="发票号码" /></td><td><asp:TextBox id="txtFPBH" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label4" runat="server" Text="应付日期" /></td><td><asp:TextBox id="txtYFRQ" runat="server" /></td>
      <td><asp:Label id="Label5" runat="server" Text="供应商编号" /></td><td><asp:TextBox id="txtFKDXBH" runat="server" /></td>
    </tr>
  </table>
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nYFZKID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sSHDBH" HeaderText="收料单号" />
      <asp:BoundColumn DataField="sFKDXMC" HeaderText="供应商名称" />
      <asp:BoundColumn DataField="sFPBH" HeaderText="发票号码" />
      <asp:BoundColumn DataField="dtYFRQ" HeaderText="应付日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="dlYFJE" HeaderText="应付金额" />
      <asp:BoundColumn DataField="dlYFJY" HeaderText="应付余额" />
      <asp:TemplateColumn HeaderText="本次冲帐"><ItemTemplate><asp:TextBox id="txtBCJE" runat="server" Width="70" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sFKBZ" HeaderText="币别" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnOK" runat="server" Text="确定" />
  <asp:Button id="btnClose" runat="server" Text="关闭" />
  <asp:TextBox id="txtFKPZID" runat="server" Visible="False" Text="0" />
</asp:Panel>
