<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.WorkOrderPicker" %>
<asp:Panel id="Panel1" runat="server">
  <asp:Label id="Label1" runat="server" Text="外发工作单号" /> <asp:TextBox id="txtGZDH" runat="server" />
  <asp:Label id="Label2" runat="server" Text="成品编号" /> <asp:TextBox id="txtCPBH" runat="server" />
  <asp:Button id="btnOK" runat="server" Text="查找" /> <asp:Button id="btnClose" runat="server" Text="关闭" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sWFGZDBH" HeaderText="外发工作单号" />
      <asp:ButtonColumn DataTextField="sCPBH" HeaderText="成品编号" CommandName="Select" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nWFSCSL" HeaderText="外发数量" />
      <asp:BoundColumn DataField="nWCSL" HeaderText="已收数量" />
      <asp:BoundColumn DataField="sCPDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sWFSCDW" HeaderText="加工厂" />
      <asp:BoundColumn DataField="sDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sGZDH" HeaderText="工作单号" />
      <asp:BoundColumn DataField="dtWFSCRQ" HeaderText="外发日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtResult" runat="server" Visible="False" Text="0" />
</asp:Panel>
