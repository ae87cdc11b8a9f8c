<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.MaterialPurchasePicker" %>
<asp:Panel id="Panel1" runat="server">
  <asp:Label id="Label1" runat="server" Text="供应商编号" /> <asp:TextBox id="txtGYSBH" runat="server" />
  <asp:Label id="Label2" runat="server" Text="原料编号" /> <asp:TextBox id="txtYCLBH" runat="server" />
  <asp:Button id="btnOK" runat="server" Text="查找" /> <asp:Button id="btnClose" runat="server" Text="关闭" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nYLBJID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sBJDH" HeaderText="报价单号" CommandName="Select" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="dlBJDJ" HeaderText="单价" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="nZDCGL" HeaderText="最低采购量" />
      <asp:BoundColumn DataField="sCGDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dtBJRQ" HeaderText="报价日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="nJHQZQ" HeaderText="交货周期" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtResult" runat="server" Visible="False" Text="0" />
</asp:Panel>
