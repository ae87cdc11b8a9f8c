<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptCustomer" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>客户资料列表</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Panel id="Panel1" runat="server">
    <asp:Label id="Label1" runat="server" Text="客户资料列表" />
  </asp:Panel>
  <asp:Panel id="Panel2" runat="server">
    客户编号：<asp:Label id="lblCustomerCode" runat="server" /> <asp:Label id="Label2" runat="server" />
    打印日期：<asp:Label id="lblDate" runat="server" />
  </asp:Panel>
  <asp:Panel id="Panel3" runat="server">
    <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False">
      <Columns>
        <asp:BoundColumn DataField="sKHBH" HeaderText="客户编号" />
        <asp:BoundColumn DataField="sKHMC" HeaderText="客户名称/地址" />
        <asp:BoundColumn DataField="sKHLXR" HeaderText="联系人" />
        <asp:BoundColumn DataField="sKHLXDH" HeaderText="电话" />
        <asp:BoundColumn DataField="sKHCZ" HeaderText="传真" />
        <asp:BoundColumn DataField="sSKBZ" HeaderText="币别" />
        <asp:BoundColumn DataField="sJSFSMC" HeaderText="结算方式" />
      </Columns>
    </asp:DataGrid>
  </asp:Panel>
</form>
</body>
</html>
