<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web2004.BomFormTwo" %>
<%@ Register TagPrefix="uc1" TagName="UCButtonList" Src="~/UCButtonList.ascx" %>
<%@ Register TagPrefix="uc1" TagName="BomItemControl" Src="~/BomItemControl.ascx" %>
<%@ Register TagPrefix="uc1" TagName="UCteCPDA" Src="~/UCteCPDA.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
  <asp:Label id="lblCaption" runat="server" Text="BOM单制定--列表" />
  <table>
    <tr>
      <td><asp:CheckBox id="ckb3" runat="server" Text="客户" /></td><td><asp:TextBox id="txt3" runat="server" /></td>
      <td><asp:CheckBox id="ckb4" runat="server" Text="成品编号/简称" /></td><td><asp:TextBox id="txt4" runat="server" /></td>
      <td><asp:CheckBox id="ckbLJ" runat="server" Text="零件编号/简称" /></td><td><asp:TextBox id="txtLJ" runat="server" /></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ckbSJRY" runat="server" Text="设计人员" /></td><td><asp:TextBox id="txtSJRY" runat="server" /></td>
      <td><asp:CheckBox id="ckbSJRQ" runat="server" Text="设计日期" /></td><td><asp:TextBox id="txtSJRQ" runat="server" /></td>
      <td>状态</td><td><asp:DropDownList id="ddlZT" runat="server">
        <asp:ListItem Value="0" Text="未审核" Selected="True" />
        <asp:ListItem Value="1" Text="已审核" />
        <asp:ListItem Value="2" Text="全部" />
      </asp:DropDownList></td>
    </tr>
    <tr>
      <td><asp:CheckBox id="ckbSHRY" runat="server" Text="审核人员" /></td><td><asp:TextBox id="txtSHRY" runat="server" /></td>
      <td><asp:CheckBox id="ckbCheckDate" runat="server" Text="审核日期" /></td><td><asp:TextBox id="txtCheckDate" runat="server" /></td>
      <td colspan="2"><asp:Button id="btnSearch" runat="server" Text="查找" /></td>
    </tr>
  </table>
  <asp:DataGrid id="dgd" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
    <Columns>
      <asp:BoundColumn DataField="nBOMZDID" HeaderText="编号" />
      <asp:ButtonColumn DataTextField="sCPBH" HeaderText="成品编号" CommandName="Select" />
      <asp:BoundColumn DataField="sCPJC" HeaderText="成品简称" />
      <asp:BoundColumn DataField="sKHJC" HeaderText="客户" />
      <asp:BoundColumn DataField="sSJRY" HeaderText="设计人员" />
      <asp:BoundColumn DataField="dtSJRQ" HeaderText="设计日期" DataFormatString="{0:d}" />
      <asp:BoundColumn DataField="sSHRY" HeaderText="审核人员" />
      <asp:BoundColumn DataField="sSHRQ" HeaderText="审核日期" />
      <asp:BoundColumn DataField="sBBH" HeaderText="版本号" />
      <asp:BoundColumn DataField="ZWSM" HeaderText="状态" />
      <asp:BoundColumn DataField="nBOMZT" HeaderText="状态码" />
    </Columns>
  </asp:DataGrid>
  <asp:Label id="lblDetailCaption" runat="server" Text="BOM单制定--明细" /> <asp:Label id="txtStatus" runat="server" Visible="False" />
  <asp:Label id="lblDetail" runat="server" />
  <table>
    <tr><td><asp:Label id="Label2" runat="server" Text="成品编号" /></td>
        <td><asp:TextBox id="sCPBH" runat="server" AutoPostBack="True" /> <asp:LinkButton id="lbtnCPBH" runat="server" Text="选择成品" CausesValidation="False" /></td></tr>
    <tr><td><asp:Label id="label1" runat="server" Text="客户" /></td><td><asp:TextBox id="sKHJC" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label7" runat="server" Text="版本号" /></td><td><asp:TextBox id="sBBH" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label3" runat="server" Text="设计人员" /></td><td><asp:TextBox id="sSJRY" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label4" runat="server" Text="设计日期" /></td><td><asp:TextBox id="dtSJRQ" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label5" runat="server" Text="审核人员" /></td><td><asp:TextBox id="sSHRY" runat="server" /></td></tr>
    <tr><td><asp:Label id="Label6" runat="server" Text="审核日期" /></td><td><asp:TextBox id="sSHRQ" runat="server" /></td></tr>
    <tr><td>备注</td><td><asp:TextBox id="sBZ" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
    <tr><td><asp:Label id="Label8" runat="server" Text="结构图" /></td>
        <td><asp:TextBox id="sCPJGT" runat="server" /> <input type="file" id="myFile" runat="server" />
          <asp:Button id="btnUploadFile" runat="server" Text="上传" /> <asp:Button id="btnViewFile" runat="server" Text="查看结构图" /></td></tr>
  </table>
  <asp:Table id="tbInVisable" runat="server" Visible="False">
    <asp:TableRow>
      <asp:TableCell><asp:TextBox id="nBOMZDID" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nBOMZT" runat="server" Text="0" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="sYHID" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="dtXTSJ" runat="server" /></asp:TableCell>
      <asp:TableCell><asp:TextBox id="nZDBB" runat="server" Text="0" /></asp:TableCell>
    </asp:TableRow>
  </asp:Table>
  <uc1:UCButtonList id="myUCButtonList" runat="server" />
  <asp:Button id="btnDYWLQD" runat="server" Text="定义物料清单" />
  <asp:Button id="btnBOMCOPY" runat="server" Text="复制BOM单" />
  <uc1:UCteCPDA id="UCteCPDA1" runat="server" Visible="False" />
  <uc1:BomItemControl id="UCteBOMLJDY1" runat="server" Visible="False" />
  <asp:TextBox id="txtTableName" runat="server" Visible="False" Text="teBOMZB" />
  <asp:TextBox id="txtPageIndex" runat="server" Visible="False" Text="0" />
  <asp:TextBox id="txtItemIndex" runat="server" Visible="False" Text="0" />
</form>
</body>
</html>
