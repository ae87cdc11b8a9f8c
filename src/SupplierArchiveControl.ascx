<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.SupplierArchiveControl" %>
<asp:Panel id="Panel1" runat="server">
  <asp:Label id="Label1" runat="server" Text="供应商编号" /> <asp:TextBox id="SupplierCodeBox" runat="server" />
  <asp:Label id="Label2" runat="server" Text="供应商简称" /> <asp:TextBox id="SupplierShortNameBox" runat="server" />
  <asp:Button id="btnOK" runat="server" Text="查找" /> <asp:Button id="btnClose" runat="server" Text="关闭" />
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sGYSBH" HeaderText="供应商编号" />
      <asp:ButtonColumn DataTextField="sGYSJC" HeaderText="供应商简称" CommandName="Select" />
      <asp:BoundColumn DataField="sGYSMC" HeaderText="供应商名称" />
      <asp:BoundColumn DataField="sGYSLXR" HeaderText="联系人" />
      <asp:BoundColumn DataField="sGYSLXDH" HeaderText="电话" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币别" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtResult" runat="server" Visible="False" Text="0" />
</asp:Panel>
