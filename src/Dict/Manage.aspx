<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.Manage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>数据字典</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label15" runat="server" Text="模块" />
  <asp:DropDownList id="ddlModule" runat="server" AutoPostBack="True"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="sy">系统</asp:ListItem><asp:ListItem Value="te">工程</asp:ListItem><asp:ListItem Value="sm">销售</asp:ListItem><asp:ListItem Value="pu">采购</asp:ListItem><asp:ListItem Value="st">库存</asp:ListItem><asp:ListItem Value="pr">生产</asp:ListItem><asp:ListItem Value="ac">财务</asp:ListItem></asp:DropDownList>
  <asp:TextBox id="txtSearchValue" runat="server" /> <asp:Button id="btnSearch" runat="server" Text="查找" />
  <asp:TextBox id="txtWhere" runat="server" Visible="False" />
  <asp:DataGrid id="DataGrid2" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:ButtonColumn CommandName="Select" Text="选择" />
      <asp:BoundColumn DataField="dictID" HeaderText="编号" />
      <asp:BoundColumn DataField="ObjectName" HeaderText="表名" />
      <asp:BoundColumn DataField="ObjectCaptionCn" HeaderText="中文标题" />
      <asp:BoundColumn DataField="ModuleCode" HeaderText="模块" />
    </Columns>
  </asp:DataGrid>
  <asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False">
    <Columns>
      <asp:ButtonColumn CommandName="Select" Text="选择" />
      <asp:BoundColumn DataField="dictID" HeaderText="编号" />
      <asp:BoundColumn DataField="ObjectName" HeaderText="字段名" />
      <asp:BoundColumn DataField="ObjectCaptionCn" HeaderText="中文标题" />
      <asp:BoundColumn DataField="ObjectDataType" HeaderText="数据类型" />
      <asp:BoundColumn DataField="ObjectIndex" HeaderText="顺序" />
      <asp:ButtonColumn CommandName="Delete" Text="删除" />
    </Columns>
  </asp:DataGrid>
  <table>
    <tr><td><asp:Label id="Label1" runat="server" Text="编号" /></td><td><asp:TextBox id="txtDictID" runat="server" Text="0" /></td></tr>
    <tr><td><asp:Label id="Label3" runat="server" Text="类型" /></td><td><asp:RadioButtonList id="rbtnlObjectType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="table">表</asp:ListItem><asp:ListItem Value="field" Selected="True">字段</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td><asp:Label id="Label4" runat="server" Text="所属表" /></td><td><asp:TextBox id="txtParentName" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label5" runat="server" Text="名称" /></td><td><asp:TextBox id="txtObjectName" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label6" runat="server" Text="数据类型" /></td><td><asp:DropDownList id="drdlObjectDataType" runat="server"><asp:ListItem>int</asp:ListItem><asp:ListItem>varchar</asp:ListItem><asp:ListItem>char</asp:ListItem><asp:ListItem>datetime</asp:ListItem><asp:ListItem>float</asp:ListItem><asp:ListItem>money</asp:ListItem><asp:ListItem>numeric</asp:ListItem><asp:ListItem>decimal</asp:ListItem><asp:ListItem>bit</asp:ListItem><asp:ListItem>text</asp:ListItem><asp:ListItem>smallint</asp:ListItem><asp:ListItem>bigint</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td><asp:Label id="Label7" runat="server" Text="中文标题" /></td><td><asp:TextBox id="txtObjectCaptionCn" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label8" runat="server" Text="英文标题" /></td><td><asp:TextBox id="txtObjectCaptionEn" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label9" runat="server" Text="说明" /></td><td><asp:TextBox id="txtObjectDescription" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label10" runat="server" Text="长度" /></td><td><asp:TextBox id="txtObjectLength" runat="server" Text="0" /></td></tr>
    <tr><td><asp:Label id="Label11" runat="server" Text="小数位" /></td><td><asp:TextBox id="txtObjectDotLength" runat="server" Text="0" /></td></tr>
    <tr><td><asp:Label id="Label18" runat="server" Text="显示宽度" /></td><td><asp:TextBox id="txtObjectDisplayWidth" runat="server" Text="100" /></td></tr>
    <tr><td><asp:Label id="Label19" runat="server" Text="顺序" /></td><td><asp:TextBox id="txtObjectIndex" runat="server" Text="0" /></td></tr>
    <tr><td><asp:Label id="Label20" runat="server" Text="主键" /></td><td><asp:RadioButtonList id="rbtnlKeyField" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td><asp:Label id="Label21" runat="server" Text="唯一" /></td><td><asp:RadioButtonList id="rbtnlUniquely" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td><asp:Label id="Label22" runat="server" Text="可见" /></td><td><asp:RadioButtonList id="rbtnlVisible" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1" Selected="True">是</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td><asp:Label id="Label2" runat="server" Text="可用" /></td><td><asp:RadioButtonList id="rbtnlEnable" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1" Selected="True">是</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td><asp:Label id="Label12" runat="server" Text="只读" /></td><td><asp:RadioButtonList id="rbtnlReadOnly" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td><asp:Label id="Label13" runat="server" Text="可空" /></td><td><asp:RadioButtonList id="rbtnlCanNull" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1" Selected="True">是</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td><asp:Label id="Label14" runat="server" Text="缺省值" /></td><td><asp:TextBox id="txtDefaultValue" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label16" runat="server" Text="查找表" /></td><td><asp:TextBox id="txtLookupTable" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label17" runat="server" Text="显示字段" /></td><td><asp:TextBox id="txtLookupViewField" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label23" runat="server" Text="返回字段" /></td><td><asp:TextBox id="txtLookupReturnField" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label24" runat="server" Text="查找条件" /></td><td><asp:TextBox id="txtLookupCondition" runat="server" /></td></tr>
    <tr><td>查找方式</td><td><asp:RadioButtonList id="rbtnLookupType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">无</asp:ListItem><asp:ListItem Value="1">列表</asp:ListItem><asp:ListItem Value="2">弹出</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td>模块</td><td><asp:TextBox id="txtModuleCode" runat="server" /></td></tr>
    <tr><td>查询字段</td><td><asp:RadioButtonList id="rblIsSearchField" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td>控件</td><td><asp:RadioButtonList id="rblControlType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">文本框</asp:ListItem><asp:ListItem Value="1">下拉框</asp:ListItem><asp:ListItem Value="2">单选框</asp:ListItem><asp:ListItem Value="3">复选框</asp:ListItem></asp:RadioButtonList></td></tr>
  </table>
  <asp:Button id="btnInsert" runat="server" Text="新增" /> <asp:Button id="btnUpdate" runat="server" Text="修改" />
  <asp:Button id="Button1" runat="server" Text="删除" /> <asp:Button id="btnCancel" runat="server" Text="返回" />
</form>
</body>
</html>
