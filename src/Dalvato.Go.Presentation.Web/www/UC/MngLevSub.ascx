<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.MngLevSub" %>
<asp:Literal ID="litMenuItem" runat="server" />
