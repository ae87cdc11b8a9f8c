<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.SalesOrderSelector" %>
<asp:Panel id="Panel1" runat="server">
  <asp:Label id="Label1" runat="server" Text="订单编号" /> <asp:TextBox id="WorkOrderNoBox" runat="server" />
  <asp:Label id="Label2" runat="server" Text="客户单号" /> <asp:TextBox id="ProductCodeBox" runat="server" />
  <asp:Button id="btnOK" runat="server" Text="查找" /> <asp:Button id="btnClose" runat="server" Text="关闭" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nXSDDID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sNBDDBH" HeaderText="订单编号" CommandName="Select" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="dtDDRQ" HeaderText="订单日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sDDLB" HeaderText="订单类别" />
      <asp:BoundColumn DataField="nDDHH" HeaderText="行号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nDGSL" HeaderText="订购数量" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="nSHSL" HeaderText="已送货" />
      <asp:BoundColumn DataField="dtJHRQ" HeaderText="交货日期" DataFormatString="{0:d}" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtResult" runat="server" Visible="False" Text="0" />
</asp:Panel>
