<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.rptVendor" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Panel id="Panel1" runat="server">
    <asp:Label id="Label1" runat="server" Text="供应商列表" />
  </asp:Panel>
  <asp:Panel id="Panel2" runat="server">
    供应商编号：<asp:Label id="lblVendorCode" runat="server" /> <asp:Label id="Label2" runat="server" />
    日期：<asp:Label id="lblDate" runat="server" />
  </asp:Panel>
  <asp:Panel id="Panel3" runat="server">
    <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False">
      <Columns>
        <asp:BoundColumn DataField="sGYSBH" HeaderText="供应商编号" />
        <asp:BoundColumn DataField="sGYSMC" HeaderText="供应商名称/地址" />
        <asp:BoundColumn DataField="sGYSLXR" HeaderText="联系人" />
        <asp:BoundColumn DataField="sGYSLXDH" HeaderText="电话" />
        <asp:BoundColumn DataField="sGYSCZ" HeaderText="传真" />
        <asp:BoundColumn DataField="sSKBZ" HeaderText="币别" />
        <asp:BoundColumn DataField="sJSFSMC" HeaderText="结算方式" />
      </Columns>
    </asp:DataGrid>
  </asp:Panel>
</form>
</body>
</html>
