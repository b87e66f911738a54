<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.SettingsTimeSpan" %>
<asp:Image ID="iconRestart" runat="server" />
<asp:Literal ID="litTitle" runat="server" />
<asp:TextBox ID="textBox" runat="server" />
<asp:Literal ID="litRange" runat="server" />
<asp:Literal ID="litValidation" runat="server" />
