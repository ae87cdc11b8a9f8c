<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.xJOReport" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="生产报表" />
  <table>
    <tr><td colspan="4"><asp:Label id="Label2" runat="server" Text="订单物料欠料表" /></td></tr>
    <tr><td><asp:Label id="Label20" runat="server" Text="客户编号" /></td><td><asp:TextBox id="txtCustomer" runat="server" /></td>
        <td><asp:Label id="Label21" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="txtProduct" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label22" runat="server" Text="原料编号/简称" /></td><td><asp:TextBox id="txtMaterial" runat="server" /></td>
        <td><asp:Label id="Label23" runat="server" Text="订单编号/客户单号" /></td><td><asp:TextBox id="txtSaleOrderCode" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label16" runat="server" Text="事业部" /></td><td><asp:DropDownList id="nSYDW" runat="server" /></td>
        <td colspan="2"><asp:Button id="Button2" runat="server" Text="订单欠料表" /> <asp:Button id="Button3" runat="server" Text="欠料汇总表" /></td></tr>
    <tr><td colspan="4"><asp:Label id="Label24" runat="server" Text="物料需求准备" /></td></tr>
    <tr><td><asp:Label id="Label4" runat="server" Text="原料编号" /></td><td><asp:TextBox id="txtYLBH" runat="server" /></td>
        <td><asp:Label id="Label7" runat="server" Text="原料简称" /></td><td><asp:TextBox id="txtYLJC" runat="server" /> <asp:Button id="Button4" runat="server" Text="物料需求" /></td></tr>
    <tr><td colspan="4"><asp:Label id="Label3" runat="server" Text="包装统计" /></td></tr>
    <tr><td><asp:Label id="Label11" runat="server" Text="包装日期从" /></td><td><asp:TextBox id="Textbox2" runat="server" /></td>
        <td><asp:Label id="Label12" runat="server" Text="到" /></td><td><asp:TextBox id="TextBox1" runat="server" /> <asp:Button id="Button5" runat="server" Text="包装统计" /></td></tr>
    <tr><td colspan="4"><asp:Label id="Label5" runat="server" Text="LOT确认票" /></td></tr>
    <tr><td><asp:Label id="Label6" runat="server" Text="工作单号从" /></td><td><asp:TextBox id="txtJobCodeFM" runat="server" /></td>
        <td><asp:Label id="Label9" runat="server" Text="到" /></td><td><asp:TextBox id="txtJobCodeTO" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label8" runat="server" Text="宽(mm)" /></td><td><asp:TextBox id="txtWidth" runat="server" Text="95" /></td>
        <td><asp:Label id="Label10" runat="server" Text="高(mm)" /></td><td><asp:TextBox id="txtHeight" runat="server" Text="140" /> <asp:Button id="Button6" runat="server" Text="打印LOT确认票" /></td></tr>
  </table>
  <asp:Label id="Label13" runat="server" /> <asp:Label id="Label14" runat="server" />
  <asp:TextBox id="txtPageNo" runat="server" Visible="False" Text="1" /> <asp:TextBox id="txtLines" runat="server" Visible="False" Text="12" />
  <asp:RadioButtonList id="rbList" runat="server" />
  <asp:Button id="Button1" runat="server" Text="关闭" Visible="False" />
</form>
</body>
</html>
