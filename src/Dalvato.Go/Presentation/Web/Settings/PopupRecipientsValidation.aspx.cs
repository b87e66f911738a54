/*
 * Runs a popup that lists up to eight recipients with their validation state. Each recipient's
 * control raises events for code-verification and verification-mail attempts. The recipients
 * string comes from the request or, failing that, from session, and a found value is written back
 * to session. LoadData posts it to the backend and fills the single-recipient controls in order,
 * hiding unused ones. The event handlers show the outcome and reload the list. Ajax form posts go
 * to a remote invocation first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Dalvato.Go.Presentation.Web;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.Settings
{
    using Backend.Shared.Dto.BusinessObjects.Recipients;
    using Backend.Shared.Dto.ControllersDto;

    public partial class RecipientsValidationPopup : WebPage
    {
        #region Properties

        /// <summary>
        /// Serves as both the request key and the session key for the recipients string.
        /// </summary>
        private const string SessionAndUrlKeyRecipientsForValidation = "recipentsForValidation";
        private string _recipientsForValidationString = "";
        private List<RecipientsValidationPopup_UcSingleRecipient> _ucRecipientValidatorList = new List<RecipientsValidationPopup_UcSingleRecipient>();

        #endregion

        #region WebPage implementation

        public override string RouteId => "no-route";
        
        /// <summary>
        /// Generates the html for the "blue button" to be placed by callers for opening the validator tool
        /// </summary>
        public static string GenerateMailValidationHtmlButton_ForCallerPage(WebPage page)
        {
            // The translated caption is HTML-encoded before it goes into the single-quoted value
            // attribute, followed by an ellipsis.
            var text = HttpUtility.HtmlEncode(page.Translate(DictionaryConstants.RecipientsValidationOpenPopup));
            var htmlContent = $"<input type='button' id='ValidateMailRecipientsButton' value='{text}…' style='float:right' />";
            return htmlContent;
        }

        /// <summary>
        /// Generates the html for the "blue button" to be placed by callers for opening the validator tool
        /// </summary>
        public static string GeneratePhoneValidationHtmlButton_ForCallerPage(WebPage page)
        {
            // Same markup as the mail button except for the element id.
            var text = HttpUtility.HtmlEncode(page.Translate(DictionaryConstants.RecipientsValidationOpenPopup));
            var htmlContent = $"<input type='button' id='ValidatePhoneRecipientsButton' value='{text}…' style='float:right' />";
            return htmlContent;
        }

        protected void ilbClose_Click(object sender, EventArgs e)
        {
        }


        protected override void OnInit(EventArgs e)
        {
            // Custom master handling for full customization
            var reactMasterControl = Master.FindControl("ReactAppLegacy");
            reactMasterControl.Visible = false;

            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs first so an ajax form post is handed to the backend before any other page
            // setup.
            HandleRix();

            EnableViewState = false;


            // Request[...] searches the query string, form, cookies and server variables; the
            // session copy is used only when none of them holds a value.
            _recipientsForValidationString = Request[SessionAndUrlKeyRecipientsForValidation];
            if ( string.IsNullOrEmpty(_recipientsForValidationString ) && Session[SessionAndUrlKeyRecipientsForValidation]!= null )
            {
                _recipientsForValidationString = Session[SessionAndUrlKeyRecipientsForValidation].ToString();
            }

            if (string.IsNullOrEmpty(_recipientsForValidationString))
            {
                GeneralMessage1.Visible = true;
                GeneralMessage1.Text = "No recipients passed to the popup " + _recipientsForValidationString;
            }
            else
            {
                // Storing it lets postbacks raised by the validator controls rebuild the list
                // without the key in the request.
                Session[SessionAndUrlKeyRecipientsForValidation] = _recipientsForValidationString;
            }

            // The eight validator controls are fixed, so at most eight recipients can be shown.
            _ucRecipientValidatorList = new List<RecipientsValidationPopup_UcSingleRecipient>(8)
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

            // Handlers are attached on every load because event subscriptions don't carry over
            // between requests, and postback events fire after Page_Load.
            foreach (var val in _ucRecipientValidatorList)
            {
                val.CodeVerificationAttemptEvent += Uc_CodeVerificationAttemptEvent;
                val.VerificationMailSendAttemptEvent += Uc_VerificationMailSendAttemptEvent;
            }

            SetLabels();
            SetImages();
            // LoadData runs here and again in each event handler, so after an attempt the list
            // reflects the backend's updated state.
            LoadData();
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            LabelWaitMessage.Text = HttpUtility.HtmlEncode(Translate(1177));
            ilbClose.Text = Translate(DictionaryConstants.CLOSE);
            literalBoxRecipientsValidation.Text = HttpUtility.HtmlEncode( Translate(DictionaryConstants.EMAIL_RECIPIENTS));
        }

        protected override void SetTitle()
        {
        }
        #endregion

        #region Private
        private void HandleRix()
        {
            // Only a modality of exactly "ajax" reaches the remote call. allowmultiple is true
            // only for the exact string "true", and a missing value counts as false.
            if (Request.Form["modality"] != "ajax")
            {
                return;
            }

            //ajax request
            var recipients = Request.Form.Get("recipients");
            var allowMultipleString = Request.Form.Get("allowmultiple") ?? "";
            var allowMultiple = allowMultipleString == "true";
            
            var query = Request.Form["query"];


            var dto = new RecipientValidationInvocationDto
            {
                AllowMultiple = allowMultiple,
                Recipients = recipients,
                RecipientsTypeString = query
            };

            // The form's query field is sent as RecipientsTypeString together with the raw
            // recipients text.
            RemoteInvocation<RecipientValidationInvocationDto>("settings-alarms", "actions", dto, "invocation", "recipients-validation");
        }

        private void LoadData()
        {
            // Without a recipients string nothing is fetched and the validators are left as they
            // are.
            if (string.IsNullOrEmpty(_recipientsForValidationString)) return;

            var recipients =  Post<string, List<RecipientValidationDto>>(_recipientsForValidationString, "settings-alarms", "actions", "recipients-validation").Data.Result;

            // Controls are filled in order. With 3 recipients, controls 1 to 3 show data and 4 to
            // 8 are hidden; with 10, all eight show data and recipients 9 and 10 get no control.
            for (var i = 0; i < _ucRecipientValidatorList.Count; i += 1)
            {
                var thisValidator = _ucRecipientValidatorList[i];

                if (i < recipients.Count)
                {
                    thisValidator.SetVisibility(true);

                    var recipientValidation = recipients[i];
                    thisValidator.SetData(recipientValidation);
                }
                else
                {
                    thisValidator.SetVisibility(false);
                }
            }
        }

        /// <summary>
        /// User attempt to verify a code
        /// </summary>
        /// <param name="result"></param>
        private void Uc_CodeVerificationAttemptEvent(ActionResultDto result)
        {
            // Success keeps the message's current type; failure switches it to Stop before setting
            // the text.
            if (result.IsSuccessful)
            {
                GeneralMessage1.Text = result.Message;
            }
            else
            {
                GeneralMessage1.Type = GeneralMessageType.Stop;
                GeneralMessage1.Text = result.Message;
            }
            LoadData();
        }

        /// <summary>
        /// User requested to send the verification email
        /// </summary>
        /// <param name="result"></param>
        private void Uc_VerificationMailSendAttemptEvent(ActionResultDto result)
        {
            // Handled the same way as a code-verification attempt.
            if (result.IsSuccessful)
            {
                GeneralMessage1.Text = result.Message;
            }
            else
            {
                GeneralMessage1.Type = GeneralMessageType.Stop;
                GeneralMessage1.Text = result.Message;
            }
            LoadData();
        }

        #endregion
    }
}
