<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.UCprTLDforLY" %>
<%@ Register TagPrefix="uc1" TagName="BomProcessGridControl" Src="~/BomProcessGridControl.ascx" %>
<asp:Panel id="Panel1" runat="server">
  <asp:Label id="Label1" runat="server" Text="按工作单投料领料" />
  <table>
    <tr>
      <td><asp:Label id="Label2" runat="server" Text="工作单号" /></td><td><asp:TextBox id="txtGZDH" runat="server" /></td>
      <td><asp:Label id="Label8" runat="server" Text="生产部门" /></td><td><asp:DropDownList id="ProductionDeptDropDown" runat="server" AutoPostBack="True" /></td>
      <td><asp:Label id="Label9" runat="server" Text="工序" /></td><td><asp:DropDownList id="ProcessDropDown" runat="server" AutoPostBack="True" /></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label3" runat="server" Text="出仓日期" /></td><td><asp:TextBox id="txtCCRQ" runat="server" /></td>
      <td><asp:Label id="Label4" runat="server" Text="出仓批号" /></td><td><asp:TextBox id="txtCCPH" runat="server" /></td>
      <td><asp:Label id="Label5" runat="server" Text="领料人员" /></td><td><asp:TextBox id="txtLYRY" runat="server" /></td>
      <td><asp:Button id="btnPHSC" runat="server" Text="批号生成" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label6" runat="server" Text="领料单号" /></td><td><asp:TextBox id="txtLLDBH" runat="server" /></td>
      <td><asp:Label id="Label7" runat="server" Text="主原料仓" /></td><td><asp:DropDownList id="MainWarehouseDropDown" runat="server" /></td>
      <td><asp:Label id="Label10" runat="server" Text="领用部门" /></td><td><asp:DropDownList id="IssueDeptDropDown" runat="server" /></td>
      <td></td>
    </tr>
  </table>
  <asp:DataGrid id="DetailGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
    <Columns>
      <asp:BoundColumn DataField="nTLDID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="领料方式"><ItemTemplate>
        <asp:RadioButtonList id="rbtLLFS" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
          <asp:ListItem Value="0" Text="主原料仓" Selected="True" />
          <asp:ListItem Value="1" Text="超需求仓" />
        </asp:RadioButtonList></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="sYLBH" HeaderText="BOM原料" />
      <asp:ButtonColumn DataTextField="sYLJC" HeaderText="原料简称" CommandName="Select" />
      <asp:BoundColumn DataField="dlBLSL" HeaderText="需求数量" />
      <asp:BoundColumn DataField="dlYLSL" HeaderText="已领数量" />
      <asp:TemplateColumn HeaderText="本次领料"><ItemTemplate><asp:TextBox id="txtQty" runat="server" Width="70" /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="dlZCKC" HeaderText="主仓库存" />
      <asp:BoundColumn DataField="sGXMC" HeaderText="工序" />
      <asp:BoundColumn DataField="dlBMKC" HeaderText="部门库存(已扣除预约数)" />
      <asp:BoundColumn DataField="dlBMYY" HeaderText="部门预约" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sYCLBH" HeaderText="领用原料" />
      <asp:BoundColumn DataField="sWLYMC" HeaderText="物料员" />
      <asp:BoundColumn DataField="sYLLB" HeaderText="原料类别" />
    </Columns>
  </asp:DataGrid>
  <asp:CheckBox id="ckbSelectAll" runat="server" Text="全选" AutoPostBack="True" />
  <asp:Button id="btnSYDYCL" runat="server" Text="使用代用料" />
  <asp:Button id="btnOK" runat="server" Text="领料" /> <asp:Button id="btnClose" runat="server" Text="关闭" />
  <asp:TextBox id="txtGZDID" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtYYLBH" runat="server" Visible="False" />
  <asp:TextBox id="txtDYLBH" runat="server" Visible="False" />
  <uc1:BomProcessGridControl id="BomDetailControl" runat="server" Visible="False" />
</asp:Panel>
