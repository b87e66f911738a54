<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.UC.SettingsAutoText" %>
<asp:Image ID="iconRestart" runat="server" />
<asp:Literal ID="litTitle" runat="server" />
<asp:TextBox ID="textBox" runat="server" />
<asp:Literal ID="litRange" runat="server" />
<asp:Literal ID="cbCaption" runat="server" />
<asp:CheckBox ID="cbAutoComplete" runat="server" />
<asp:Literal ID="litValidation" runat="server" />
