/*
 * Settings page for the communication media: the priority of media for e-mail and phone, PSTN, GSM
 * and GPRS dial-up details, and a table of detected media that can be rescanned. On every request
 * Page_Load adjusts the toolbar, fills the translated labels, subscribes to toolbar clicks and
 * binds each settings control to its generic setting through Initialize. Stored values are loaded
 * into the controls only on the first request. Saving collects the messages returned by every
 * control's StoreValue and either traces the change to the user activity log or shows a stop
 * message.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Connections;
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Business.UserActivityLogging;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Generic_Media : WebPage
    {
        #region Protected Methods

        /// <summary>
        /// Fixed identifier that the base page reads for this page.
        /// </summary>
        protected override int BusinessFunctionId
        {
            get { return 6; }
        }

        protected void buttonRescan_Click(object sender, EventArgs e)
        {
            // The click handler runs after Page_Load, which has already drawn the table from the
            // old result, so the table is redrawn after detecting again.
            LastMediaDetectionResult.Detect();
            UpdateMediaStatus();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // While data acquisition is running, the normal edit commands are hidden and the
            // toolbar shows its separate option for editing during acquisition instead.
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
            {
                ToolBar1.PageEditCommandsVisible = false;
                ToolBar1.EditPageWhenAcquisitionRunningVisible = true;
            }
            PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);
            SetLabels();
            // Event subscriptions do not survive a postback, so the handler is attached again on
            // each request, before the toolbar raises its click event.
            ToolBar1.ButtonClick += new ButtonClickEventHandler(PageToolbar1_ButtonClick);
            // Runs on postbacks too, so every control has its Setting bound before the save
            // handler calls StoreValue on it.
            Initialize();
            // Only on the first request: loading stored values on a postback would overwrite what
            // the user entered before it could be saved.
            if (!IsPostBack)
            {
                LoadValues();
            }
            GeneralMessageSystemNeedRestart.Initialize(ToolBar1, Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT));
        }

        /// <summary>
        /// This page sets no images.
        /// </summary>
        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            // Translated texts are sanitized before they go into literals, which write their text
            // into the page as it stands.
            literalDetectedMedia.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.DETECTED_MEDIA_DETAILS));
            literalEmailMediaPriority.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.EMAIL_MEDIA_PRIORITY));
            literalPhoneMediaPriority.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.PHONE_MEDIA_PRIORITY));
            literalPSTNDialUpDetails.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.PSTN_DIAL_UP_DETAILS));
            literalGSMDialUpDetails.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.GSM_DIAL_UP_DETAILS));
            literalGPRSDialUpDetails.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.GPRS_DIAL_UP_DETAILS));
            buttonRescan.Text = Translate(DictionaryConstants.DETECT_MEDIA_BUTTON);
            // Writes the script that defines the timeout message for the page's client side.
            SetJavascriptConstants();
            literalPSTNDialUpTest.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.TEST_UTILITY));
            // Each dial-up section gets its own test panel, with ids built from the name given
            // here.
            literalPSTNDialUpTestResult.Text = GenerateTestPanel("PstnTest");
            literalGSMDialUpTest.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.TEST_UTILITY));
            literalGSMDialUpTestResult.Text = GenerateTestPanel("GsmTest");
            literalGPRSDialUpTest.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.TEST_UTILITY));
            literalGPRSDialUpTestResult.Text = GenerateTestPanel("GprsTest");
            GeneralMessageSystemNeedRestart.Text = Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT);
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.GENERIC_SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.MEDIA));
        }

        #endregion

        #region Private Methods

        /// <summary>
        ///     Generates a test panel (progress and button).
        /// </summary>
        /// <param name="panelName">The name of the panel.</param>
        /// <returns>The test panel's html.</returns>
        private string GenerateTestPanel(string panelName)
        {
            // All ids come from panelName; for "PstnTest" they are PstnTest, PstnTestProgress,
            // PstnTestImage, PstnTestMessage and btnPstnTest, so the three panels on the page
            // never share an id. The progress block starts hidden through display:none, and the
            // button caption is the sanitized translation of TEST_CONNECTION.
            return "<div id=\"" + panelName +
                "\"><hr/><div id=\"" + panelName +
                "Progress\" style='margin:5px 0 5px 0; display:none'><img id=\"" + panelName +
                "Image\" src='/media/img/Common/Ajax/Progress.gif' alt='' /><label id=\"" + panelName +
                "Message\"></label></div><input id=\"btn" + panelName +
                "\" value=\"" + SanitizationHelper.Sanitize(DictionaryConstants.TEST_CONNECTION[CultureInfo]) +
                "\" type=\"button\" /></div>";
        }

        /// <summary>
        /// Initializes the dropdown settings with their proper
        /// settings values.
        /// </summary>
        private void Initialize()
        {
            // Each dropdown is given its setting and then fills its list from that same setting,
            // using the enum translator for the item texts.
            ddlEmailPrimaryMedium.Setting = GenericSettings.EMailPrimaryMedium;
            ddlEmailPrimaryMedium.InitializeDropDownList(
                GenericSettings.EMailPrimaryMedium,
                EnumTranslator.Instance);
            ddlEmailSecondaryMedium.Setting = GenericSettings.EMailSecondaryMedium;
            ddlEmailSecondaryMedium.InitializeDropDownList(
                GenericSettings.EMailSecondaryMedium,
                EnumTranslator.Instance);
            ddlPhonePrimaryMedium.Setting = GenericSettings.PhonePrimaryMedium;
            ddlPhonePrimaryMedium.InitializeDropDownList(
                GenericSettings.PhonePrimaryMedium,
                EnumTranslator.Instance);
            ddlPhoneSecondaryMedium.Setting = GenericSettings.PhoneSecondaryMedium;
            ddlPhoneSecondaryMedium.InitializeDropDownList(
                GenericSettings.PhoneSecondaryMedium,
                EnumTranslator.Instance);
            // The boolean and text controls only need their setting bound; their values are read
            // later by LoadValue and written by StoreValue.
            PSTNDialUpEnabled.Setting = GenericSettings.PstnDialUpEnabled;
            PSTNDialUpNumber.Setting = GenericSettings.PstnDialUpPhoneNumber;
            PSTNDialUpPassword.Setting = GenericSettings.PstnDialUpPassword;
            PSTNDialUpUser.Setting = GenericSettings.PstnDialUpUser;
            GSMDialUpEnabled.Setting = GenericSettings.EnableGsmDialUp;
            GSMDialUpNumber.Setting = GenericSettings.GsmDialUpPhoneNumber;
            GSMDialUpPassword.Setting = GenericSettings.GsmDialUpPassword;
            GSMDialUpUser.Setting = GenericSettings.GsmDialUpUser;
            GPRSDialUpEnabled.Setting = GenericSettings.EnableGprsDialUp;
            GPRSDialUpAPN.Setting = GenericSettings.GprsApn;
            // The detected-media table is built on every request, not only on the first one.
            UpdateMediaStatus();
        }

        /// <summary>
        /// Fills controls with selected data.
        /// </summary>
        private void LoadValues()
        {
            // Each control reads the current value of the setting bound in Initialize, so
            // Initialize must run before this.
            ddlEmailPrimaryMedium.LoadValue();
            ddlEmailSecondaryMedium.LoadValue();
            ddlPhonePrimaryMedium.LoadValue();
            ddlPhoneSecondaryMedium.LoadValue();
            PSTNDialUpEnabled.LoadValue();
            PSTNDialUpNumber.LoadValue();
            PSTNDialUpPassword.LoadValue();
            PSTNDialUpUser.LoadValue();
            GSMDialUpEnabled.LoadValue();
            GSMDialUpNumber.LoadValue();
            GSMDialUpPassword.LoadValue();
            GSMDialUpUser.LoadValue();
            GPRSDialUpEnabled.LoadValue();
            GPRSDialUpAPN.LoadValue();
        }

        /// <summary>
        /// The trigger for a toobar click.
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="ea">The event the triggered the handler.</param>
        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            // Only SavePage is handled; any other toolbar button does nothing here.
            switch (ea.ToolbarButtonType)
            {
                case ToolbarButtonType.SavePage:
                    List<string> res = new List<string>();
                    // Every control is stored even after an earlier one has returned messages, so
                    // all of the messages are gathered before the result is checked.
                    res.AddRange(ddlEmailPrimaryMedium.StoreValue<MediumCompatibility>());
                    res.AddRange(ddlEmailSecondaryMedium.StoreValue<MediumCompatibility>());
                    res.AddRange(ddlPhonePrimaryMedium.StoreValue<MediumCompatibility>());
                    res.AddRange(ddlPhoneSecondaryMedium.StoreValue<MediumCompatibility>());
                    res.AddRange(PSTNDialUpEnabled.StoreValue());
                    res.AddRange(PSTNDialUpNumber.StoreValue());
                    res.AddRange(PSTNDialUpPassword.StoreValue());
                    res.AddRange(PSTNDialUpUser.StoreValue());
                    res.AddRange(GSMDialUpEnabled.StoreValue());
                    res.AddRange(GSMDialUpNumber.StoreValue());
                    res.AddRange(GSMDialUpPassword.StoreValue());
                    res.AddRange(GSMDialUpUser.StoreValue());
                    res.AddRange(GPRSDialUpEnabled.StoreValue());
                    res.AddRange(GPRSDialUpAPN.StoreValue());

                    // An empty list means that no control returned a message, and only then is the
                    // change written to the activity log.
                    if (res.Count == 0)
                    {
                        var u = this.User;
                        // The log entry takes the string form of each bound setting. Both
                        // passwords are replaced by a fixed placeholder text, so their values
                        // never reach the log.
                        UserAction.Instance.Trace(
                                                u,
                                                UserActivityLoggingType.GENERIC_SETTINGS,
                                                UserActivityLoggingMessages.GeneralSettingsMediaModifyAndSave,
                                                new SettingsMediaInfo(
                                                    ddlEmailPrimaryMedium.Setting.ToString(),
                                                    ddlEmailSecondaryMedium.Setting.ToString(),
                                                    ddlPhonePrimaryMedium.Setting.ToString(),
                                                    ddlPhoneSecondaryMedium.Setting.ToString(),
                                                    PSTNDialUpEnabled.Setting.ToString(),
                                                    PSTNDialUpNumber.Setting.ToString(),
                                                    PSTNDialUpUser.Setting.ToString(),
                                                    "<Encrypted Value>",
                                                    GSMDialUpEnabled.Setting.ToString(),
                                                    GSMDialUpNumber.Setting.ToString(),
                                                    GSMDialUpUser.Setting.ToString(),
                                                    "<Encrypted Value>",
                                                    GPRSDialUpEnabled.Setting.ToString(),
                                                    GPRSDialUpAPN.Setting.ToString()));
                    }
                    else
                    {
                        // Otherwise a stop message tells the user that some values are invalid;
                        // the details are shown next to the controls below it.
                        GeneralMessage1.Type = GeneralMessageType.Stop;
                        GeneralMessage1.Text = Translate(DictionaryConstants.SOME_VALUES_ARE_NOT_VALID_PLEASE_SEE_BELOW);
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets the javascript constants.
        /// </summary>
        private void SetJavascriptConstants()
        {
            // The message is sanitized because it is placed inside a single-quoted JavaScript
            // string.
            string timeOutMessage = SanitizationHelper.Sanitize(Translate(DictionaryConstants.ERROR_ROUTER_TIMEOUT));
            // Defines the global variable TIMEOUT_MESSAGE for the page's scripts.
            javascriptConstants.Text = "<script language=\"JavaScript\" type=\"text/JavaScript\">var TIMEOUT_MESSAGE = '" + timeOutMessage + "';</script>";
        }

        /// <summary>
        ///     Updates the media detection status.
        /// </summary>
        private void UpdateMediaStatus()
        {
            // Header row of the detected-media table, with the type heading spanning two columns
            // followed by details and detected.
            mediaHeaderLiteral.Text = "<th colspan=\"2\">" + SanitizationHelper.Sanitize(DictionaryConstants.TYPE[CultureInfo]) + "</th><th>" + SanitizationHelper.Sanitize(DictionaryConstants.DETAILS[CultureInfo]) + "</th><th>" + SanitizationHelper.Sanitize(DictionaryConstants.DETECTED[CultureInfo]) + "</th>";
            // Pairs each of the seven status controls with the medium it reports on.
            MediaStatusHelper[] msh = 
            { 
                new MediaStatusHelper(msEthernet, MediumCompatibility.NativeEthernet),
                new MediaStatusHelper(msGPRSDialUp, MediumCompatibility.GPRS),
                new MediaStatusHelper(msGSMDialUp, MediumCompatibility.DialUpGSM),
                new MediaStatusHelper(msPhoneGSM, MediumCompatibility.PhoneGSM),
                new MediaStatusHelper(msPhonePSTN, MediumCompatibility.PhonePSTN),
                new MediaStatusHelper(msPSTNDialUp, MediumCompatibility.DialUpPSTN),
                new MediaStatusHelper(msSMS, MediumCompatibility.SMS)
            };

            foreach (MediaStatusHelper helper in msh)
            {
                // A helper whose status control is null is skipped, so the missing control leaves
                // no row and throws no error.
                if (helper.ParentStatusUC != null)
                {
                    // Descriptions use the page culture, and the images are set after them for the
                    // same control.
                    helper.ApplyDescriptions(CultureInfo);
                    helper.ApplyImages();
                }
            }
        }
        #endregion

    }
}
