<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.GenericLiteral" %>
<asp:Literal ID="litOutput" runat="server" />
