<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.GenericClientServerConnector" %>
<asp:Literal ID="litOutput" runat="server" />
