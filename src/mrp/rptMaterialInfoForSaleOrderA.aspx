<%@ Page Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.rptMaterialInfoForSaleOrderA" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="订单物料欠料表" Font-Size="16pt" />
  <asp:Label id="lblPrintDate" runat="server" />
  <asp:Label id="Label4" runat="server" Text="红色：欠料" ForeColor="Red" />
  <asp:Label id="Label5" runat="server" Text="需求量：订单注残数未领的用量" />
  <asp:Label id="Label7" runat="server" Text="有效在途：订单纳期前到货的采购" />
  <asp:Label id="Label9" runat="server" Text="已预约：纳期在前的订单所需" />
  <asp:Label id="Label10" runat="server" Text="欠数量：现存量+IQC库存+有效在途-已预约-需求量" />
  <asp:Label id="Label11" runat="server" />
  <asp:Label id="Label13" runat="server" />
  <asp:Label id="lblBody" runat="server" />
</form>
</body>
</html>
