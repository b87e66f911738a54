/*
 * Backs the alarm settings page: on each request it binds settings controls to GenericSettings
 * entries, fills translated labels, builds the SMS and email test panels as raw HTML, and
 * subscribes to the toolbar click. Initialize runs on every request, so controls hold their
 * Setting before the toolbar event fires. LoadValues copies stored values into the controls only
 * on the first request, so a postback keeps what the user typed. On save, every control's
 * StoreValue adds strings to one list; an empty list leads to an activity-log entry, anything else
 * shows a stop message.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Connections;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Business.UserActivityLogging;

namespace Dalvato.Go.Presentation.Web.Settings
{
    /// <summary>
    /// Pagina per la configurazione dei parametri di allarme.
    /// </summary>
    public partial class Generic_Alarms : WebPage
    {
        #region Overrides

        /// <summary>
        /// Business function Id.
        /// </summary>
        protected override int BusinessFunctionId { get { return 6; } }

        /// <summary>
        /// Imposta il titolo della pagina.
        /// </summary>
        protected override void SetTitle()
        {
            // Levels are added in breadcrumb order, the settings area first and then this page.
            PageTitle1.AddLevel(Translate(DictionaryConstants.GENERIC_SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.ALARMS));
        }

        /// <summary>
        /// Imposta le immagini della pagina.
        /// </summary>
        protected override void SetImages()
        {
        }

        /// <summary>
        /// Imposta etichette della pagina.
        /// Chiamato da Page_Load.
        /// </summary>
        protected override void SetLabels()
        {
            // Literal controls render their text as given, so each translated title is sanitized
            // before it is assigned.
            this.litGeneralGroupTitle.Text = SanitizationHelper.Sanitize(this.Translate((short)207));
            this.litSmsAlphabetGroupTitle.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.SMS));
            this.litEmailDetailsGroupTitle.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.EMAIL_SERVER_CONFIGURATION));

            this.testTitleSms.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.TEST_UTILITY));
            this.lblMsgSms.Text = SanitizationHelper.Sanitize(DictionaryConstants.MESSAGE.Translate(this.CultureCode));
            // The default SMS text comes from RoutingFacade for the current culture and goes into
            // a TextBox, which encodes its own value when rendered.
            this.txtMsgSms.Text = RoutingFacade.GetDefaultSmsText(this.CultureInfo);

            this.lblNumSms.Text = SanitizationHelper.Sanitize(DictionaryConstants.TELEPHONE_NUMBER.Translate(this.CultureCode));
            // The cast relies on the setting object's explicit conversion to String.
            this.txtNumSms.Text = (String)GenericSettings.DefaultPhoneNumber;

            // The test panel is rebuilt on every load, so the signal strength shown is read again
            // on each request, including postbacks.
            this.testResultSms.Text = this.GenerateTestPhoneHtml();

            this.testTitleEmail.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.TEST_UTILITY));
            this.lblMsgEmail.Text = SanitizationHelper.Sanitize(DictionaryConstants.MESSAGE.Translate(this.CultureCode));
            this.txtMsgEmail.Text = RoutingFacade.GetDefaultEmailText(this.CultureInfo);

            this.lblAddEmail.Text = SanitizationHelper.Sanitize(DictionaryConstants.ADDRESS.Translate(this.CultureCode));
            this.txtAddEmail.Text = (String)GenericSettings.DefaultEmailAddress;

            this.testResultEmail.Text = this.GenerateTestMailHtml();

            // The same translated text is passed again to Initialize at the end of Page_Load.
            this.GeneralMessageSystemNeedRestart.Text = this.Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT);
        }

        /// <summary>
        /// Initializes pagina's javascript constants.
        /// </summary>
        private void SetJavascriptConstants()
        {
            // The sanitized translation is placed inside a single-quoted JavaScript string literal
            // and exposed to client script as the global TIMEOUT_MESSAGE.
            String errorRouterTimeout = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.ERROR_ROUTER_TIMEOUT));
            this.javascriptConstants.Text = "<script language=\"JavaScript\" type=\"text/JavaScript\">" +
                "var TIMEOUT_MESSAGE = '" + errorRouterTimeout + "';" +
                "</script>";
        }

        #endregion // Overrides

        #region Event handler

        /// <summary>
        /// Gestisce gli eventi scatenati dalla toolbar.
        /// </summary>
        /// <param name="sender"> Istanza della toolbar. </param>
        /// <param name="ea"> Evento inviato dalla toolbar. </param>
        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            // get all values

            switch (ea.ToolbarButtonType)
            {
                // Only SavePage is handled; any other toolbar button falls through the switch and
                // does nothing.
                case ToolbarButtonType.SavePage:
                    var values = new List<String>();

                    // Every control reports through the same list, so the outcome depends on the
                    // combined count. For example, if only the server port control returns one
                    // string and the other thirteen return none, values.Count is 1 and the stop
                    // message is shown instead of the log entry.
                    values.AddRange(settingsTimeSpanSendingAlarmRetryTimeout.StoreValue());
                    values.AddRange(settingsTimeSpanSendingAlarmRetryDuration.StoreValue());
                    values.AddRange(settingsEmergencyAlarmRecipient.StoreValue());
                    // The drop-down list is given the SmsAlphabet enum type explicitly when its
                    // selection is read back.
                    values.AddRange(settingsSmsAlphabet.StoreValue<SmsAlphabet>());
                    values.AddRange(settingsMinimumModemThreshold.StoreValue());
                    values.AddRange(settingsEmailServerPort.StoreValue());
                    values.AddRange(settingsEmailServerAddress.StoreValue());
                    values.AddRange(settingsEmailSender.StoreValue());
                    values.AddRange(settingsEmailAccountName.StoreValue());
                    values.AddRange(settingsEmailAccountPassword.StoreValue());
                    values.AddRange(settingsAccountAuthRequired.StoreValue());
                    values.AddRange(settingsAcceptInvalidCertificateWhenSslWithSystemMail.StoreValue());
                    values.AddRange(settingsEmailServerTimeout.StoreValue());
                    values.AddRange(settingsEnableSslWithSystemMail.StoreValue());

                    // The password is logged only as the placeholder text "<Encrypted Value>". The
                    // user comes from Session through "as", so it is null when the session holds
                    // no such user.
                    if (values.Count == 0)
                    {
                        // verify if need log
                        UserAction.Instance.Trace(
                            Session["WebUser"] as Business.Users.User, // user authentication
                            UserActivityLoggingType.GeneralSettingsAlarms, // log type
                            UserActivityLoggingMessages.GeneralSettingsAlarmsModifyAndSave, // message
                            new SettingsAlarmsInfo(
                                settingsTimeSpanSendingAlarmRetryTimeout.Setting.ToString(),
                                settingsTimeSpanSendingAlarmRetryDuration.Setting.ToString(),
                                settingsEmergencyAlarmRecipient.Setting.ToString(),
                                settingsSmsAlphabet.Setting.ToString(),
                                settingsMinimumModemThreshold.Setting.ToString(),
                                settingsEmailServerAddress.Setting.ToString(),
                                settingsEmailServerPort.Setting.ToString(),
                                settingsEmailSender.Setting.ToString(),
                                settingsAccountAuthRequired.Setting.ToString(),
                                settingsEmailAccountName.Setting.ToString(),
                                "<Encrypted Value>"
                                )); // attached infos
                    }
                    else
                    {
                        // Stop is the message type used for the validation failure shown above the
                        // form.
                        this.GeneralMessage1.Type = GeneralMessageType.Stop;
                        this.GeneralMessage1.Text = this.Translate(DictionaryConstants.SOME_VALUES_ARE_NOT_VALID_PLEASE_SEE_BELOW);
                    }
                    break;
            }
        }

        #endregion // Event handler

        #region Page event handlers

        /// <summary>
        /// Page load.
        /// </summary>
        /// <param name="sender"> Chiamante. </param>
        /// <param name="e"> Parametri evento. </param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // refresh pop up value
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
            {
                // While data acquisition is running, the normal edit commands are hidden and the
                // toolbar's alternative command is shown instead.
                this.ToolBar1.PageEditCommandsVisible = false;
                this.ToolBar1.EditPageWhenAcquisitionRunningVisible = true;
            }

            // Insert css reference inside modalpopup 
            PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);

            // ASP.NET does not persist event subscriptions between requests, so the click handler
            // has to be attached on every load. Load runs before postback events are raised, which
            // lets the handler fire in this same request.
            SetLabels();
            SetJavascriptConstants();
            ToolBar1.ButtonClick += PageToolbar1_ButtonClick;

            // Setting must be assigned before LoadValue here, or StoreValue in the click handler,
            // touches the controls; without this step neither would have a setting to work on.
            this.Initialize();
            if (!IsPostBack)
            {
                // Skipped on postback so that the values the user entered are not overwritten
                // before StoreValue reads them.
                this.LoadValues();
            }

            // Binds the restart notice to the toolbar on every request, after the toolbar's
            // visibility has been adjusted above.
            this.GeneralMessageSystemNeedRestart.Initialize(this.ToolBar1, this.Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT));

            // genera il pulsante e validazione mail
            this.LiteralMailValidator.Text = RecipientsValidationPopup.GenerateMailValidationHtmlButton_ForCallerPage(this);
        }

        #endregion // Page event handlers

        #region Private method

        /// <summary>
        /// Inizializza i controlli associati alle impostazioni.
        /// </summary>
        private void Initialize()
        {
            // Each control is paired with one GenericSettings entry. StoreValue and LoadValue both
            // act through this pairing, so a control left out here has nothing to read or write.
            this.settingsTimeSpanSendingAlarmRetryTimeout.Setting = GenericSettings.TwinAlarmRetryTimeout;
            this.settingsTimeSpanSendingAlarmRetryDuration.Setting = GenericSettings.TwinAlarmActionDuration;
            this.settingsEmergencyAlarmRecipient.Setting = GenericSettings.EmergencyAlarmRecipient;

            this.settingsSmsAlphabet.Setting = GenericSettings.SmsAlphabetInUse;
            // The current alphabet is passed together with EnumTranslator.Instance to fill the
            // list with translated choices.
            this.settingsSmsAlphabet.InitializeDropDownList(GenericSettings.SmsAlphabetInUse, EnumTranslator.Instance);
            this.settingsMinimumModemThreshold.Setting = GenericSettings.FieldStrengthLowerThreshold;

            this.settingsEmailServerAddress.Setting = GenericSettings.EmailServerAddress;
            this.settingsEmailServerPort.Setting = GenericSettings.EmailServerPort;
            this.settingsEmailSender.Setting = GenericSettings.EmailSenderName;

            this.settingsEmailAccountName.Setting = GenericSettings.EmailAccountName;
            this.settingsEmailAccountName.LinkTo(this.settingsEmailSender);
            // se questo campo è vuoto, e il campo superiore modificato da utente, copia il contenuto.

            this.settingsEmailAccountPassword.Setting = GenericSettings.EmailAccountPassword;
            this.settingsAcceptInvalidCertificateWhenSslWithSystemMail.Setting = GenericSettings.AcceptInvalidCertificateWhenSslWithSystemMail;
            this.settingsEmailServerTimeout.Setting = GenericSettings.EmailServerTimeout;
            this.settingsEnableSslWithSystemMail.Setting = GenericSettings.EnableSslWithSystemMail;
            this.settingsAccountAuthRequired.Setting = GenericSettings.AccountAuthenticationIsRequired;
        }

        /// <summary>
        /// Carica i valori sui controlli per la visualizzazione.
        /// </summary>
        private void LoadValues()
        {
            // Copies each bound setting's stored value into its control. It depends on Initialize
            // having already run in this request.
            this.settingsTimeSpanSendingAlarmRetryTimeout.LoadValue();
            this.settingsTimeSpanSendingAlarmRetryDuration.LoadValue();
            this.settingsEmergencyAlarmRecipient.LoadValue();

            this.settingsSmsAlphabet.LoadValue();
            this.settingsMinimumModemThreshold.LoadValue();

            this.settingsEmailServerAddress.LoadValue();
            this.settingsEmailServerPort.LoadValue();
            this.settingsEmailSender.LoadValue();
            this.settingsEmailAccountName.LoadValue();
            this.settingsEmailAccountPassword.LoadValue();
            this.settingsAccountAuthRequired.LoadValue();
            this.settingsAcceptInvalidCertificateWhenSslWithSystemMail.LoadValue();
            this.settingsEmailServerTimeout.LoadValue();
            this.settingsEnableSslWithSystemMail.LoadValue();
        }

        /// <summary>
        /// Genera il contenuto html del pannello di test per il modem.
        /// </summary>
        /// <returns> il contenuto html del pannello di test per il modem </returns>
        private String GenerateTestPhoneHtml()
        {
            // Every piece of text is sanitized before it is concatenated into the raw HTML
            // returned below.
            String hTitle =
                SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.SIGNAL_STRENGTH));
            // Formats the default SMS modem's field strength, which may have no value, as a
            // culture-specific percentage.
            String signalIntensity =
                SanitizationHelper.Sanitize(Translation.NullablePercent(this.CultureInfo, ConnectionFactory.DefaultSmsModemFieldStrength));
            String btnSend =
                SanitizationHelper.Sanitize(Translate(DictionaryConstants.SMS));
            String btnCall =
                SanitizationHelper.Sanitize(Translate(DictionaryConstants.PHONE));

            // The markup uses fixed element ids, so it can appear only once per page. The progress
            // block starts hidden with display:none.
            return
                "<div id=\"PanelTestPhone\">" +
                    "<hr/>" +
                    "<div style='margin:5px 0 5px 0'>" + hTitle + ": " + signalIntensity + "<br/>" + "</div>" +
                    "<div id=\"PanelTestPhoneProgress\" style='margin:5px 0 5px 0; display:none'>" +
                        "<img id=\"PanelTestPhoneImage\" src='/media/img/Common/Ajax/Progress.gif' alt='' />" +
                        "<label id=\"PanelTestPhoneMessage\"></label>" +
                    "</div>" +
                    "<input id=\"btnTestSms\" value=\"" + btnSend + "\" type=\"button\" />" +
                    "<input id=\"btnTestCall\" value=\"" + btnCall + "\" type=\"button\" />" +
                "</div>";
        }

        /// <summary>
        /// Genera il contenuto html del pannello di test per la posta elettronica.
        /// </summary>
        /// <returns> il contenuto html del pannello di test per la posta elettronica </returns>
        private String GenerateTestMailHtml()
        {
            // Only the button caption comes from translation; the rest of the markup is constant.
            String btnSend = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.EMAIL));

            // Built like the phone panel but without a signal line, and likewise with fixed ids
            // and the progress block hidden at first.
            return
                "<div id=\"PanelTestEmail\">" +
                    "<hr/>" +
                    "<div id=\"PanelTestEmailProgress\" style='margin:5px 0 5px 0; display:none'>" +
                        "<img id=\"PanelTestEmailImage\" src='/media/img/Common/Ajax/Progress.gif' alt='' />" +
                        "<label id=\"PanelTestEmailMessage\"></label>" +
                    "</div>" +
                    "<input id=\"btnTestEmail\" value=\"" + btnSend + "\" type=\"button\" />" +
                "</div>";
        }

        #endregion
    }
}
