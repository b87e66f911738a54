/*
 * Shows one recipient's address and validation state and lets the user request a new validation
 * code or submit one. SetData fills the labels and remembers the validation type, which the submit
 * handler later passes to RoutingFacade. Both button handlers report their outcome only through
 * the two events, leaving any follow-up to the hosting page.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.Supervisor;    

namespace Dalvato.Go.Presentation.Web.Settings
{
    /// <summary>
    /// Validation wizard page (invoked from the emails/sms management panel) 
    /// </summary>
    public class RecipientsValidationPopup_UcSingleRecipient : WebUserControl
    {
        /// <summary>
        /// Set only by SetData and read by the submit handler, so SetData must run on this instance
        /// before a code is submitted.
        /// </summary>
        RecipientValidationType _validationType;

        protected Panel PanelVisibility;
        protected Label labelRecipientToValidate;
        protected Label labelRecipientValidationStatus;
        protected Button buttonGenerateAndSendNewValidationCode;
        protected TextBox textBoxValidationCode;
        protected Button buttonSubmitValidationCode;

        /// <summary>
        /// Raised with the result of each code check; the control itself does not change its
        /// display.
        /// </summary>
        public event Action<Boolean> CodeVerificationAttemptEvent;
        public event Action<ActionResult> VerificationMailSendAttemptEvent;

        #region public methods

        public void SetData(RecipientValidation v)
        {
            labelRecipientToValidate.Text = v.Value;
            _validationType = v.Type;
            String stateDesciption;
            // Validated and ValidatedThenFailed have their own texts; every other state shows the
            // never-validated text.
            switch (v.State)
            {
                case ValidationState.Validated:             stateDesciption = Go.Constants.DictionaryConstants.RecipientsValidationMessageValidated[CultureCode]; break;
                case ValidationState.ValidatedThenFailed:   stateDesciption = Go.Constants.DictionaryConstants.RecipientsValidationMessageValidatedThenFailed[CultureCode]; break;
                default:                                    stateDesciption = Go.Constants.DictionaryConstants.RecipientsValidationMessageNeverValidated[CultureCode]; break;
            }   
            labelRecipientValidationStatus.Text = stateDesciption;
        }

        public void SetVisibility(Boolean isVisible)
        {
            PanelVisibility.Visible = isVisible; 
        }

        #endregion
        #region private methods

        #endregion
        #region handlers

        protected void buttonGenerateAndSendNewValidationCode_Click(Object sender, EventArgs e)
        {
            String routeText = labelRecipientToValidate.Text;
            // The route is rebuilt from the label text, and a route whose validation type is null
            // is sent with None.
            SimplifiedRouting route = new SimplifiedRouting(routeText);
            ActionResult result = RoutingFacade.SendValidationMessage(routeText, route.ValidationType ?? RecipientValidationType.None, CultureInfo);

            // With no subscriber the send result is dropped.
            if (VerificationMailSendAttemptEvent != null) VerificationMailSendAttemptEvent(result);
        }

        protected void buttonSubmitValidationCode_Click(Object sender, EventArgs e)
        {
            String address = labelRecipientToValidate.Text;
            String code = textBoxValidationCode.Text;
            Boolean result = RoutingFacade.VerifyValidationMessage(code, address, _validationType);
            // The entered code is cleared whatever the result, and subscribers get only true or
            // false.
            textBoxValidationCode.Text = "";
            if (CodeVerificationAttemptEvent != null) CodeVerificationAttemptEvent(result);
        }

        protected void Page_Init(Object sender, EventArgs e)
        {
        }

        protected void Page_Load(Object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
            }

            // Labels are set on every load, postbacks included, so the button texts follow the
            // current culture.
            SetLabels();
            SetImages();
        }

        #endregion

        #region control methods
        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            buttonGenerateAndSendNewValidationCode.Text = Go.Constants.DictionaryConstants.RecipientsValidationSendNewCode[CultureCode];
            buttonSubmitValidationCode.Text = Go.Constants.DictionaryConstants.RecipientsValidationSubmitCode[CultureCode];
        }

        #endregion
    }
}
