<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.UCacYSZK" %>
<asp:Panel id="Panel1" runat="server">
  <table>
    <tr>
      <td><asp:Label id="Label2" runat="server" Text="送货单号" /></td><td><asp:TextBox id="txtSHDBH" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="发票编号" /></td><td><asp:TextBox id="txtFPBH" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label4" runat="server" Text="应收日期" /></td><td><asp:TextBox id="txtYSRQ" runat="server" /></td>
      <td><asp:Label id="Label5" runat="server" Text="客户编号" /></td><td><asp:TextBox id="txtSKDXBH" runat="server" ReadOnly="True" /></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nYSZKID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sFPBH" HeaderText="发票编号" />
      <asp:BoundColumn DataField="sSHDBH" HeaderText="送货单号" />
      <asp:BoundColumn DataField="dtYSRQ" HeaderText="应收日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="dlYSJE" HeaderText="应收金额" />
      <asp:BoundColumn DataField="dlSKJE" HeaderText="已收金额" />
      <asp:BoundColumn DataField="dlYSJY" HeaderText="应收余额" />
      <asp:TemplateColumn HeaderText="本次冲帐"><ItemTemplate><asp:TextBox id="txtBCJE" runat="server" Width="80" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币种" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户单号" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtSKPZID" runat="server" Visible="False" Text="0" />
  <asp:Button id="btnOK" runat="server" Text="冲帐" />
  <asp:Button id="btnClose" runat="server" Text="关闭" />
</asp:Panel>
