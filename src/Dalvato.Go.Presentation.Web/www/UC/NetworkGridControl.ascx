<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.NetworkGridControl" %>
<asp:Literal ID="litGrid" runat="server" />
