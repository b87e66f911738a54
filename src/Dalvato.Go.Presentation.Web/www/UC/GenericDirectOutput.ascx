<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.GenericDirectOutput" %>
<asp:Literal ID="litOutput" runat="server" />
