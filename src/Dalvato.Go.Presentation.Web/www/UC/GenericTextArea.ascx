<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.GenericTextArea" %>
<asp:Literal ID="litOutput" runat="server" />
