<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.wFmGZDData" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblDetailCaption" runat="server" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="sGZDBH" HeaderText="工作单号" />
      <asp:BoundColumn DataField="sDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sKHDH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nSCSL" HeaderText="生产数量" />
      <asp:BoundColumn DataField="nWCSL" HeaderText="完成数量" />
      <asp:BoundColumn DataField="sCPDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dtSCRQ" HeaderText="生产日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sSCDWMC" HeaderText="生产部门" />
      <asp:BoundColumn DataField="sZDRY" HeaderText="制单人员" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtnID" runat="server" Visible="False" />
</form>
</body>
</html>
