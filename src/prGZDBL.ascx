<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.BomDetailControl" %>
<asp:Panel id="Panel1" runat="server">
  <asp:Label id="Label1" runat="server" Text="成品编号" /> <asp:TextBox id="PartNoBox" runat="server" ReadOnly="True" />
  <asp:DataGrid id="BomHeaderGrid" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="nBOMZDID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sBBH" HeaderText="版本号" CommandName="Select" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sSHRQ" HeaderText="审核日期" />
    </Columns>
  </asp:DataGrid>
  <asp:DataGrid id="BomLinkGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="5">
    <Columns>
      <asp:BoundColumn DataField="nBOMLJID" HeaderText="编号" />
      <asp:BoundColumn DataField="sYLBH" HeaderText="物料编号" />
      <asp:ButtonColumn DataTextField="sYLJC" HeaderText="物料简称(展开子件)" CommandName="Select" />
      <asp:BoundColumn DataField="dlDWYH" HeaderText="单位用量" />
      <asp:BoundColumn DataField="nSHL" HeaderText="损耗率%" />
      <asp:BoundColumn DataField="dlBLSL" HeaderText="备料数量" />
      <asp:BoundColumn DataField="sDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sGXMC" HeaderText="工程" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnOK" runat="server" Text="生成备料" /> <asp:Button id="btnDelete" runat="server" Text="清除备料" />
  <asp:Button id="btnClose" runat="server" Text="关闭" /> <asp:Button id="Button1" runat="server" Visible="False" />
  <asp:DataGrid id="ToolListGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nTLDID" HeaderText="编号" />
      <asp:BoundColumn DataField="sYLBH" HeaderText="物料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="物料简称" />
      <asp:BoundColumn DataField="dlBLSL" HeaderText="备料数量" />
      <asp:BoundColumn DataField="dlYLSL" HeaderText="已领数量" />
      <asp:BoundColumn DataField="sDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sYLSM" HeaderText="说明" />
      <asp:BoundColumn DataField="sGXMC" HeaderText="工程" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtnGZDID" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtSubList" runat="server" Visible="False" />
  <asp:TextBox id="txtSCSL" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtnResult" runat="server" Visible="False" Text="0" />
</asp:Panel>
