<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.GenericTextBox" %>
<asp:Literal ID="litOutput" runat="server" />
