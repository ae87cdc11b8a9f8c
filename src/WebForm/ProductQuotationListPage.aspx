<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.ProductQuotationListPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="成品报价审核" />
  <table>
    <tr>
      <td><asp:CheckBox id="QuoteNoCheck" runat="server" Text="报价单号" /></td><td><asp:TextBox id="QuoteNoFilter" runat="server" /></td>
      <td><asp:CheckBox id="QuoteDateCheck" runat="server" Text="报价日期" /></td><td><asp:TextBox id="QuoteDateFilter" runat="server" /></td>
      <td><asp:CheckBox id="ProductCheck" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="ProductFilter" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="CustomerCheck" runat="server" Text="客户编号" /></td><td><asp:TextBox id="CustomerFilter" runat="server" /></td>
      <td><asp:CheckBox id="Checkbox1" runat="server" Text="业务员" /></td><td><asp:TextBox id="Textbox4" runat="server" /></td>
    </tr>
  </table>
  <asp:RadioButtonList id="rblStatus" runat="server" AutoPostBack="True" RepeatDirection="Horizontal">
    <asp:ListItem Value="0" Selected="True">未审核</asp:ListItem>
    <asp:ListItem Value="1">已审核</asp:ListItem>
  </asp:RadioButtonList>
  <asp:Button id="btnSearch" runat="server" Text="查询" />
  <asp:Button id="btnCheck" runat="server" Text="核准" />
  <asp:Button id="btnCancel" runat="server" Text="取消核准" />
  <asp:Button id="btnDC" runat="server" Text="导出" />
  <asp:Button id="Button1" runat="server" Text="重置" Visible="False" />
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nCPBJID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sBJDH" HeaderText="报价单号" CommandName="Select" />
      <asp:BoundColumn DataField="dtBJRQ" HeaderText="报价日期" DataFormatString="{0:d}" />
      <asp:TemplateColumn HeaderText="选择">
        <ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:BoundColumn DataField="sKHBH" HeaderText="客户编号" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="dlBJDJ" HeaderText="报价单价" />
      <asp:BoundColumn DataField="sSKBZ" HeaderText="币别" />
      <asp:BoundColumn DataField="sCPDW" HeaderText="单位" />
      <asp:BoundColumn DataField="nZDDGL" HeaderText="最低订购量" />
      <asp:BoundColumn DataField="sXSY" HeaderText="业务员" />
      <asp:BoundColumn DataField="sJHQZQ" HeaderText="交货周期" />
      <asp:BoundColumn DataField="dlYLBL" HeaderText="材料费率" />
      <asp:BoundColumn DataField="dlJGBL" HeaderText="加工费率" />
      <asp:BoundColumn DataField="dlGLFBL" HeaderText="管理费率" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetailCaption" runat="server" Text="材料清单" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="sYLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="sYLGG" HeaderText="规格" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dlDWYH" HeaderText="单位用量" />
      <asp:BoundColumn DataField="dlKCDJ" HeaderText="单价" />
      <asp:BoundColumn DataField="dlYLCB" HeaderText="材料成本" />
      <asp:BoundColumn DataField="sYLLB" HeaderText="类别" />
      <asp:BoundColumn DataField="sZZCS" HeaderText="制造厂商" />
    </Columns>
  </asp:DataGrid>
  <asp:DataGrid id="ProcessGrid" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="sGXBH" HeaderText="工序编号" />
      <asp:BoundColumn DataField="sGXMC" HeaderText="工序名称" />
      <asp:BoundColumn DataField="nJGCS" HeaderText="加工次数" />
      <asp:BoundColumn DataField="dlDWCB" HeaderText="单位成本" />
      <asp:BoundColumn DataField="dlJGF" HeaderText="加工费" />
      <asp:BoundColumn DataField="nJGSX" HeaderText="加工顺序" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="Label2" runat="server" Text="材料费" /> <asp:TextBox id="txtCLF" runat="server" ReadOnly="True" />
  <asp:Label id="Label3" runat="server" Text="加工费" /> <asp:TextBox id="ProcessTotalBox" runat="server" ReadOnly="True" />
  <asp:Label id="Label4" runat="server" Text="合计" /> <asp:TextBox id="txtHJ" runat="server" ReadOnly="True" />
  <br />
  <asp:Label id="Label22" runat="server" Text="页码" /> <asp:TextBox id="txtPageNo" runat="server" Text="1" />
  <asp:Label id="Label1" runat="server" Text="每页行数" /> <asp:TextBox id="txtLines" runat="server" Text="20" />
  <asp:Button id="btnPrint" runat="server" Text="打印" />
  <asp:RadioButtonList id="ZtRadioList" runat="server" AutoPostBack="True" RepeatDirection="Horizontal">
    <asp:ListItem Value="0" Selected="True">简体</asp:ListItem>
    <asp:ListItem Value="1">繁体</asp:ListItem>
  </asp:RadioButtonList>
  <asp:Button id="btnDCExcel" runat="server" Text="导出成本分析" />
  <asp:TextBox id="txtMasterCode" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" />
  <asp:TextBox id="TextBox3" runat="server" Visible="False" />
</form>
</body>
</html>
