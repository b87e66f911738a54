<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.GenericContainer" %>
<asp:Literal ID="litOutput" runat="server" />
