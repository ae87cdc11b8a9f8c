<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.smXSDDfrm08" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="销售订单核消" />
  <table>
    <tr>
      <td><asp:CheckBox id="ckb1" runat="server" Text="订单编号" /></td><td><asp:TextBox id="txt1" runat="server" /></td>
      <td><asp:CheckBox id="ckb2" runat="server" Text="订单日期" /></td><td><asp:TextBox id="txt2" runat="server" /></td>
      <td><asp:CheckBox id="ckb3" runat="server" Text="客户编号" /></td><td><asp:TextBox id="txt3" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ckb4" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="txt4" runat="server" /></td>
      <td><asp:CheckBox id="ckb5" runat="server" Text="客户单号" /></td><td><asp:TextBox id="txt5" runat="server" /></td>
      <td><asp:CheckBox id="Checkbox1" runat="server" Text="状态" /></td><td><asp:DropDownList id="ddlStatus" runat="server">
        <asp:ListItem Value="1" Text="未核消" />
        <asp:ListItem Value="23" Text="已核消" />
      </asp:DropDownList></td>
    </tr>
  </table>
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sNBDDBH" HeaderText="订单编号" />
      <asp:ButtonColumn DataTextField="sKHDDBH" HeaderText="客户单号" CommandName="Select" />
      <asp:BoundColumn DataField="dtDDRQ" HeaderText="订单日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sDDLB" HeaderText="订单类别" />
      <asp:BoundColumn DataField="sYWYBH" HeaderText="业务员" />
      <asp:BoundColumn DataField="sKHBH" HeaderText="客户编号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="dlDDJE" HeaderText="订单金额" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnZDHX" runat="server" Text="整单核消" />
  <asp:Button id="btnMXHX" runat="server" Text="明细核消" />
  <asp:Label id="lblDetailCaption" runat="server" Text="订单明细" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nXSDDID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择">
        <ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:BoundColumn DataField="nDDHH" HeaderText="行号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nDGSL" HeaderText="订购数量" />
      <asp:BoundColumn DataField="nSHSL" HeaderText="已送货" />
      <asp:BoundColumn DataField="dlDGDJ" HeaderText="单价" />
      <asp:BoundColumn DataField="dtJHRQ" HeaderText="交货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtMasterCode" runat="server" Visible="False" Text="无" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
  <asp:Button id="Button1" runat="server" Visible="False" />
</form>
</body>
</html>
