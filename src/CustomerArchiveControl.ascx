<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.CustomerArchiveControl" %>
<asp:Panel id="Panel1" runat="server">
  <asp:Label id="Label1" runat="server" Text="客户编号" />
  <asp:TextBox id="CustomerCodeBox" runat="server" />
  <asp:Label id="Label2" runat="server" Text="客户简称" />
  <asp:TextBox id="CustomerShortNameBox" runat="server" />
  <asp:Button id="btnOK" runat="server" Text="查找" />
  <asp:Button id="btnClose" runat="server" Text="关闭" />
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sKHBH" HeaderText="客户编号" />
      <asp:ButtonColumn DataTextField="sKHJC" HeaderText="客户简称" CommandName="Select" />
      <asp:BoundColumn DataField="sKHMC" HeaderText="客户名称" />
      <asp:BoundColumn DataField="sKHLXR" HeaderText="联系人" />
      <asp:BoundColumn DataField="sKHLXDH" HeaderText="电话" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币种" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtResult" runat="server" Visible="False" Text="0" />
</asp:Panel>
