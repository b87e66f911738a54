<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.SettingsBoolean" %>
<asp:Image ID="iconRestart" runat="server" />
<asp:Literal ID="litTitle" runat="server" />
<asp:CheckBox ID="checkBoxValue" runat="server" />
<asp:Literal ID="litValidation" runat="server" />
