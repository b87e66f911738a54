<%@ Page Language="C#" Inherits="Dalvato.Go.Presentation.Web.Settings.RecipientsValidationPopup" MasterPageFile="~/WorkingArea.master" %>
<%@ Register TagPrefix="generalmessage" TagName="GeneralMessage" Src="~/UC/GeneralMessage.ascx" %>
<%@ Register TagPrefix="pagetitle" TagName="PageTitle" Src="~/UC/PageTitle.ascx" %>
<%@ Register TagPrefix="singlerecipient" TagName="RecipientsValidationPopup_UcSingleRecipient" Src="~/Settings/RecipientsValidationPopup_UcSingleRecipient.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ToolbarArea" runat="server">
  <asp:Label ID="LabelWaitMessage" runat="server" />
  <asp:LinkButton ID="ilbClose" CssClass="watPopupClose" OnClick="ilbClose_Click" runat="server" />
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentArea" runat="server">
  <asp:Literal ID="LiteralJsStartupData" runat="server" />
  <asp:Literal ID="javaScriptPlaceHolder" runat="server" />
  <asp:Literal ID="jsPlaceHolder" runat="server" />
  <asp:Literal ID="literalBoxRecipientsValidation" runat="server" />
  <generalmessage:GeneralMessage ID="GeneralMessage1" runat="server" />
  <singlerecipient:RecipientsValidationPopup_UcSingleRecipient ID="SingleRecipientValidator1" runat="server" />
  <singlerecipient:RecipientsValidationPopup_UcSingleRecipient ID="SingleRecipientValidator2" runat="server" />
  <singlerecipient:RecipientsValidationPopup_UcSingleRecipient ID="SingleRecipientValidator3" runat="server" />
  <singlerecipient:RecipientsValidationPopup_UcSingleRecipient ID="SingleRecipientValidator4" runat="server" />
  <singlerecipient:RecipientsValidationPopup_UcSingleRecipient ID="SingleRecipientValidator5" runat="server" />
  <singlerecipient:RecipientsValidationPopup_UcSingleRecipient ID="SingleRecipientValidator6" runat="server" />
  <singlerecipient:RecipientsValidationPopup_UcSingleRecipient ID="SingleRecipientValidator7" runat="server" />
  <singlerecipient:RecipientsValidationPopup_UcSingleRecipient ID="SingleRecipientValidator8" runat="server" />
</asp:Content>
<asp:Content ID="Content5" ContentPlaceHolderID="PageTitleArea" runat="server">
  <pagetitle:PageTitle ID="PageTitle1" runat="server" />
</asp:Content>
