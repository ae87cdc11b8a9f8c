<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.DeliveryNoteWriteOffPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="核销发票状态" />
  <table>
    <tr>
      <td><asp:CheckBox id="ckb1" runat="server" Text="内部订单号" /></td><td><asp:TextBox id="txt1" runat="server" /></td>
      <td><asp:CheckBox id="ckb2" runat="server" Text="送货日期" /></td><td><asp:TextBox id="txt2" runat="server" /></td>
      <td><asp:CheckBox id="ckb3" runat="server" Text="客户编号" /></td><td><asp:TextBox id="txt3" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ckb4" runat="server" Text="送货单号" /></td><td><asp:TextBox id="txt4" runat="server" /></td>
      <td><asp:CheckBox id="ckb5" runat="server" Text="客户单号" /></td><td><asp:TextBox id="txt5" runat="server" /></td>
      <td><asp:CheckBox id="ckb6" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="txt6" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ckb7" runat="server" Text="运输方式" /></td>
      <td><asp:DropDownList id="sYSFS" runat="server">
        <asp:ListItem Value="海运" Text="海运" />
        <asp:ListItem Value="空运" Text="空运" />
        <asp:ListItem Value="陆运" Text="陆运" />
        <asp:ListItem Value="快递" Text="快递" />
      </asp:DropDownList></td>
    </tr>
  </table>
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:Button id="Button1" runat="server" Text="Button1" Visible="False" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sSHDBH" HeaderText="送货单号" />
      <asp:ButtonColumn Text="选择" HeaderText="" CommandName="Select" />
      <asp:BoundColumn DataField="dtSHRQ" HeaderText="送货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sKHBH" HeaderText="客户编号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sYSFS" HeaderText="运输方式" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtMasterCode" runat="server" Visible="False" Text="无" />
  <asp:Label id="lblDetailCaption" runat="server" Text="送货单明细" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nSHDID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sNBDDBH" HeaderText="内部订单号" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="nSHSL" HeaderText="送货数量" />
      <asp:BoundColumn DataField="sCPDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dlBZDXZL" HeaderText="单只重量" />
      <asp:BoundColumn DataField="nBZXS" HeaderText="箱数" />
      <asp:BoundColumn DataField="dlBZJZ" HeaderText="净重" />
      <asp:BoundColumn DataField="dlBZZL" HeaderText="毛重" />
      <asp:BoundColumn DataField="sBZXX" HeaderText="箱型" />
      <asp:BoundColumn DataField="sBZXH" HeaderText="箱号" />
      <asp:BoundColumn DataField="FPZWSM" HeaderText="开票状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnMXHX" runat="server" Text="核销发票状态" />
</form>
</body>
</html>
