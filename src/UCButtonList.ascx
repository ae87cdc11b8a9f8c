<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web2004.UCButtonList" %>
<asp:Button id="ibtInsert" runat="server" Text="新增" />
<asp:Button id="ibtUpdate" runat="server" Text="修改" />
<asp:Button id="ibtDelete" runat="server" Text="删除" />
<asp:Button id="ibtSave" runat="server" Text="保存" Visible="False" />
<asp:Button id="ibtCancel" runat="server" Text="取消" Visible="False" />
<asp:Label id="lblStatus" runat="server" />
