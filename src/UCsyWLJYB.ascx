<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.WlJybPickerControl" %>
<asp:Panel id="Panel1" runat="server">
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nWLJYBID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sWLJYM" HeaderText="交易码" CommandName="Select" />
      <asp:BoundColumn DataField="sWLJYSM" HeaderText="说明" />
      <asp:BoundColumn DataField="sLYHCBH" HeaderText="来源仓" />
      <asp:BoundColumn DataField="sMDHCBH" HeaderText="目的仓" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtResult" runat="server" Visible="False" />
  <asp:Button id="btnOK" runat="server" Text="刷新" /> <asp:Button id="btnClose" runat="server" Text="关闭" />
</asp:Panel>
