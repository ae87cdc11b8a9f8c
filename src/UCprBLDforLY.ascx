<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.UCprBLDforLY" %>
<asp:Panel id="Panel1" runat="server">
  <asp:Label id="Label1" runat="server" Text="按备料单领料" />
  <table>
    <tr>
      <td><asp:Label id="Label2" runat="server" Text="备料单号" /></td><td><asp:TextBox id="txtBLDBH" runat="server" /></td>
      <td><asp:Label id="Label3" runat="server" Text="工作单号" /></td><td><asp:TextBox id="WorkOrderCodeBox" runat="server" ReadOnly="True" /></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label4" runat="server" Text="备料部门" /></td><td><asp:TextBox id="txtBLBM" runat="server" ReadOnly="True" /></td>
      <td><asp:Label id="Label5" runat="server" Text="备料人员" /></td><td><asp:TextBox id="txtBLRY" runat="server" ReadOnly="True" /></td>
      <td></td>
    </tr>
    <tr>
      <td><asp:Label id="Label6" runat="server" Text="出仓日期" /></td><td><asp:TextBox id="OutDateBox" runat="server" /></td>
      <td><asp:Label id="Label7" runat="server" Text="出仓批号" /></td><td><asp:TextBox id="BatchNoBox" runat="server" /></td>
      <td><asp:Button id="btnPHSC" runat="server" Text="批号生成" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label8" runat="server" Text="主原料仓" /></td><td><asp:DropDownList id="WarehouseDropDown" runat="server" /></td>
      <td>领料单号</td><td><asp:TextBox id="txtLLDBH" runat="server" /></td>
      <td></td>
    </tr>
  </table>
  <asp:DataGrid id="ItemGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
    <Columns>
      <asp:BoundColumn DataField="nBLDID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="领料方式"><ItemTemplate>
        <asp:RadioButtonList id="rbtLLFS" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
          <asp:ListItem Value="0" Text="主原料仓" Selected="True" />
          <asp:ListItem Value="1" Text="超需求仓" />
        </asp:RadioButtonList></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="sYLGG" HeaderText="规格" />
      <asp:BoundColumn DataField="dlBLSL" HeaderText="备料数量" />
      <asp:BoundColumn DataField="dlYLSL" HeaderText="已领数量" />
      <asp:TemplateColumn HeaderText="本次领料"><ItemTemplate><asp:TextBox id="txtQty" runat="server" Width="70" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="dlZCKC" HeaderText="主仓库存" />
      <asp:BoundColumn DataField="dlBMKC" HeaderText="部门库存(已扣除预约数)" />
      <asp:BoundColumn DataField="dlBMYY" HeaderText="部门预约" />
      <asp:BoundColumn DataField="sBLDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="sWLYMC" HeaderText="物料员" />
    </Columns>
  </asp:DataGrid>
  <asp:CheckBox id="ckbSelectAll" runat="server" Text="全选" AutoPostBack="True" />
  <asp:Button id="btnOK" runat="server" Text="领料" /> <asp:Button id="btnClose" runat="server" Text="关闭" />
  <asp:TextBox id="WorkOrderIdBox" runat="server" Visible="False" Text="0" />
</asp:Panel>
