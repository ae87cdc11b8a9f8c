<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.ProductSearchControl" %>
<asp:Panel id="Panel1" runat="server">
  <asp:Label id="Label1" runat="server" Text="成品编号/简称" />
  <asp:TextBox id="txtCPBH" runat="server" />
  <asp:Button id="btnOK" runat="server" Text="查找" />
  <asp:Button id="btnClose" runat="server" Text="关闭" />
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:ButtonColumn DataTextField="sCPJC" HeaderText="成品简称" CommandName="Select" />
      <asp:BoundColumn DataField="sCPMC" HeaderText="成品名称" />
      <asp:BoundColumn DataField="sCPGG" HeaderText="规格" />
      <asp:BoundColumn DataField="sCPLB" HeaderText="类别" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="库存单位" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtResult" runat="server" Visible="False" Text="0" />
</asp:Panel>
