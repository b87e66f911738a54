/*
 * Shows and saves the generic alarm settings: alarm retry timing, emergency recipient, SMS
 * alphabet, modem threshold and the email server configuration. Page_Load fetches the settings DTO
 * from the "settings-generic"/"alarms" backend route on every request. It then rebuilds labels,
 * test-utility markup, script constants and the restart banner each time. Setting controls are
 * bound through Initialize and LoadValues only on the first request. A SavePage toolbar click
 * gathers every control's StoreValue into a new DTO and posts it only when no control reported a
 * problem. The page then rebinds from the backend's reply. SaniLib is an alias for the System
 * namespace.
 */
using System;
using System.Text;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using SaniLib = System;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Generic_Alarms : WebPage
    {
        /// <summary>
        /// Dictionary entry passed to Translate for the litGeneralGroupTitle text in SetLabels.
        /// </summary>
        private const short AlarmActionsGroupTitleEntry = 207;

        public override string RouteId
        {
            get { return "generic-settings"; }
        }

        protected override int BusinessFunctionId
        {
            get { return 6; }
        }



        #region "# Events "

        protected void Page_Load(object sender, EventArgs e)
        {
            // Fetched on postbacks too, because SetLabels, the restart banner and the test markup
            // below read it on every request; Result holds the settings and SupervisorStatus the
            // restart flag.
            var dto = Get<Backend.Shared.Dto.Dto<SettingsGenericAlarmsDto>>("settings-generic", "alarms", null, null, null, null).Data;

            PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink);
            
            SetLabels(dto.Result);
            // The parameterless override is empty, so only the DTO overload above sets any text.
            SetLabels();
            SetJavascriptConstants();

            // The handler is attached on every load, since Web Forms event subscriptions are not
            // kept between requests; without it the save click would do nothing.
            ToolBar1.ButtonClick += PageToolbar1_ButtonClick;

            // On postback the controls keep what the user posted, and the save handler then reads
            // those values through StoreValue.
            if (!IsPostBack)
            {
                Initialize(dto.Result);
                LoadValues();
            }

            // Called again after a save with the reply's status, so the banner follows the latest
            // backend answer.
            GeneralMessageSystemNeedRestart.Initialize(ToolBar1, Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT), dto.SupervisorStatus.RestartNeeded);

            LiteralMailValidator.Text = RecipientsValidationPopup.GenerateMailValidationHtmlButton_ForCallerPage(this);
        }

        #endregion


        #region "# Abstract overrides "

        protected override void SetImages()
        {
        }

        /// <summary>
        /// Fills group titles and control titles from translated entries, most passed through
        /// Sanitize, and fills the SMS and email test fields with the DTO defaults.
        /// </summary>
        protected void SetLabels(SettingsGenericAlarmsDto dto)
        {
            litGeneralGroupTitle.Text                = SaniLib.SanitizationHelper.Sanitize(Translate(AlarmActionsGroupTitleEntry));
            settingsEmergencyAlarmRecipient.Title    = SaniLib.SanitizationHelper.Sanitize(dto.EmergencyAlarmRecipient.TranslationEntryTranslated);

            litSmsAlphabetGroupTitle.Text            = DictionaryConstants.SMS.Translate(CultureCode);
            settingsSmsAlphabet.Title                = SaniLib.SanitizationHelper.Sanitize(dto.SmsAlphabetInUse.TranslationEntryTranslated);
            settingsMinimumModemThreshold.Title      = SaniLib.SanitizationHelper.Sanitize(dto.FieldStrengthLowerThreshold.TranslationEntryTranslated);

            litEmailDetailsGroupTitle.Text           = SaniLib.SanitizationHelper.Sanitize(Translate(DictionaryConstants.EMAIL_SERVER_CONFIGURATION));
            settingsAccountAuthRequired.Title        = SaniLib.SanitizationHelper.Sanitize(dto.AccountAuthenticationIsRequired.TranslationEntryTranslated);

            testTitleSms.Text  = SaniLib.SanitizationHelper.Sanitize(Translate(DictionaryConstants.TEST_UTILITY));
            lblMsgSms.Text     = DictionaryConstants.MESSAGE.Translate(CultureCode);
            // SetLabels runs on every request, so these test text boxes are reset to the DTO
            // defaults on each postback as well.
            txtMsgSms.Text     = dto.DefaultSmsText;
            lblNumSms.Text     = DictionaryConstants.TELEPHONE_NUMBER.Translate(CultureCode);
            txtNumSms.Text     = dto.DefaultPhoneNumber.Value;
            testResultSms.Text = GenerateTestPhoneHtml(dto);

            testTitleEmail.Text  = SaniLib.SanitizationHelper.Sanitize(Translate(DictionaryConstants.TEST_UTILITY));
            lblMsgEmail.Text     = SaniLib.SanitizationHelper.Sanitize(DictionaryConstants.MESSAGE.Translate(CultureCode));
            txtMsgEmail.Text     = dto.DefaultEmailText;
            lblAddEmail.Text     = SaniLib.SanitizationHelper.Sanitize(DictionaryConstants.ADDRESS.Translate(CultureCode));
            txtAddEmail.Text     = dto.DefaultEmailAddress.Value;

            // Unlike the phone block, the email test block needs no DTO data.
            testResultEmail.Text = GenerateTestMailHtml();

            GeneralMessageSystemNeedRestart.Text = SaniLib.SanitizationHelper.Sanitize(Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT));
        }

        protected override void SetLabels()
        {
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.GENERIC_SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.ALARMS));
        }

        #endregion


        #region "# Internals "

        /// <summary>
        /// Builds the email test block as raw HTML: a hidden progress panel holding an image and an
        /// empty label, then a button whose caption is the translated EMAIL entry.
        /// </summary>
        private string GenerateTestMailHtml()
        {
            StringBuilder html = new StringBuilder("");

            // These ids are plain literals, not server control ids, so they reach the browser
            // exactly as written.
            html.AppendFormat("<div id=\"{0}\">", "PanelTestEmail");
            html.Append("<hr/>");
            // The progress panel starts hidden through display:none.
            html.AppendFormat("<div id=\"{0}\" style='margin:5px 0 5px 0; display:none'>", "PanelTestEmailProgress");
            html.AppendFormat("<img id=\"{0}\" src='/media/img/Common/Ajax/Progress.gif' alt='' />","PanelTestEmailImage");
            html.AppendFormat("<label id=\"{0}\"></label>", "PanelTestEmailMessage");
            html.Append("</div>");
            html.AppendFormat("<input id=\"{0}\" value=\"{1}\" type=\"button\" />", "btnTestEmail", SaniLib.SanitizationHelper.Sanitize(Translate(DictionaryConstants.EMAIL)));
            html.Append("</div>");

            return html.ToString();
        }

        /// <summary>
        /// Same layout as the email block, plus a visible signal-strength line and two buttons,
        /// btnTestSms and btnTestCall.
        /// </summary>
        private string GenerateTestPhoneHtml(SettingsGenericAlarmsDto dto)
        {
            // With a translation of "Signal" and a SignalStrength of 17, this yields "Signal: 17",
            // which is shown above the progress panel.
            string signalStrength = string.Format("{0}: {1}",  SaniLib.SanitizationHelper.Sanitize(Translate(DictionaryConstants.SIGNAL_STRENGTH)), dto.SignalStrength);
            StringBuilder html = new StringBuilder("");

            html.AppendFormat("<div id=\"{0}\">", "PanelTestPhone");

            html.Append("<hr/>");
            html.Append("<div style='margin:5px 0 5px 0'>");
            html.AppendFormat("{0}<br/>", signalStrength);
            html.Append("</div>");

            html.AppendFormat("<div id=\"{0}\" style='margin:5px 0 5px 0; display:none'>", "PanelTestPhoneProgress");
            html.AppendFormat("<img id=\"{0}\" src='/media/img/Common/Ajax/Progress.gif' alt='' />", "PanelTestPhoneImage");
            html.AppendFormat("<label id=\"{0}\"></label>", "PanelTestPhoneMessage");
            html.Append("</div>");

            html.AppendFormat("<input id=\"{0}\" value=\"{1}\" type=\"button\" />", "btnTestSms",   SaniLib.SanitizationHelper.Sanitize(DictionaryConstants.SMS.Translate(CultureCode)));
            html.AppendFormat("<input id=\"{0}\" value=\"{1}\" type=\"button\" />", "btnTestCall", SaniLib.SanitizationHelper.Sanitize(DictionaryConstants.PHONE.Translate(CultureCode)));

            html.Append("</div>");

            return html.ToString();
        }

        /// <summary>
        /// Hands each DTO setting to its control; LoadValues must follow, and both Page_Load and
        /// the save handler call them in that order.
        /// </summary>
        private void Initialize(SettingsGenericAlarmsDto dto)
        {
            settingsTimeSpanSendingAlarmRetryTimeout.Setting = dto.TwinAlarmRetryTimeout;
            settingsTimeSpanSendingAlarmRetryDuration.Setting = dto.TwinAlarmActionDuration;
            settingsEmergencyAlarmRecipient.Setting = dto.EmergencyAlarmRecipient;
            // The SMS alphabet control is bound through InitializeDropDownList instead of a
            // Setting assignment.
            settingsSmsAlphabet.InitializeDropDownList(dto.SmsAlphabetInUse);
            settingsMinimumModemThreshold.Setting = dto.FieldStrengthLowerThreshold;
            settingsEmailServerAddress.Setting = dto.EmailServerAddress;
            settingsEmailServerPort.Setting = dto.EmailServerPort;
            settingsEmailSender.Setting = dto.EmailSenderName;
            settingsEmailAccountName.Setting = dto.EmailAccountName;
            // Runs after both the account-name and sender controls have received their settings.
            settingsEmailAccountName.LinkTo(settingsEmailSender);
            settingsEmailAccountPassword.Setting = dto.EmailAccountPassword;
            settingsAcceptInvalidCertificateWhenSslWithSystemMail.Setting = dto.AcceptInvalidCertificateWhenSslWithSystemMail;
            settingsEmailServerTimeout.Setting = dto.EmailServerTimeout;
            settingsEnableSslWithSystemMail.Setting = dto.EnableSslWithSystemMail;
            settingsAccountAuthRequired.Setting = dto.AccountAuthenticationIsRequired;
        }

        /// <summary>
        /// Calls LoadValue on the same 14 controls that Initialize binds.
        /// </summary>
        private void LoadValues()
        {
            settingsTimeSpanSendingAlarmRetryTimeout.LoadValue();
            settingsTimeSpanSendingAlarmRetryDuration.LoadValue();
            settingsEmergencyAlarmRecipient.LoadValue();
            settingsSmsAlphabet.LoadValue();
            settingsMinimumModemThreshold.LoadValue();
            settingsEmailServerAddress.LoadValue();
            settingsEmailServerPort.LoadValue();
            settingsEmailSender.LoadValue();
            settingsEmailAccountName.LoadValue();
            settingsEmailAccountPassword.LoadValue();
            settingsAccountAuthRequired.LoadValue();
            settingsAcceptInvalidCertificateWhenSslWithSystemMail.LoadValue();
            settingsEmailServerTimeout.LoadValue();
            settingsEnableSslWithSystemMail.LoadValue();
        }

        /// <summary>
        /// Only the SavePage button is handled; any other toolbar button is ignored here.
        /// </summary>
        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            if (ea.ToolbarButtonType == ToolbarButtonType.SavePage)
            {
                // Passed to every StoreValue call, and the save goes ahead only if the list is
                // still empty afterwards.
                var problematicSettings = new System.Collections.Generic.List<string>();

                // All 14 StoreValue calls run in one initializer, so one failing value does not
                // stop the rest from being checked in the same pass.
                var dto = new SettingsGenericAlarmsDto
                {
                    TwinAlarmRetryTimeout = settingsTimeSpanSendingAlarmRetryTimeout.StoreValue(problematicSettings),
                    TwinAlarmActionDuration = settingsTimeSpanSendingAlarmRetryDuration.StoreValue(problematicSettings),
                    EmergencyAlarmRecipient = settingsEmergencyAlarmRecipient.StoreValue(problematicSettings),
                    SmsAlphabetInUse = settingsSmsAlphabet.StoreValue(problematicSettings),
                    FieldStrengthLowerThreshold = settingsMinimumModemThreshold.StoreValue(problematicSettings),
                    EmailServerPort = settingsEmailServerPort.StoreValue(problematicSettings),
                    EmailServerAddress = settingsEmailServerAddress.StoreValue(problematicSettings),
                    EmailSenderName = settingsEmailSender.StoreValue(problematicSettings),
                    EmailAccountName = settingsEmailAccountName.StoreValue(problematicSettings),
                    EmailAccountPassword = settingsEmailAccountPassword.StoreValue(problematicSettings),
                    AccountAuthenticationIsRequired = settingsAccountAuthRequired.StoreValue(problematicSettings),
                    AcceptInvalidCertificateWhenSslWithSystemMail = settingsAcceptInvalidCertificateWhenSslWithSystemMail.StoreValue(problematicSettings),
                    EmailServerTimeout = settingsEmailServerTimeout.StoreValue(problematicSettings),
                    EnableSslWithSystemMail = settingsEnableSslWithSystemMail.StoreValue(problematicSettings)
                };

                if (problematicSettings.Count == 0)
                {
                    var reply = Post<SettingsGenericAlarmsDto, SettingsGenericAlarmsDto>(dto, "settings-generic", "alarms", null, null, null).Data;
                    // On an error the reply message is shown as a stop message, but execution
                    // still goes on to rebind from reply.Result.
                    if (reply.IsError)
                    {
                        GeneralMessage1.Type = GeneralMessageType.Stop;
                        GeneralMessage1.Text = reply.Message;
                    }

                    // Rebinding from the reply makes the controls show the values the backend
                    // returned, not the ones that were submitted.
                    Initialize(reply.Result);
                    LoadValues();

                    GeneralMessageSystemNeedRestart.Initialize(ToolBar1, Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT), reply.SupervisorStatus.RestartNeeded);
                }
                else
                {
                    // Nothing is posted, and the controls keep the user's input so the invalid
                    // entries stay visible.
                    GeneralMessage1.Type = GeneralMessageType.Stop;
                    GeneralMessage1.Text = Translate(DictionaryConstants.SOME_VALUES_ARE_NOT_VALID_PLEASE_SEE_BELOW);
                }
            }
        }

        /// <summary>
        /// Writes a script block that defines TIMEOUT_MESSAGE as the translated router-timeout text
        /// inside single quotes, and places it in the javascriptConstants literal on every request.
        /// </summary>
        private void SetJavascriptConstants()
        {
            var sb = new StringBuilder();

            sb.Append("<script language=\"JavaScript\" type=\"text/JavaScript\">");
            sb.Append("var TIMEOUT_MESSAGE = '");
            sb.Append(SaniLib.SanitizationHelper.Sanitize(Translate(DictionaryConstants.ERROR_ROUTER_TIMEOUT)));
            sb.Append("';");
            sb.Append("</script>");

            javascriptConstants.Text = sb.ToString();
        }

        #endregion
    }
}
