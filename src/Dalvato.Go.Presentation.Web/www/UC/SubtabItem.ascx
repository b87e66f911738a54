<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.SubtabItem" %>
<asp:Literal ID="litMenuItem" runat="server" />
