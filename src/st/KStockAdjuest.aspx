<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.KStockAdjuest" %>
<%@ Register TagPrefix="uc1" TagName="MaterialPickerControl" Src="~/MaterialPickerControl.ascx" %>
<%@ Register TagPrefix="uc1" TagName="UCteCPDA" Src="~/UCteCPDA.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server">
  <asp:Label id="Label2" runat="server" Text="盘点快速输入" />
  <table>
    <tr>
      <td><asp:Label id="Label3" runat="server" Text="仓库" /></td><td><asp:DropDownList id="ddlWarehouse" runat="server" /></td>
      <td><asp:Label id="Label4" runat="server" Text="盘点日期" /></td><td><asp:TextBox id="txtAdjuestDate" runat="server" /></td>
      <td><asp:Label id="Label5" runat="server" Text="盘点人" /></td><td><asp:TextBox id="txtAdjuestMan" runat="server" /></td>
      <td><asp:LinkButton id="lbtn" runat="server" Text="修改" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label9" runat="server" Text="物料编号" /></td>
      <td><asp:TextBox id="TextBox1" runat="server" AutoPostBack="True" /> <asp:LinkButton id="LinkButton1" runat="server" Text="选择" /></td>
      <td><asp:Label id="Label1" runat="server" Text="名称" /></td><td><asp:Label id="lblPartName" runat="server" /></td>
      <td><asp:Label id="Label6" runat="server" Text="单价" /></td><td><asp:TextBox id="Textbox2" runat="server" Text="0" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label11" runat="server" Text="盘点数量" /></td><td><asp:TextBox id="txtLast" runat="server" AutoPostBack="True" /></td>
    </tr>
    <tr>
      <td><asp:Label id="Label7" runat="server" Text="（前次录入）物料编号" /></td><td><asp:TextBox id="Textbox3" runat="server" ReadOnly="True" /></td>
      <td><asp:Label id="Label8" runat="server" Text="（前次录入）盘点数量" /></td><td><asp:TextBox id="Textbox5" runat="server" ReadOnly="True" /></td>
      <td><asp:Label id="Label10" runat="server" Text="（前次录入）单价" /></td><td><asp:TextBox id="Textbox4" runat="server" ReadOnly="True" /></td>
    </tr>
  </table>
  <uc1:MaterialPickerControl id="UCteYCLDA1" runat="server" Visible="False" />
  <uc1:UCteCPDA id="UCteCPDA1" runat="server" Visible="False" />
  <asp:TextBox id="txtID" runat="server" Visible="False" Text="1" />
  <asp:TextBox id="txtMasterID" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
