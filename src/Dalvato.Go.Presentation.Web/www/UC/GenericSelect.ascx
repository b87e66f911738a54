<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.GenericSelect" %>
<asp:Literal ID="litOutput" runat="server" />
