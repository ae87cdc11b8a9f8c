<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.UCFoot" %>
<asp:Panel id="pnlFoot" runat="server">
  <asp:Label id="lblFootText" runat="server" /> <asp:Label id="Label2" runat="server" />
  <asp:HyperLink id="hplHomepage" runat="server" NavigateUrl="WebForm/Homepage.aspx" Target="MainFrame">工作主页</asp:HyperLink>
  <asp:LinkButton id="lbtnVisible" runat="server">隐藏菜单树</asp:LinkButton>
</asp:Panel>
