<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.SettingsNeedRestartLegend" %>
<asp:Image ID="iconRestart" runat="server" />
<asp:Literal ID="litMessage" runat="server" />
