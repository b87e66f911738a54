/*
 * Code-behind of a popup that shows the stored validation state of up to eight recipients and
 * reacts to verification attempts made in its per-recipient controls. Page_Load resolves the
 * recipient string from the request or from session state, wires the eight controls' events, sets
 * labels and fills the controls. LoadData runs again after each verification or code-send event,
 * after the page message has been updated. Two static helpers build the button markup that other
 * pages embed to open this popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class RecipientsValidationPopup : WebPage
    {
        /// <summary>
        /// Used both as the request parameter name and as the session key, so a value from the
        /// request is remembered for later requests to the popup.
        /// </summary>
        private const string SessionAndUrlKeyRecipientsForValidation = @"recipentsForValidation";
        private string _recipientsForValidationString = @"";
        /// <summary>
        /// Holds the eight fixed controls in display order; filled in Page_Load and read by
        /// LoadData, so it must be set before LoadData runs.
        /// </summary>
        private List<RecipientsValidationPopup_UcSingleRecipient> _ucRecipientValidatorList = new List<RecipientsValidationPopup_UcSingleRecipient>(); 

        #region Eventhandlers
        /// <summary>
        /// Registers client script that closes the popup without reloading the parent page.
        /// </summary>
        protected void ilbClose_Click(object sender, EventArgs e)
        {
            UC.PopupGenericFrame.RegisterClosePopupFromServerSideScriptWithoutParentReload(base.ClientScript, GetType());
        }
        #endregion Eventhandlers

        #region Private
        /// <summary>
        /// Binds entry i of the parsed list to control i; with three entries, controls 1 to 3 are
        /// shown and 4 to 8 hidden, and entries past the eighth are never displayed.
        /// </summary>
        private void LoadData()
        {
            if (string.IsNullOrEmpty(_recipientsForValidationString)) return;
            var list = new SimplifiedRoutingList(_recipientsForValidationString);

            for (int i = 0; i < _ucRecipientValidatorList.Count; ++i)
            {
                var control = _ucRecipientValidatorList[i];

                if (i < list.Entries.Count)
                {
                    control.SetVisibility(true);

                    var recipient = list.Entries[i];
                    // An entry without a validation type is skipped: its control stays visible but
                    // gets no SetData call.
                    if (!recipient.ValidationType.HasValue)
                    {
                        DebugHelper.Break();
                        continue;
                    }
                    var validation = RoutingFacade.GetRecipientValidation(recipient.Recipient, recipient.ValidationType.Value);
                    control.SetData(validation);
                }
                else
                {
                    control.SetVisibility(false);
                }
            }
        }
        #endregion Private

        /// <summary>
        /// The popup hides the master page's menu; Master is cast to WorkingArea, so this page
        /// relies on that master.
        /// </summary>
        protected internal override void OnInit(EventArgs e)
        {
            ((WorkingArea)this.Master).MenuVisible(false);
            
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // View state is off, so the controls are rebuilt from the recipient string on every
            // request rather than restored.
            EnableViewState = false;

            // The request value wins; the session copy is only a fallback when the request carries
            // no recipients.
            _recipientsForValidationString = Request[SessionAndUrlKeyRecipientsForValidation] as string;
            if (string.IsNullOrEmpty(_recipientsForValidationString) && Session[SessionAndUrlKeyRecipientsForValidation] != null)
                _recipientsForValidationString = Session[SessionAndUrlKeyRecipientsForValidation].ToString();
            if (string.IsNullOrEmpty(_recipientsForValidationString))
            {
                DebugHelper.Break();
                GeneralMessage1.Visible = true;
                GeneralMessage1.Text = @"No recipients passed to the popup " + _recipientsForValidationString;
            }
            else
            {
                // Stores the resolved string so later requests to the popup find it even without
                // the parameter.
                Session[SessionAndUrlKeyRecipientsForValidation] = _recipientsForValidationString;
            }

            _ucRecipientValidatorList = new List<RecipientsValidationPopup_UcSingleRecipient>
                                            {
                                                SingleRecipientValidator1,
                                                SingleRecipientValidator2,
                                                SingleRecipientValidator3,
                                                SingleRecipientValidator4,
                                                SingleRecipientValidator5,
                                                SingleRecipientValidator6,
                                                SingleRecipientValidator7,
                                                SingleRecipientValidator8
                                            };

            // Subscribes both events on every control; the handlers update the shared page message
            // and reload all controls.
            foreach (var uc in _ucRecipientValidatorList)
            {
                uc.CodeVerificationAttemptEvent += Uc_CodeVerificationAttemptEvent;
                uc.VerificationMailSendAttemptEvent += Uc_VerificationMailSendAttemptEvent;
            }

            SetLabels();
            SetImages();
            // Runs last, after the control list exists and the string is resolved; it returns at
            // once when no recipients were found.
            LoadData();
        }

        protected override void SetImages()
        {
            
        }

        protected override void SetLabels()
        {
            LabelWaitMessage.Text = Translate(1177);
            ilbClose.Text = Translate(DictionaryConstants.CLOSE);
            literalBoxRecipientsValidation.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.EMAIL_RECIPIENTS));
        }

        protected override void SetTitle()
        {
            
        }

        #region Static 
        /// <summary>
        /// Builds markup for a caller page: a right-floated button with a fixed id whose label is
        /// the translated, sanitized open-popup text followed by an ellipsis.
        /// </summary>
        public static string GenerateMailValidationHtmlButton_ForCallerPage(WebPage page)
        {
            string id = @"ValidateMailRecipientsButton";
            string value = SanitizationHelper.Sanitize(page.Translate(DictionaryConstants.RecipientsValidationOpenPopup));
            var btn = @"<input type='button' id='" + id + @"' value='" + value + @"…' style='float:right' />";
            return btn;
        }

        public static string GeneratePhoneValidationHtmlButton_ForCallerPage(WebPage page)
        {
            string id = @"ValidatePhoneRecipientsButton";
            string value = SanitizationHelper.Sanitize(page.Translate(DictionaryConstants.RecipientsValidationOpenPopup));
            var btn = @"<input type='button' id='" + id + @"' value='" + value + @"…' style='float:right' />";
            return btn;
        }

        #endregion Static

        /// <summary>
        /// A correct code shows the verified message; a wrong one switches the message to the Stop
        /// style. LoadData then refreshes every control.
        /// </summary>
        private void Uc_CodeVerificationAttemptEvent(bool result)
        {
            if (result)
            {
                GeneralMessage1.Text = DictionaryConstants.RecipientValidationCodeVerified[CultureCode];
            }
            else
            {
                GeneralMessage1.Type = UC.GeneralMessageType.Stop;
                GeneralMessage1.Text = DictionaryConstants.RecipientValidationWrongCode[CultureCode];
            }
            LoadData();
        }
        /// <summary>
        /// Same pattern for sending the verification code, keyed on the action's IsSuccessful flag.
        /// </summary>
        private void Uc_VerificationMailSendAttemptEvent(ActionResult result)
        {
            if (result.IsSuccessful)
            {
                GeneralMessage1.Text = DictionaryConstants.RecipientValidationCodeSent[CultureCode];
            }
            else
            {
                GeneralMessage1.Type = UC.GeneralMessageType.Stop;
                GeneralMessage1.Text = DictionaryConstants.RecipientValidationErrorSendingValidationCode[CultureCode];
            }
            LoadData();

        }

    }
}
