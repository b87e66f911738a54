<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.SettingsDropDownList" %>
<asp:Image ID="iconRestart" runat="server" />
<asp:Literal ID="litTitle" runat="server" />
<asp:DropDownList ID="ddlId" runat="server" />
