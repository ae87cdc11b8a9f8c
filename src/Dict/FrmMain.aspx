<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.FrmMain" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>代码生成</title></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="lb_ModuleName" runat="server" Text="模块" />
  <asp:DropDownList id="ddlModule" runat="server" AutoPostBack="True"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="sy">系统</asp:ListItem><asp:ListItem Value="te">工程</asp:ListItem><asp:ListItem Value="sm">销售</asp:ListItem><asp:ListItem Value="pu">采购</asp:ListItem><asp:ListItem Value="st">库存</asp:ListItem><asp:ListItem Value="pr">生产</asp:ListItem><asp:ListItem Value="ac">财务</asp:ListItem></asp:DropDownList>
  <asp:Label id="lb_TableName" runat="server" Text="表" />
  <asp:DropDownList id="dropTables" runat="server" />
  <asp:Button id="btnConn" runat="server" Text="刷新表" /><br>
  <asp:Button id="btnDetailFile" runat="server" Text="Detail 类" />
  <asp:Button id="btnDBFile" runat="server" Text="DB 类" />
  <asp:Button id="btnCreateTable" runat="server" Text="建表" />
  <asp:Button id="btnStoreProc_Ins" runat="server" Text="新增过程" />
  <asp:Button id="btnStoreProc_Del" runat="server" Text="删除过程" />
  <asp:Button id="btnStoreProc_Update" runat="server" Text="修改过程" />
  <asp:Button id="btnStoreProc_GetDetail" runat="server" Text="明细过程" /><br>
  <asp:TextBox id="txtTableName" runat="server" /> <asp:Button id="Button1" runat="server" Text="字典数据" />
  <asp:Button id="btnGetMenuData" runat="server" Text="菜单数据" />
  <asp:Button id="btnGetSysOpData" runat="server" Text="功能数据" /><br>
  <asp:ListBox id="lstTable" runat="server" Rows="4"><asp:ListItem>A_Modules</asp:ListItem><asp:ListItem>A_MenuDictionary</asp:ListItem><asp:ListItem>A_SystemOperate</asp:ListItem><asp:ListItem>A_ErrorInformations</asp:ListItem><asp:ListItem>syBMGZB</asp:ListItem><asp:ListItem>A_RunTimeParameter</asp:ListItem></asp:ListBox>
  <asp:Button id="btnSysdata" runat="server" Text="系统数据" />
  <asp:TextBox id="TextBox2" runat="server" /> <asp:Button id="Button2" runat="server" Text="表数据" />
  <asp:TextBox id="TextBox1" runat="server" Visible="False" /><br>
  <asp:TextBox id="txtCode" runat="server" TextMode="MultiLine" Rows="20" Columns="110" /><br>
  <asp:Button id="btnExec" runat="server" Text="执行" />
  <asp:Button id="btnClipBoard" runat="server" Text="数据字典" />
  <asp:Button id="btnMenu" runat="server" Text="菜单维护" />
</form>
</body>
</html>
