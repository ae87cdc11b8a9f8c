<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.WeeklyDemandPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="物料分周需求" />
  <table>
    <tr>
      <td><asp:Label id="Label1" runat="server" Text="计算日期" /></td><td><asp:TextBox id="txtCalcDate" runat="server" /></td>
      <td><asp:Label id="Label2" runat="server" Text="事业部" /></td><td><asp:DropDownList id="UnitDropDown" runat="server" /></td>
      <td><asp:CheckBox id="chkExcludePurchased" runat="server" Text="不含已采购" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="chkMaterialCode" runat="server" Text="原料编号" /></td><td><asp:TextBox id="txtMaterialCode" runat="server" /></td>
      <td><asp:CheckBox id="chkMaterialShortName" runat="server" Text="原料简称" /></td><td><asp:TextBox id="txtMaterialShortName" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="Checkbox1" runat="server" Text="制造商" /></td><td><asp:TextBox id="Textbox1" runat="server" /></td>
      <td><asp:CheckBox id="chkMinQty" runat="server" Text="总需求大于" /></td><td><asp:TextBox id="txtMinQty" runat="server" Text="0" /></td>
    </tr>
  </table>
  <asp:Button id="btnSearch" runat="server" Text="查找" /> <asp:Button id="btnDC" runat="server" Text="导出" />
  <asp:Button id="Button1" runat="server" Text="采购未交明细" /> <asp:Button id="btnXQMX" runat="server" Text="订单欠料明细" />
  <asp:TextBox id="TextBox2" runat="server" Visible="False" /> <asp:TextBox id="TextBox3" runat="server" Visible="False" />
  <asp:Label id="lblDetailCaption" runat="server" Text="物料分周需求--明细" />
  <asp:DataGrid id="ResultGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
    <Columns>
      <asp:ButtonColumn Text="选择" HeaderText="选择" CommandName="Select" />
      <asp:BoundColumn DataField="sYLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="dlKCSL" HeaderText="库存" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlCGZTSL" HeaderText="采购在途" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlZXQSL" HeaderText="总需求" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dtWLXQRQ" HeaderText="计算日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="dlXQ0" HeaderText="第1周" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlXQ1" HeaderText="第2周" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlXQ2" HeaderText="第3周" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlXQ3" HeaderText="第4周" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlXQ4" HeaderText="第5周" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlXQ5" HeaderText="第6周" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlXQ6" HeaderText="第7周" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlXQ7" HeaderText="第8周" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlXQ8" HeaderText="第9周" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlXQ9" HeaderText="第10周" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlXQ10" HeaderText="第11周" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlXQ11" HeaderText="第12周" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlXQ12" HeaderText="第13周" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlXQ13" HeaderText="第14周" DataFormatString="{0:0.####}" />
      <asp:BoundColumn DataField="dlXQ14" HeaderText="第15周" DataFormatString="{0:0.####}" />
    </Columns>
  </asp:DataGrid>
</form>
</body>
</html>
