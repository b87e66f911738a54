<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.SySmartElement" %>
<asp:Literal ID="litDivOpen" runat="server" /><asp:Literal ID="litImg" runat="server" /><asp:Literal ID="lblInfo" runat="server" /><asp:Literal ID="litDes" runat="server" /><asp:Literal ID="litDivClose" runat="server" />
