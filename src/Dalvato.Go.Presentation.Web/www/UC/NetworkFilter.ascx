<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.NetworkFilter" %>
<asp:Literal ID="litFilter" runat="server" />
