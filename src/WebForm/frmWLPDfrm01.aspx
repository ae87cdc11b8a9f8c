<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.stWLPDfrm01" %>
<%@ Register TagPrefix="uc1" TagName="MaterialPickerControl" Src="~/MaterialPickerControl.ascx" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label1" runat="server" Text="原料盘点" />
  <table>
    <tr>
      <td><asp:CheckBox id="CheckBox1" runat="server" Text="编号/简称" /></td><td><asp:TextBox id="txtPartNO" runat="server" /></td>
      <td><asp:CheckBox id="CheckBox2" runat="server" Text="盘点日期" /></td><td><asp:TextBox id="txtDate" runat="server" /></td>
      <td><asp:CheckBox id="CheckBox3" runat="server" Text="物料员" /></td><td><asp:DropDownList id="ddlMaterialerCode" runat="server" /></td>
      <td><asp:CheckBox id="CheckBox4" runat="server" Text="类别" /></td><td><asp:DropDownList id="ddlClass" runat="server" /></td>
      <td><asp:CheckBox id="ckbHCBH" runat="server" Text="仓库" /></td><td><asp:DropDownList id="ddlHCBH" runat="server" /></td>
      <td><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nPDBID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sWLBH" HeaderText="编号" CommandName="Select" />
      <asp:BoundColumn DataField="sYLJC" HeaderText="简称" />
      <asp:BoundColumn DataField="sKCDW" HeaderText="单位" />
      <asp:BoundColumn DataField="sHCBH" HeaderText="仓库" />
      <asp:BoundColumn DataField="dlPDSL" HeaderText="盘点数量" />
      <asp:BoundColumn DataField="dlKCSL" HeaderText="账面数量" />
      <asp:BoundColumn DataField="dtPDRQ" HeaderText="盘点日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sWLY" HeaderText="盘点人" />
      <asp:BoundColumn DataField="sSHRQ" HeaderText="计算日期" />
    </Columns>
  </asp:DataGrid>
  <table>
    <tr>
      <td><asp:Label id="Label4" runat="server" Text="编号" /></td>
      <td><asp:TextBox id="sWLBH" runat="server" /> <asp:LinkButton id="lbtnWYBH" runat="server" Text="选择" /></td>
      <td><asp:Label id="Label5" runat="server" Text="仓库" /></td><td><asp:DropDownList id="sHCBH" runat="server" /></td>
      <td><asp:Label id="Label6" runat="server" Text="盘点数量" /></td><td><asp:TextBox id="dlPDSL" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label7" runat="server" Text="盘点日期" /></td><td><asp:TextBox id="dtPDRQ" runat="server" /></td>
      <td><asp:Label id="Label8" runat="server" Text="盘点人" /></td><td><asp:TextBox id="sWLY" runat="server" /></td>
      <td><asp:Label id="Label10" runat="server" Text="账面数量" /></td><td><asp:TextBox id="dlKCSL" runat="server" ReadOnly="True" /></td>
    </tr>
    <tr>
      <td>审核人员</td><td><asp:TextBox id="sSHRY" runat="server" ReadOnly="True" /></td>
      <td>计算日期</td><td><asp:TextBox id="sSHRQ" runat="server" ReadOnly="True" /></td>
      <td colspan="2"><asp:LinkButton id="lbtnKSSR" runat="server" Text="快速输入" /></td>
    </tr>
  </table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <uc1:MaterialPickerControl id="UCteYCLDA1" runat="server" Visible="False" />
  <table>
    <tr>
      <td><asp:Label id="Label2" runat="server" Text="页号" /></td><td><asp:TextBox id="txtPageNO" runat="server" Text="1" /></td>
      <td><asp:Label id="Label3" runat="server" Text="每页行数" /></td><td><asp:TextBox id="txtLines" runat="server" Text="30" /></td>
      <td><asp:Button id="Button1" runat="server" Text="盘点表" /> <asp:Button id="btnPrint" runat="server" Text="打印" />
        <asp:Button id="Button3" runat="server" Text="导出库存" /> <asp:Button id="btnExport" runat="server" Text="导出盘点" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label13" runat="server" Text="计算日期" /></td><td><asp:TextBox id="txtYear" runat="server" /></td>
      <td colspan="2"><asp:Button id="btnPDJS" runat="server" Text="盘点计算" /> <asp:Button id="btnAdjuestInit" runat="server" Text="初始化" /></td>
    </tr>
  </table>
  <asp:TextBox id="nPDBID" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="nWLLB" runat="server" Visible="False" />
  <asp:TextBox id="sYHID" runat="server" Visible="False" />
  <asp:TextBox id="dtXTSJ" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="stWLPDB" />
  <asp:ImageButton id="ImageButton1" runat="server" Visible="False" />
  <asp:TextBox id="TextBox4" runat="server" Visible="False" />
  <asp:TextBox id="TextBox7" runat="server" Visible="False" />
  <asp:TextBox id="TextBox8" runat="server" Visible="False" />
  <asp:TextBox id="TextBox9" runat="server" Visible="False" />
</form>
</body>
</html>
