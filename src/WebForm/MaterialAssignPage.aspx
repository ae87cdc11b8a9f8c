<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.MaterialAssignPage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="批量定义物料员" />
  <table>
    <tr>
      <td><asp:CheckBox id="MaterialCodeCheckBox" runat="server" Text="原料编号" /></td><td><asp:TextBox id="txtYLBH" runat="server" /></td>
      <td><asp:CheckBox id="ckbYLJC" runat="server" Text="原料简称" /></td><td><asp:TextBox id="txtYLJC" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="cbkWLY" runat="server" Text="物料员" /></td><td><asp:DropDownList id="MaterialDropDown" runat="server" AutoPostBack="True" /></td>
      <td><asp:CheckBox id="ckbWLLB" runat="server" Text="物料类别" /></td><td><asp:TextBox id="txtWLLB" runat="server" /></td>
    </tr>
  </table>
  <asp:Button id="btnOK" runat="server" Text="查找" /> <asp:Button id="btnClose" runat="server" Text="关闭" />
  定义为 <asp:DropDownList id="TargetMaterialDropDown" runat="server" /> <asp:Button id="btnPLDYWLY" runat="server" Text="批量定义物料员" />
  <asp:DataGrid id="MaterialGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
    <Columns>
      <asp:BoundColumn DataField="sYLBH" HeaderText="原料编号" />
      <asp:BoundColumn DataField="nYLDAID" HeaderText="编号" />
      <asp:TemplateColumn HeaderText="选择">
        <ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate>
      </asp:TemplateColumn>
      <asp:BoundColumn DataField="sYLJC" HeaderText="原料简称" />
      <asp:BoundColumn DataField="sYLMC" HeaderText="原料名称" />
      <asp:BoundColumn DataField="sYLGG" HeaderText="规格" />
      <asp:BoundColumn DataField="sYLLB" HeaderText="类别" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sWLYMC" HeaderText="物料员" />
    </Columns>
  </asp:DataGrid>
  <asp:TextBox id="txtResult" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
