<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.MediaStatus" %>
<asp:Image ID="mediumImage" runat="server" />
<asp:Literal ID="mediumType" runat="server" />
<asp:Literal ID="mediumName" runat="server" />
<asp:Image ID="mediumStatus" runat="server" />
