<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.BomMaterialDialog" %>
<asp:Panel id="Panel1" runat="server">
  <asp:Label id="Label2" runat="server" Text="代用料设定" />
  <asp:Label id="lblYYL" runat="server" />
  <br />
  原料编号/简称 <asp:TextBox id="txt1" runat="server" />
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="dgdWL" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="sYLBH" HeaderText="原料编号" />
      <asp:TemplateColumn HeaderText="选择">
        <ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="sYLMC" HeaderText="原料名称" />
      <asp:BoundColumn DataField="sYLGG" HeaderText="规格" />
      <asp:TemplateColumn HeaderText="备注">
        <ItemTemplate><asp:TextBox id="txtYLSM" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnAdd" runat="server" Text="添加代用料" />
  <asp:DataGrid id="dgdBOMLJ" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nYLDYID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sDYLBH" HeaderText="代用料编号" CommandName="Select" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="代用料简称" />
      <asp:BoundColumn DataField="sYLGG" HeaderText="规格" />
      <asp:BoundColumn DataField="dlDWYL" HeaderText="单位用量" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sDYBZ" HeaderText="备注" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnDelete" runat="server" Text="删除" />
  <asp:Button id="btnClose" runat="server" Text="关闭" />
  <asp:TextBox id="txtYLBH" runat="server" Visible="False" />
  <asp:TextBox id="txtnBOMZDID" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtnBOMLJID" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtResult" runat="server" Visible="False" Text="0" />
</asp:Panel>
