<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.RecipientsValidationPopup" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="recipientsvalidationpopup_ucsinglerecipient" TagName="RecipientsValidationPopup_UcSingleRecipient" Src="~/Settings/RecipientsValidationPopup_UcSingleRecipient.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
  <asp:Label runat="server" />
  <asp:LinkButton runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <asp:Literal runat="server" />
  <asp:Literal runat="server" />
  <asp:Literal runat="server" />
  <asp:Literal runat="server" />
  <generalmessage:GeneralMessage runat="server" />
  <recipientsvalidationpopup_ucsinglerecipient:RecipientsValidationPopup_UcSingleRecipient runat="server" />
  <recipientsvalidationpopup_ucsinglerecipient:RecipientsValidationPopup_UcSingleRecipient runat="server" />
  <recipientsvalidationpopup_ucsinglerecipient:RecipientsValidationPopup_UcSingleRecipient runat="server" />
  <recipientsvalidationpopup_ucsinglerecipient:RecipientsValidationPopup_UcSingleRecipient runat="server" />
  <recipientsvalidationpopup_ucsinglerecipient:RecipientsValidationPopup_UcSingleRecipient runat="server" />
  <recipientsvalidationpopup_ucsinglerecipient:RecipientsValidationPopup_UcSingleRecipient runat="server" />
  <recipientsvalidationpopup_ucsinglerecipient:RecipientsValidationPopup_UcSingleRecipient runat="server" />
  <recipientsvalidationpopup_ucsinglerecipient:RecipientsValidationPopup_UcSingleRecipient runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle runat="server" />
</asp:Content>
