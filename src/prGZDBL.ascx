<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.BomDetailControl" %>
<asp:Panel id="Panel1" runat="server">
  <asp:Label id="Label1" runat="server" Text="工作单备料" /> 成品编号 <asp:TextBox id="PartNoBox" runat="server" ReadOnly="True" />
  <asp:Button id="btnClose" runat="server" Text="关闭" />
  <asp:DataGrid id="BomHeaderGrid" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="nBOMZDID" HeaderText="BOM编号" />
      <asp:ButtonColumn DataTextField="sBBH" HeaderText="版本号" CommandName="Select" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sSHRQ" HeaderText="审核日期" />
    </Columns>
  </asp:DataGrid>
  <asp:DataGrid id="BomLinkGrid" runat="server" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:ButtonColumn Text="展开" HeaderText="展开" CommandName="Select" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnOK" runat="server" Text="确认备料" />
  <asp:DataGrid id="ToolListGrid" runat="server" AllowPaging="True" PageSize="10" />
  <asp:Button id="btnDelete" runat="server" Text="清除" /> <asp:Button id="Button1" runat="server" Text="删除" Visible="False" />
  <asp:TextBox id="txtSubList" runat="server" Visible="False" />
  <asp:TextBox id="txtSCSL" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtnGZDID" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtnResult" runat="server" Visible="False" Text="0" />
</asp:Panel>
