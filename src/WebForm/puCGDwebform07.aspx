<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.PurchaseOrderFromDemandPage" %>
<%@ Register TagPrefix="uc1" TagName="SupplierArchiveControl" Src="~/SupplierArchiveControl.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lblCaption" runat="server" Text="需求生成采购单" />
  <table>
    <tr>
      <td><asp:Label id="Label14" runat="server" Text="事业部" /></td><td><asp:DropDownList id="nFGSID" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="需求日期" /></td><td><asp:TextBox id="txtMRPDate" runat="server" AutoPostBack="True" /></td>
      <td><asp:CheckBox id="CheckMaterialCode" runat="server" Text="原料编号" /></td><td><asp:TextBox id="TextMaterialCode" runat="server" /></td>
      <td><asp:CheckBox id="CheckMaterialName" runat="server" Text="原料简称" /></td><td><asp:TextBox id="TextMaterialName" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="CheckMinQuantity" runat="server" Text="总需求大于" /></td><td><asp:TextBox id="TextMinQuantity" runat="server" /></td>
      <td><asp:CheckBox id="CheckPurchasedQuantity" runat="server" Text="五周需求大于" /></td><td><asp:TextBox id="TextPurchasedQuantity" runat="server" /></td>
      <td><asp:CheckBox id="CheckSupplierFilter" runat="server" Text="报价供应商" /></td><td></td>
      <td><asp:CheckBox id="Checkbox1" runat="server" Text="制造商" /></td><td><asp:TextBox id="Textbox1" runat="server" AutoPostBack="True" /></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:Label id="lblDetail" runat="server" Text="采购单" />
  <table>
    <tr>
      <td><asp:Label id="Label1" runat="server" Text="采购单号" /></td>
      <td><asp:TextBox id="TextOrderCode" runat="server" AutoPostBack="True" /> <asp:LinkButton id="lbtnCGDH" runat="server" Text="" /></td>
      <td><asp:Label id="Label2" runat="server" Text="采购日期" /></td><td><asp:TextBox id="TextOrderDate" runat="server" /></td>
      <td><asp:Label id="Label4" runat="server" Text="供应商" /></td>
      <td><asp:TextBox id="TextSupplierCode" runat="server" AutoPostBack="True" /> <asp:LinkButton id="LinkSupplier" runat="server" Text="选择供应商" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label6" runat="server" Text="采购类型" /></td><td><asp:DropDownList id="DropDownOrderType" runat="server" /></td>
      <td><asp:Label id="Label7" runat="server" Text="采购员" /></td><td><asp:DropDownList id="DropDownBuyer" runat="server" /></td>
      <td><asp:Label id="Label11" runat="server" Text="送货地址" /></td><td><asp:DropDownList id="DropDownDeliveryAddress" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="lbl" runat="server" Text="备注" /></td><td colspan="3"><asp:TextBox id="TextRemark" runat="server" /></td>
      <td colspan="2"><asp:Button id="ButtonGenerate" runat="server" Text="生成采购单" />
        <asp:Button id="ButtonPriceList" runat="server" Text="报价清单" /> <asp:Button id="ButtonDemandDetail" runat="server" Text="需求明细" /></td>
    </tr>
  </table>
  <uc1:SupplierArchiveControl id="SupplierPicker" runat="server" Visible="False" />
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nWLFDXQID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sYLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="sCGDW" HeaderText="采购单位" />
      <asp:BoundColumn DataField="sGYSJC" HeaderText="报价供应商" />
      <asp:TemplateColumn HeaderText="采购数量"><ItemTemplate><asp:TextBox id="txtCGSL" runat="server" Width="60" /></ItemTemplate></asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="交货日期"><ItemTemplate><asp:TextBox id="txtJHRQ" runat="server" Width="80" /></ItemTemplate></asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="单价"><ItemTemplate><asp:TextBox id="txtCGDJ" runat="server" Width="60" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="nZDCGL" HeaderText="最低订量" />
      <asp:BoundColumn DataField="nJHQZQ" HeaderText="交货周期" />
      <asp:BoundColumn DataField="dtBJRQ" HeaderText="报价日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="库存单位" />
      <asp:BoundColumn DataField="dlZXQSL" HeaderText="总需求" DataFormatString="{0:0}" />
      <asp:BoundColumn DataField="dlXQ0" HeaderText="第0周" DataFormatString="{0:0}" />
      <asp:BoundColumn DataField="dlXQ1" HeaderText="第1周" DataFormatString="{0:0}" />
      <asp:BoundColumn DataField="dlXQ2" HeaderText="第2周" DataFormatString="{0:0}" />
      <asp:BoundColumn DataField="dlXQ3" HeaderText="第3周" DataFormatString="{0:0}" />
      <asp:BoundColumn DataField="dlXQ4" HeaderText="第4周" DataFormatString="{0:0}" />
      <asp:BoundColumn DataField="dlXQ5" HeaderText="第5周" DataFormatString="{0:0}" />
      <asp:BoundColumn DataField="dlXQ6" HeaderText="第6周" DataFormatString="{0:0}" />
      <asp:BoundColumn DataField="dlXQ7" HeaderText="第7周" DataFormatString="{0:0}" />
      <asp:BoundColumn DataField="dlXQ8" HeaderText="第8周" DataFormatString="{0:0}" />
      <asp:BoundColumn DataField="dlXQ9" HeaderText="第9周" DataFormatString="{0:0}" />
      <asp:BoundColumn DataField="dlXQ10" HeaderText="第10周" DataFormatString="{0:0}" />
      <asp:BoundColumn DataField="dlXQ11" HeaderText="第11周" DataFormatString="{0:0}" />
      <asp:BoundColumn DataField="dlXQ12" HeaderText="第12周" DataFormatString="{0:0}" />
      <asp:BoundColumn DataField="dlXQ13" HeaderText="第13周" DataFormatString="{0:0}" />
      <asp:BoundColumn DataField="dlXQ14" HeaderText="第14周" DataFormatString="{0:0}" />
      <asp:BoundColumn DataField="nXQZT" HeaderText="采购单" />
      <asp:BoundColumn DataField="dlBJDJ" HeaderText="报价" />
    </Columns>
  </asp:DataGrid>
  <asp:Table id="tbInVisable" runat="server" Visible="False" />
</form>
</body>
</html>
