<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.GenericLink" %>
<asp:Literal ID="litOutput" runat="server" />
