<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.UC_MessageControl" %>
<asp:Panel ID="boxCustomMessage" runat="server" CssClass="boxCustomMessage">
    <h2><asp:Literal ID="lblTitle" runat="server" /></h2>
    <h3><asp:Literal ID="lblSubtitle" runat="server" /></h3>
    <p><asp:Literal ID="lblDet1" runat="server" /></p>
    <p><asp:Literal ID="lblDet2" runat="server" /></p>
    <p><asp:Literal ID="lblDet3" runat="server" /></p>
</asp:Panel>
