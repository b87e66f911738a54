<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.GeneralMessageServiceNeedRestart" %>
<asp:Literal ID="litJsStartupParameters" runat="server" />
<asp:Literal ID="litMessage" runat="server" />
