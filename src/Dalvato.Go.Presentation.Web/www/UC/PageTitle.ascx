<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.PageTitle" %>
<asp:Literal ID="litHtml" runat="server" />
