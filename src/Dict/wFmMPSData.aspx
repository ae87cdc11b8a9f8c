<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.wFmMPSData" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblDetailCaption" runat="server" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="sNBDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nDGSL" HeaderText="订购数量" />
      <asp:BoundColumn DataField="nJHSYSL" HeaderText="计划数量" />
      <asp:BoundColumn DataField="dtPDRQ" HeaderText="排单日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="dtJHSCRQ" HeaderText="计划生产日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="dtJHCHRQ" HeaderText="计划出货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sJHRY" HeaderText="计划人员" />
      <asp:BoundColumn DataField="sHZRY" HeaderText="核准人员" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtnID" runat="server" Visible="False" />
</form>
</body>
</html>
