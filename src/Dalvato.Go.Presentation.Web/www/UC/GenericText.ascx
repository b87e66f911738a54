<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.GenericText" %>
<asp:Literal ID="litOutput" runat="server" />
