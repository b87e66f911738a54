/*
 * A user control that validates one recipient. SetData fills the recipient label, the status label
 * and the stored validation type. Each button posts through the hosting page to the
 * settings-alarms recipients-validation actions: one sends a new code for the recipient, the other
 * verifies a typed code. Each post raises its own event with the returned result, so the parent
 * decides what to show.
 */
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Recipients;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.CustomControls;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class RecipientsValidationPopup_UcSingleRecipient : WebUserControl
    {
        /// <summary>
        /// A plain field, so it holds the type only in a request where SetData ran. Without that, a
        /// submit sends the enum's default value.
        /// </summary>
        private RecipientValidationType _validationType;
        protected Panel PanelVisibility;
        protected Label labelRecipientToValidate;
        protected Label labelRecipientValidationStatus;
        protected Button buttonGenerateAndSendNewValidationCode;
        protected Label labelPleaseWait;
        protected TextBox textBoxValidationCode;
        protected Button buttonSubmitValidationCode;
        public void SetData(RecipientValidationDto v)
        {
            labelRecipientToValidate.Text = v.Value;
            // The DTO's numeric type is cast to the enum here, and back to int when verifying.
            _validationType = (RecipientValidationType)v.Type;
            labelRecipientValidationStatus.Text = v.StateDescription;
        }
        public void SetVisibility(bool isVisible)
        {
            PanelVisibility.Visible = isVisible;
        }
        protected void buttonGenerateAndSendNewValidationCode_Click(object sender, EventArgs e)
        {
            var param = labelRecipientToValidate.Text;

            // The hosting page must be a BaseWebPage or the cast throws. The label text is the
            // whole request body.
            var ret = ((BaseWebPage)Page).Post<string, ActionResultDto>(param, "settings-alarms", "actions", "recipients-validation",
                "send-code").Data;

            // Raised only if a handler is attached, passing the response result unchanged.
            VerificationMailSendAttemptEvent?.Invoke(ret.Result);
        }
        protected void buttonSubmitValidationCode_Click(object sender, EventArgs e)
        {
            var recipient = labelRecipientToValidate.Text;
            var validationCode = textBoxValidationCode.Text;
            var validationType = (int)_validationType;

            var param = new RecipientsValidationVerifyDto()
            {
                Recipient = recipient,
                ValidationCode = validationCode,
                ValidationType = validationType
            };

            var ret = ((BaseWebPage)Page).Post<RecipientsValidationVerifyDto, ActionResultDto>(param, 
                "settings-alarms", "actions", "recipients-validation", "verify-code").Data;

            // Cleared whatever the result, so a retry needs the code typed again.
            textBoxValidationCode.Text = "";

            if (CodeVerificationAttemptEvent != null)
                CodeVerificationAttemptEvent(ret.Result);

        }
        protected void Page_Init(object sender, EventArgs e)
        {
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every load, postbacks included, so texts follow the current CultureCode.
            SetLabels();
            SetImages();
        }
        protected override void SetImages()
        {
        }
        protected override void SetLabels()
        {
            buttonGenerateAndSendNewValidationCode.Text = SanitizationHelper.Sanitize(DictionaryConstants.RecipientsValidationSendNewCode[CultureCode]);
            buttonSubmitValidationCode.Text = SanitizationHelper.Sanitize(DictionaryConstants.RecipientsValidationSubmitCode[CultureCode]);
            // Joins two sanitized dictionary entries with a space.
            labelPleaseWait.Text = SanitizationHelper.Sanitize(DictionaryConstants.Sending[CultureCode]) + " " +
                                   SanitizationHelper.Sanitize(DictionaryConstants.PleaseWait[CultureCode]);
        }

        public event Action<ActionResultDto> CodeVerificationAttemptEvent;
        public event Action<ActionResultDto> VerificationMailSendAttemptEvent;

    }
}
