<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.PartPickerControl" %>
<asp:Panel id="Panel1" runat="server">
  <asp:Label id="Label1" runat="server" Text="客户编号" /> <asp:TextBox id="txtKHBH" runat="server" />
  <asp:Label id="Label2" runat="server" Text="成品编号" /> <asp:TextBox id="txtCPBH" runat="server" />
  <asp:Button id="btnOK" runat="server" Text="查询" /> <asp:Button id="btnClose" runat="server" Text="关闭" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="dlBJDJ" HeaderText="报价单价" />
      <asp:ButtonColumn DataTextField="sBJDH" HeaderText="报价单号" CommandName="Select" />
      <asp:BoundColumn DataField="dtBJRQ" HeaderText="报价日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sKHBH" HeaderText="客户编号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="sCPDW" HeaderText="单位" />
      <asp:BoundColumn DataField="nZDDGL" HeaderText="最低订购量" />
      <asp:BoundColumn DataField="sJHQZQ" HeaderText="交货期" />
      <asp:BoundColumn DataField="sSHDD" HeaderText="送货地点" />
      <asp:BoundColumn DataField="nCPBJID" HeaderText="编号" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtResult" runat="server" Visible="False" Text="0" />
</asp:Panel>
