<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.SalesOrderAllocationControl" %>
<asp:Panel id="Panel1" runat="server">
  <asp:Label id="lblCaption" runat="server" />
  <asp:CheckBox id="ChkInternalNo" runat="server" Text="订单编号" /> <asp:TextBox id="TxtInternalNo" runat="server" />
  <asp:CheckBox id="ChkCustomerOrderNo" runat="server" Text="客户单号" /> <asp:TextBox id="TxtCustomerOrderNo" runat="server" />
  <asp:CheckBox id="ckbStatus" runat="server" Text="只列可对应及已对应本订单的" Checked="True" AutoPostBack="True" />
  <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:DataGrid id="OrderGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nXSDDID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择">
        <ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:ButtonColumn DataTextField="sNBDDBH" HeaderText="先行订单" CommandName="Select" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="nDDHH" HeaderText="行号" />
      <asp:BoundColumn DataField="dtJHRQ" HeaderText="交货日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="nDGSL" HeaderText="订购数量" />
      <asp:BoundColumn DataField="nHJDY" HeaderText="已对应" />
      <asp:TemplateColumn HeaderText="对应数量">
        <ItemTemplate><asp:TextBox id="txtQty" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:Button id="btnOK" runat="server" Text="对应" /> <asp:Button id="btnDelete" runat="server" Text="删除对应" />
  <asp:Button id="btnClose" runat="server" Text="关闭" />
  <asp:Label id="lblDetailCaption" runat="server" Text="已对应的订单" />
  <asp:DataGrid id="dgdDetail" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nXSDDID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择">
        <ItemTemplate><asp:CheckBox id="Checkbox1" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:BoundColumn DataField="sNBDDBH" HeaderText="订单编号" />
      <asp:BoundColumn DataField="sKHDDBH" HeaderText="客户单号" />
      <asp:BoundColumn DataField="nDDHH" HeaderText="行号" />
      <asp:BoundColumn DataField="sCPBH" HeaderText="成品编号" />
      <asp:BoundColumn DataField="nDGSL" HeaderText="订购数量" />
      <asp:BoundColumn DataField="nBDDY" HeaderText="本单对应" />
      <asp:BoundColumn DataField="nHJDY" HeaderText="合计对应" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="CustomerCodeBox" runat="server" Visible="False" />
  <asp:TextBox id="ProductCodeBox" runat="server" Visible="False" />
  <asp:TextBox id="ParentOrderIdBox" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="UnitBox" runat="server" Visible="False" />
  <asp:TextBox id="txtResult" runat="server" Visible="False" Text="1" />
</asp:Panel>
