<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.BomItemControl" %>
<%@ Register TagPrefix="uc1" TagName="BomMaterialDialog" Src="~/BomMaterialDialog.ascx" %>
<asp:Panel id="Panel1" runat="server">
  <asp:Label id="Label2" runat="server" Text="BOM零件定义" />
  <asp:Label id="lblCPDATA" runat="server" />
  <br />
  <asp:Label id="Label1" runat="server" Text="原料编号/简称" />
  <asp:TextBox id="SearchTextBox" runat="server" />
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="MaterialGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sYLBH" HeaderText="原料编号" />
      <asp:TemplateColumn HeaderText="选择">
        <ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="sYLGG" HeaderText="规格" />
      <asp:TemplateColumn HeaderText="单位用量">
        <ItemTemplate><asp:TextBox id="txtBZYL" runat="server" Text="1" Columns="6" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:TemplateColumn HeaderText="损耗率">
        <ItemTemplate><asp:TextBox id="txtSHL" runat="server" Text="0" Columns="4" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="说明">
        <ItemTemplate><asp:TextBox id="txtYLSM" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="工序">
        <ItemTemplate><asp:DropDownList id="ddlGX" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnAdd" runat="server" Text="添加零件" />
  <asp:DataGrid id="BomItemGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nBOMLJID" HeaderText="编号" />
      <asp:BoundColumn DataField="sZJBH" HeaderText="零件编号" />
      <asp:ButtonColumn DataTextField="sYLJC" HeaderText="零件简称" CommandName="Select" />
      <asp:BoundColumn DataField="sYLGG" HeaderText="规格" />
      <asp:BoundColumn DataField="dlDWYH" HeaderText="单位用量" />
      <asp:TemplateColumn HeaderText="新用量">
        <ItemTemplate><asp:TextBox id="txtBZYL1" runat="server" Columns="6" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:BoundColumn DataField="nSHL" HeaderText="损耗率" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sYLSM" HeaderText="说明" />
      <asp:BoundColumn DataField="sZZCS" HeaderText="制造厂商" />
      <asp:BoundColumn DataField="sWLY" HeaderText="物料员" />
      <asp:TemplateColumn HeaderText="工序">
        <ItemTemplate><asp:DropDownList id="ddlGX1" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:BoundColumn DataField="sGXBH" HeaderText="工序编号" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnUpdate" runat="server" Text="修改" />
  <asp:Button id="btnDelete" runat="server" Text="删除" />
  <asp:Button id="ProcessCostButton" runat="server" Text="代用料" />
  <asp:Button id="btnClose" runat="server" Text="关闭" />
  <asp:TextBox id="txtnBOMZDID" runat="server" Visible="False" Text="0" />
  <uc1:BomMaterialDialog id="MaterialPicker" runat="server" Visible="False" />
</asp:Panel>
