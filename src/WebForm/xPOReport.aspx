<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.xPOReport" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="采购报表" />
  <table>
    <tr>
      <td><asp:CheckBox id="ckbVendorCode" runat="server" Text="供应商编号" /></td><td><asp:TextBox id="txtVendorCode" runat="server" /></td>
      <td><asp:CheckBox id="ckbBuyer" runat="server" Text="采购员" /></td><td><asp:DropDownList id="ddlBuyerCode" runat="server" /></td>
      <td><asp:CheckBox id="ckbMaterialCode" runat="server" Text="原料编号/简称" /></td><td><asp:TextBox id="txtMaterialCode" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="chkPoNO" runat="server" Text="采购单号" /></td><td><asp:TextBox id="txtPoNO" runat="server" /></td>
      <td><asp:CheckBox id="ckbFGS" runat="server" Text="事业部" /></td><td><asp:DropDownList id="nFGSID" runat="server" /></td>
      <td><asp:Label id="Label12" runat="server" Text="页号" /> <asp:TextBox id="txtPageNo" runat="server" Text="1" Width="40" /></td>
      <td><asp:Label id="Label13" runat="server" Text="每页行数" /> <asp:TextBox id="txtLines" runat="server" Text="20" Width="40" /></td>
    </tr>
  </table>
  <table>
    <tr>
      <td><asp:Label id="Label2" runat="server" Text="供应商交货超期统计表" /></td>
      <td><asp:Label id="Label3" runat="server" Text="交货日期" /> <asp:TextBox id="TextBox1" runat="server" /> 至 <asp:TextBox id="TextBox2" runat="server" /></td>
      <td><asp:ImageButton id="ImageButton1" runat="server" AlternateText="报表" /> <asp:ImageButton id="ImageButton9" runat="server" AlternateText="导出" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label4" runat="server" Text="采购未交明细表" /></td>
      <td><asp:Label id="Label5" runat="server" Text="交货日期" /> <asp:TextBox id="TextBox4" runat="server" /> 至 <asp:TextBox id="TextBox3" runat="server" /></td>
      <td><asp:ImageButton id="ImageButton2" runat="server" AlternateText="报表" /> <asp:ImageButton id="ImageButton8" runat="server" AlternateText="导出" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label6" runat="server" Text="入库金额表 / 收料明细" /></td>
      <td><asp:Label id="Label14" runat="server" Text="收料日期" /> <asp:TextBox id="TextBox11" runat="server" /> 至 <asp:TextBox id="TextBox9" runat="server" /></td>
      <td><asp:ImageButton id="ImageButton6" runat="server" AlternateText="入库金额表" /> <asp:ImageButton id="ImageButton7" runat="server" AlternateText="导出收料明细" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label15" runat="server" Text="月入库金额" /></td>
      <td><asp:Label id="Label16" runat="server" Text="年" /> <asp:TextBox id="TextBox10" runat="server" Width="60" />
        <asp:Label id="Label17" runat="server" Text="月" /> <asp:TextBox id="TextBox12" runat="server" Width="40" /></td>
      <td><asp:ImageButton id="ImageButton12" runat="server" AlternateText="导出" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label18" runat="server" Text="原料最新报价" /></td>
      <td><asp:Label id="Label8" runat="server" Text="供应商" /> <asp:TextBox id="TextBox6" runat="server" />
        <asp:Label id="Label7" runat="server" Text="原料" /> <asp:TextBox id="TextBox5" runat="server" /></td>
      <td><asp:ImageButton id="ImageButton10" runat="server" AlternateText="导出" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label19" runat="server" Text="采购变更单" /></td>
      <td><asp:Label id="Label29" runat="server" Text="确认号" /> <asp:TextBox id="TextBox15" runat="server" AutoPostBack="True" />
        <asp:Label id="Label25" runat="server" Text="日期" /> <asp:TextBox id="TextBox14" runat="server" /> 至 <asp:TextBox id="TextBox13" runat="server" />
        <asp:RadioButtonList id="RadioButtonList1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
          <asp:ListItem Value="0" Text="变更日期" Selected="True" />
          <asp:ListItem Value="1" Text="采购日期" />
          <asp:ListItem Value="2" Text="交货日期" />
        </asp:RadioButtonList></td>
      <td><asp:ImageButton id="ImageButton13" runat="server" AlternateText="打印" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label20" runat="server" Text="产品原料信息" /></td>
      <td><asp:Label id="Label10" runat="server" Text="成品编号" /> <asp:TextBox id="txtCPBH" runat="server" />
        <asp:Label id="Label11" runat="server" Text="生产数量" /> <asp:TextBox id="txtSCSL" runat="server" /></td>
      <td><asp:Button id="btnCX" runat="server" Text="查询" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label21" runat="server" Text="物料需求准备" /></td>
      <td><asp:Label id="Label22" runat="server" Text="原料编号" /> <asp:TextBox id="TextBox8" runat="server" />
        <asp:Label id="Label23" runat="server" Text="原料简称" /> <asp:TextBox id="TextBox7" runat="server" /></td>
      <td><asp:Button id="Button1" runat="server" Text="查询" /></td>
    </tr>
  </table>
  <asp:Label id="Label24" runat="server" Visible="False" />
  <asp:Label id="Label26" runat="server" Visible="False" />
  <asp:Label id="Label27" runat="server" Visible="False" />
  <asp:Label id="Label28" runat="server" Visible="False" />
</form>
</body>
</html>
