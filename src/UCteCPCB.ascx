<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.UCteCPCB" %>
<asp:Panel id="Panel1" runat="server">
  <asp:Label id="Label1" runat="server" Text="成品编号" /> <asp:TextBox id="txtCPBH" runat="server" ReadOnly="True" />
  <asp:Button id="btnClose" runat="server" Text="关闭" />
  <asp:DataGrid id="dgdBOMZD" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="5">
    <Columns>
      <asp:BoundColumn DataField="nBOMZDID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sBBH" HeaderText="版本号" CommandName="Select" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sSHRQ" HeaderText="审核日期" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtSubList" runat="server" ReadOnly="True" />
  <asp:DataGrid id="dgdBOMLJ" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:ButtonColumn Text="选择" HeaderText="选择" CommandName="Select" />
      <asp:BoundColumn DataField="sYLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="dlDWYH" HeaderText="单位用量" />
      <asp:TemplateColumn HeaderText="单价">
        <ItemTemplate><asp:TextBox id="txtDJ" runat="server" Columns="10" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:BoundColumn DataField="dlKCDJ" HeaderText="库存单价" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="Label2" runat="server" Text="材料成本" /> <asp:TextBox id="txtYLCB" runat="server" ReadOnly="True" Text="0" />
  <asp:Label id="Label3" runat="server" Text="加工成本" /> <asp:TextBox id="txtJGCB" runat="server" ReadOnly="True" Text="0" />
  <asp:Label id="Label4" runat="server" Text="成本合计" /> <asp:TextBox id="txtCBHJ" runat="server" ReadOnly="True" Text="0" />
  <asp:TextBox id="txtJJBZ" runat="server" ReadOnly="True" />
  <asp:Button id="btnCBJS" runat="server" Text="成本计算" />
  <asp:Button id="btnReloadYLCB" runat="server" Text="重新导入材料" />
  <br />
  <asp:Label id="Label5" runat="server" Text="工序" /> <asp:DropDownList id="ddlGXMC" runat="server" />
  <asp:Label id="Label6" runat="server" Text="加工次数" /> <asp:TextBox id="txtJGCS" runat="server" />
  <asp:Label id="Label7" runat="server" Text="加工顺序" /> <asp:TextBox id="txtJGXH" runat="server" />
  <asp:Button id="btnADD" runat="server" Text="新增工序" />
  <asp:Button id="btnUpd" runat="server" Text="修改工序" />
  <asp:Button id="btnDel" runat="server" Text="删除工序" />
  <asp:DataGrid id="dgdBOMGX" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:BoundColumn DataField="nBOMGXID" HeaderText="编号" />
      <asp:ButtonColumn Text="选择" HeaderText="选择" CommandName="Select" />
      <asp:BoundColumn DataField="sGXBH" HeaderText="工序编号" />
      <asp:BoundColumn DataField="sGXMC" HeaderText="工序名称" />
      <asp:BoundColumn DataField="nJGCS" HeaderText="加工次数" />
      <asp:BoundColumn DataField="dlJGF" HeaderText="加工费" />
      <asp:BoundColumn DataField="nJGSX" HeaderText="加工顺序" />
      <asp:BoundColumn DataField="dlDWCB" HeaderText="单位成本" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtPriceList" runat="server" Visible="False" />
  <asp:TextBox id="txtUpdateFlag" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtnCPBJID" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtnResult" runat="server" Visible="False" Text="0" />
</asp:Panel>
