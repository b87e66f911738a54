<%@ Control Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.RecipientsValidationPopup_UcSingleRecipient" %>
<asp:Panel ID="PanelVisibility" runat="server">
  <asp:Label ID="labelRecipientToValidate" runat="server" />
  <asp:Label ID="labelRecipientValidationStatus" runat="server" />
  <asp:Button ID="buttonGenerateAndSendNewValidationCode" OnClientClick="setSendCode(this)" CssClass="sendValidationButton" OnClick="buttonGenerateAndSendNewValidationCode_Click" runat="server" />
  <asp:TextBox ID="textBoxValidationCode" CssClass="inputValidationCode" runat="server" />
  <asp:Button ID="buttonSubmitValidationCode" OnClick="buttonSubmitValidationCode_Click" runat="server" />
</asp:Panel>
