<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.GenericGrid" %>
<asp:Literal ID="litOutput" runat="server" />
