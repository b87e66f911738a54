namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class RecipientsValidationPopup
    {
        protected global::System.Web.UI.WebControls.Content Content1;

        protected global::System.Web.UI.WebControls.Label LabelWaitMessage;

        protected global::System.Web.UI.WebControls.LinkButton ilbClose;

        protected global::System.Web.UI.WebControls.Content Content3;

        protected global::System.Web.UI.WebControls.Literal LiteralJsStartupData;

        protected global::System.Web.UI.WebControls.Literal javaScriptPlaceHolder;

        protected global::System.Web.UI.WebControls.Literal jsPlaceHolder;

        protected global::System.Web.UI.WebControls.Literal literalBoxRecipientsValidation;

        protected global::Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;

        protected global::Dalvato.Go.Presentation.Web.Settings.RecipientsValidationPopup_UcSingleRecipient SingleRecipientValidator1;

        protected global::Dalvato.Go.Presentation.Web.Settings.RecipientsValidationPopup_UcSingleRecipient SingleRecipientValidator2;

        protected global::Dalvato.Go.Presentation.Web.Settings.RecipientsValidationPopup_UcSingleRecipient SingleRecipientValidator3;

        protected global::Dalvato.Go.Presentation.Web.Settings.RecipientsValidationPopup_UcSingleRecipient SingleRecipientValidator4;

        protected global::Dalvato.Go.Presentation.Web.Settings.RecipientsValidationPopup_UcSingleRecipient SingleRecipientValidator5;

        protected global::Dalvato.Go.Presentation.Web.Settings.RecipientsValidationPopup_UcSingleRecipient SingleRecipientValidator6;

        protected global::Dalvato.Go.Presentation.Web.Settings.RecipientsValidationPopup_UcSingleRecipient SingleRecipientValidator7;

        protected global::Dalvato.Go.Presentation.Web.Settings.RecipientsValidationPopup_UcSingleRecipient SingleRecipientValidator8;

        protected global::System.Web.UI.WebControls.Content Content5;

        protected global::Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
    }
}
