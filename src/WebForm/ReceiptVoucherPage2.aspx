<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.ReceiptVoucherPage2" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="收款凭证核准" />
  <table>
    <tr>
      <td><asp:CheckBox id="VoucherNoCheck" runat="server" Text="凭证号" /></td><td><asp:TextBox id="VoucherNoText" runat="server" /></td>
      <td><asp:CheckBox id="DateCheck" runat="server" Text="收款日期" /></td><td><asp:TextBox id="DateText" runat="server" /></td>
      <td><asp:CheckBox id="CheckNoCheck" runat="server" Text="支票号码" /></td><td><asp:TextBox id="CheckNoText" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="PayerCodeCheck" runat="server" Text="客户编号" /></td><td><asp:TextBox id="PayerCodeText" runat="server" /></td>
      <td><asp:CheckBox id="Checkbox1" runat="server" Text="发票编号" /></td><td><asp:TextBox id="Textbox4" runat="server" /></td>
      <td colspan="2"><asp:RadioButtonList id="rblStatus" runat="server" RepeatDirection="Horizontal" AutoPostBack="True">
        <asp:ListItem Value="0" Text="未核准" Selected="True" />
        <asp:ListItem Value="1" Text="已核准" />
      </asp:RadioButtonList></td>
    </tr>
  </table>
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:Button id="btnCheck" runat="server" Text="核准" />
  <asp:Button id="btnCancel" runat="server" Text="取消核准" />
  <asp:Button id="Button1" runat="server" Text="Button1" Visible="False" />
  <asp:DataGrid id="VoucherGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nSKPZID" HeaderText="编号" />
      <asp:ButtonColumn Text="选择" HeaderText="" CommandName="Select" />
      <asp:BoundColumn DataField="sSKPZH" HeaderText="凭证号" />
      <asp:BoundColumn DataField="dtSKRQ" HeaderText="收款日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sSKDXMC" HeaderText="客户" />
      <asp:BoundColumn DataField="dlSKJE" HeaderText="收款金额" />
      <asp:BoundColumn DataField="dlCZJE" HeaderText="冲帐金额" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币种" />
      <asp:BoundColumn DataField="sZPHM" HeaderText="支票号码" />
      <asp:BoundColumn DataField="sSKDXBH" HeaderText="客户编号" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtMasterCode" runat="server" Visible="False" Text="0" />
  <asp:Label id="lblDetailCaption" runat="server" Text="冲帐明细" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nSKPZMXID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sFPBH" HeaderText="发票编号" />
      <asp:BoundColumn DataField="sSHDBH" HeaderText="送货单号" />
      <asp:BoundColumn DataField="dtYSRQ" HeaderText="应收日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="dlYSJE" HeaderText="应收金额" />
      <asp:BoundColumn DataField="dlSKJE" HeaderText="冲帐金额" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币种" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="ClearOffsetButton" runat="server" Text="清除冲帐项目" />
</form>
</body>
</html>
