<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.prWFBLDfrm02" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="外发备料单核准" />
  <table>
    <tr><td><asp:CheckBox id="ckb1" runat="server" Text="单号" /></td><td><asp:TextBox id="txt1" runat="server" /></td>
        <td><asp:CheckBox id="ckb2" runat="server" Text="日期" /></td><td><asp:TextBox id="txt2" runat="server" /></td>
        <td><asp:CheckBox id="ckb3" runat="server" Text="外发工作单号" /></td><td><asp:TextBox id="txt3" runat="server" /></td></tr>
    <tr><td colspan="4"><asp:RadioButtonList id="rblStatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal">
          <asp:ListItem Value="0" Text="未审核" Selected="True" />
          <asp:ListItem Value="1" Text="已审核" />
        </asp:RadioButtonList></td>
        <td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查找" /></td></tr>
  </table>
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sWFBLDBH" HeaderText="单号" />
      <asp:ButtonColumn Text="明细" HeaderText="明细" CommandName="Select" />
      <asp:BoundColumn DataField="dtBLRQ" HeaderText="日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sBLRY" HeaderText="经手人" />
      <asp:BoundColumn DataField="sWFGZDBH" HeaderText="外发工作单号" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnCheck" runat="server" Text="核准" /> <asp:Button id="btnCancel" runat="server" Text="取消核准" />
  <br /><asp:Label id="lblDetailCaption" runat="server" Text="明细" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sYLBH" HeaderText="物料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="物料简称" />
      <asp:BoundColumn DataField="dlBLSL" HeaderText="备料数量" />
      <asp:BoundColumn DataField="dlYLSL" HeaderText="用料数量" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sBLBZ" HeaderText="备注" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="Label22" runat="server" Text="页码" /> <asp:TextBox id="txtPageNo" runat="server" Text="1" Width="40" />
  <asp:Label id="Label1" runat="server" Text="每页行数" /> <asp:TextBox id="txtLines" runat="server" Text="12" Width="40" />
  <asp:Button id="btnPrintTLD" runat="server" Text="打印" />
  <asp:TextBox id="txtMasterCode" runat="server" Visible="False" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
  <asp:Button id="Button1" runat="server" Visible="False" />
</form>
</body>
</html>
