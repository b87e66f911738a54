<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.GenericCheckBox" %>
<asp:Literal ID="litOutput" runat="server" />
