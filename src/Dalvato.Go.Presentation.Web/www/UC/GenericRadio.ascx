<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.GenericRadio" %>
<asp:Literal ID="litOutput" runat="server" />
