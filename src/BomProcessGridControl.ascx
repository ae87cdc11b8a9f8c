<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.BomProcessGridControl" %>
<asp:Panel id="Panel1" runat="server">
  <asp:Label id="label1" runat="server" Text="代用料 原料：" /><asp:Label id="lblYYLBH" runat="server" />
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sDYLBH" HeaderText="代用料编号" />
      <asp:ButtonColumn DataTextField="sYLJC" HeaderText="代用料简称" CommandName="Select" />
      <asp:BoundColumn DataField="sYLGG" HeaderText="规格" />
      <asp:BoundColumn DataField="dlDWYL" HeaderText="单位用量" />
      <asp:BoundColumn DataField="dlXQSL" HeaderText="需求数量" />
      <asp:BoundColumn DataField="dlZCKC" HeaderText="主仓库存" />
      <asp:BoundColumn DataField="dlBMKC" HeaderText="部门库存" />
      <asp:BoundColumn DataField="sDYBZ" HeaderText="说明" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnOK" runat="server" Text="刷新" /> <asp:Button id="btnClose" runat="server" Text="关闭" />
  <asp:TextBox id="txtGZDID" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtYYLBH" runat="server" Visible="False" />
  <asp:TextBox id="txtSCBM" runat="server" Visible="False" />
</asp:Panel>
