<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.GeneralMessage" %>
<asp:Literal ID="litMessage" runat="server" />
