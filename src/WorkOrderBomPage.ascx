<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.WorkOrderBomPage" %>
<asp:Panel id="Panel1" runat="server">
  <b>外发工作单备料</b> 成品编号 <asp:TextBox id="ProductCodeTextBox" runat="server" ReadOnly="True" />
  <asp:Button id="btnClose" runat="server" Text="关闭" />
  <br />BOM 版本（选择一个版本）
  <asp:DataGrid id="BomMainGrid" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="nBOMZDID" HeaderText="BOM编号" />
      <asp:ButtonColumn DataTextField="sBBH" HeaderText="版本号" CommandName="Select" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sSHRQ" HeaderText="审核日期" />
    </Columns>
  </asp:DataGrid>
  BOM 物料（选择有子BOM的半成品展开）
  <asp:DataGrid id="BomSubGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="5">
    <Columns>
      <asp:ButtonColumn Text="展开" HeaderText="展开" CommandName="Select" />
      <asp:BoundColumn DataField="sYLBH" HeaderText="物料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="物料简称" />
      <asp:BoundColumn DataField="dlDWYH" HeaderText="单位用量" />
      <asp:BoundColumn DataField="dlXQSL" HeaderText="需求数量" />
      <asp:BoundColumn DataField="sDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sGCMC" HeaderText="工程" />
      <asp:BoundColumn DataField="sZBOM" HeaderText="子BOM" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnOK" runat="server" Text="确认备料" />
  <br />外发投料单
  <asp:DataGrid id="MaterialGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nWFTLDID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sYLBH" HeaderText="物料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="物料简称" />
      <asp:BoundColumn DataField="dlBLSL" HeaderText="备料数量" />
      <asp:TemplateColumn HeaderText="更改数量"><ItemTemplate><asp:TextBox id="txtQty" runat="server" Width="60" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="dlYLSL" HeaderText="用料数量" />
      <asp:BoundColumn DataField="sDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sGCMC" HeaderText="工程" />
      <asp:BoundColumn DataField="dlBZYL" HeaderText="标准用量" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnDelete" runat="server" Text="清除" /> <asp:Button id="Button1" runat="server" Text="删除" />
  <asp:Button id="Button2" runat="server" Text="更改" />
  <asp:TextBox id="txtSubList" runat="server" Visible="False" />
  <asp:TextBox id="txtSCSL" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="WorkOrderIdTextBox" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtnResult" runat="server" Visible="False" Text="0" />
</asp:Panel>
