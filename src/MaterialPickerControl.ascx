<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.MaterialPickerControl" %>
<asp:Panel id="Panel1" runat="server">
  <asp:Label id="Label1" runat="server" Text="物料编号/简称" /> <asp:TextBox id="txtYLBH" runat="server" />
  <asp:Button id="btnOK" runat="server" Text="查询" /> <asp:Button id="btnClose" runat="server" Text="关闭" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sYLBH" HeaderText="物料编号" />
      <asp:ButtonColumn DataTextField="sYLJC" HeaderText="物料简称" CommandName="Select" />
      <asp:BoundColumn DataField="sYLMC" HeaderText="物料名称" />
      <asp:BoundColumn DataField="sYLGG" HeaderText="规格" />
      <asp:BoundColumn DataField="sYLLB" HeaderText="类别" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="库存单位" />
      <asp:BoundColumn DataField="sZZCS" HeaderText="制造厂商" />
      <asp:BoundColumn DataField="sWLYMC" HeaderText="物料源" />
      <asp:BoundColumn DataField="sSFHB" HeaderText="环保" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtResult" runat="server" Visible="False" Text="0" />
</asp:Panel>
