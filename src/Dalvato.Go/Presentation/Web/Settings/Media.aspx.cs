/*
 * Settings page for the media used to send email and phone notifications and for the PSTN, GSM and
 * GPRS dial-up details, with a status table of detected media. Each request reads the current
 * media settings from the backend with a GET on "settings-generic"/"media". Only the first,
 * non-postback request copies them into the controls, in two steps: Initialize sets each control's
 * Setting and builds the status table, then LoadValues shows those settings in the inputs. Save on
 * the toolbar collects the inputs into a new DTO and posts it only when no control failed
 * validation, and the rescan button posts to a "rescan" route; both then redraw the page from the
 * DTO the backend returns, and the reboot banner follows SupervisorStatus.RestartNeeded after
 * every load and post.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;
using Dalvato.Go.Backend.Shared;
using Dalvato.Go.Person;
using Dalvato.Go.Presentation.Web.UC;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Generic_Media : WebPage
    {
        #region Properties

        public override string RouteId
        {
            get { return "generic-settings"; }
        }
        protected override int BusinessFunctionId
        {
            get { return 6; }
        }

        #endregion

        #region Protected Methods

        protected void Page_Load(object sender, EventArgs e)
        {
            #region Ajax Request Generic Settings Media
            // This GET runs on postbacks too: its Result is only used on the first load, but its
            // SupervisorStatus drives the reboot banner on every request.
            Dto<SettingsGenericMediaDto> settingsGenericMediaDto = Get<Dto<SettingsGenericMediaDto>>("settings-generic", "media").Data;
            #endregion Ajax Request Generic Settings Media
            
            SetLabels();
            // The subscription is made again on every request because handlers do not carry over
            // between requests; ASP.NET raises the toolbar click after Page_Load, so it must
            // already be attached by then.
            ToolBar1.ButtonClick += new ButtonClickEventHandler(PageToolbar1_ButtonClick);

            // On a postback the controls keep what the user typed; reloading them here would
            // overwrite the edits before the save handler reads them with StoreValue.
            if (!IsPostBack)
            {
                // Initialize must run before LoadValues, because LoadValues shows whatever Setting
                // each control was given here.
                Initialize(settingsGenericMediaDto.Result);
                LoadValues();
            }

            GeneralMessageSystemNeedRestart.Initialize(ToolBar1, Translate(Constants.DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT), settingsGenericMediaDto.SupervisorStatus.RestartNeeded);
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            // Each translated text is passed through SanitizationHelper.Sanitize before it goes
            // into a literal.
            literalDetectedMedia.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.DETECTED_MEDIA_DETAILS));
            literalEmailMediaPriority.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.EMAIL_MEDIA_PRIORITY));
            literalPhoneMediaPriority.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.PHONE_MEDIA_PRIORITY));
            literalPSTNDialUpDetails.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.PSTN_DIAL_UP_DETAILS));
            literalGSMDialUpDetails.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.GSM_DIAL_UP_DETAILS));
            literalGPRSDialUpDetails.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.GPRS_DIAL_UP_DETAILS));
            buttonRescan.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.DETECT_MEDIA_BUTTON));

            SetJavascriptConstants();

            literalPSTNDialUpTest.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.TEST_UTILITY));
            // The generated panel HTML is assigned as it is; only the button caption inside it is
            // sanitized.
            literalPSTNDialUpTestResult.Text = GenerateTestPanel("PstnTest");

            literalGSMDialUpTest.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.TEST_UTILITY));
            literalGSMDialUpTestResult.Text = GenerateTestPanel("GsmTest");

            literalGPRSDialUpTest.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.TEST_UTILITY));
            literalGPRSDialUpTestResult.Text = GenerateTestPanel("GprsTest");

            GeneralMessageSystemNeedRestart.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT));
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(Constants.DictionaryConstants.GENERIC_SETTINGS));
            PageTitle1.AddLevel(Translate(Constants.DictionaryConstants.MEDIA));
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Gives every dropdown and dial-up control its value from the DTO and redraws the status
        /// table, but does not change the visible inputs; LoadValues does that.
        /// </summary>
        private void Initialize(SettingsGenericMediaDto dto)
        {
            ddlEmailPrimaryMedium.InitializeDropDownList(dto.EMailPrimaryMedium);
            ddlEmailSecondaryMedium.InitializeDropDownList(dto.EMailSecondaryMedium);
            ddlPhonePrimaryMedium.InitializeDropDownList(dto.PhonePrimaryMedium);
            ddlPhoneSecondaryMedium.InitializeDropDownList(dto.PhoneSecondaryMedium);

            PSTNDialUpEnabled.Setting = dto.PstnDialUpEnabled;
            PSTNDialUpNumber.Setting = dto.PstnDialUpPhoneNumber;
            PSTNDialUpPassword.Setting = dto.PstnDialUpPassword;
            PSTNDialUpUser.Setting = dto.PstnDialUpUser;

            GSMDialUpEnabled.Setting = dto.EnableGsmDialUp;
            GSMDialUpNumber.Setting = dto.GsmDialUpPhoneNumber;
            GSMDialUpPassword.Setting = dto.GsmDialUpPassword;
            GSMDialUpUser.Setting = dto.GsmDialUpUser;

            GPRSDialUpEnabled.Setting = dto.EnableGprsDialUp;
            GPRSDialUpAPN.Setting = dto.GprsApn;

            UpdateMediaStatus(dto);
        }
        /// <summary>
        /// Copies each control's Setting into its input, so it depends on Initialize having set
        /// those values first.
        /// </summary>
        private void LoadValues()
        {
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
        /// Builds the markup of one connection test block, with ids taken from panelName: "GsmTest"
        /// gives GsmTest, GsmTestProgress (hidden with display:none), GsmTestImage, GsmTestMessage
        /// and the button btnGsmTest.
        /// </summary>
        private string GenerateTestPanel(string panelName)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div id=\"" + panelName + "\">");
            sb.Append("<hr/>");
            sb.Append("<div id=\"" + panelName + "Progress" + "\" style='margin:5px 0 5px 0; display:none'>");
            sb.Append("<img id=\"" + panelName + "Image" + "\" src='/media/img/Common/Ajax/Progress.gif' alt='' />");
            sb.Append("<label id=\"" + panelName + "Message" + "\"></label>");
            sb.Append("</div>");
            // The caption is looked up by indexing TEST_CONNECTION with CultureInfo rather than
            // through Translate.
            sb.Append("<input id=\"" + "btn" + panelName + "\" value=\"" + SanitizationHelper.Sanitize(Constants.DictionaryConstants.TEST_CONNECTION[CultureInfo]) + "\" type=\"button\" />");
            sb.Append("</div>");

            return sb.ToString();
        }

        /// <summary>
        /// Writes the table header, where the type column spans two cells, then pairs each status
        /// control with the matching DTO status and a 22x22 icon file name.
        /// </summary>
        private void UpdateMediaStatus(SettingsGenericMediaDto dto)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<th colspan=\"2\">" + Constants.DictionaryConstants.TYPE[CultureInfo] + "</th>");
            sb.Append("<th>" + Constants.DictionaryConstants.DETAILS[CultureInfo] + "</th>");
            sb.Append("<th>" + Constants.DictionaryConstants.DETECTED[CultureInfo] + "</th>");
            mediaHeaderLiteral.Text = sb.ToString();

            MediaStatusHelper[] items = new MediaStatusHelper[]
            {
                new MediaStatusHelper(msEthernet, dto.Ethernet, "eth_22x22.png"),
                new MediaStatusHelper(msGPRSDialUp, dto.GPRSDialUp, "gprs_dial_22x22.png"),
                new MediaStatusHelper(msGSMDialUp, dto.GSMDialUp, "gsm_dial_22x22.png"),
                new MediaStatusHelper(msPhoneGSM, dto.PhoneGSM, "gsm_call_22x22.png"),
                new MediaStatusHelper(msPhonePSTN, dto.PhonePSTN, "pstn_call_22x22.png"),
                new MediaStatusHelper(msPSTNDialUp, dto.PSTNDialUp, "pstn_dial_22x22.png"),
                new MediaStatusHelper(msSMS, dto.SMS, "sms_22x22.png")
            };

            // A helper whose ParentStatusUC is null is skipped, so ApplyImagesAndDescriptions runs
            // only for the others.
            foreach (MediaStatusHelper item in items)
                if (item.ParentStatusUC != null)
                    item.ApplyImagesAndDescriptions();
        }

        #endregion Private Methods

        #region Event handler
        protected void buttonRescan_Click(object sender, EventArgs e)
        {

            #region DTO

            // The rescan request posts the integer 0 as its body to the
            // "settings-generic"/"media"/"rescan" route.
            Dto<SettingsGenericMediaDto> settingsGenericMediaDto = Post<int, SettingsGenericMediaDto>(0, "settings-generic", "media", "rescan").Data;

            #endregion DTO

            // An error only shows a stop message; the page is still redrawn from Result below.
            if (settingsGenericMediaDto.IsError)
            {
                GeneralMessage1.Type = GeneralMessageType.Stop;
                GeneralMessage1.Text = settingsGenericMediaDto.Message;
            }

            // Reloading from the rescan result replaces any unsaved edits in the inputs.
            Initialize(settingsGenericMediaDto.Result);
            LoadValues();
            GeneralMessageSystemNeedRestart.Initialize(ToolBar1, Translate(Constants.DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT), settingsGenericMediaDto.SupervisorStatus.RestartNeeded);

            UpdateMediaStatus(settingsGenericMediaDto.Result);
        }

        /// <summary>
        /// Only the SavePage button is handled; any other toolbar button does nothing here.
        /// </summary>
        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            if (ea.ToolbarButtonType == ToolbarButtonType.SavePage)
            {
                // Each StoreValue call gets this list; if it is not empty once all fourteen
                // controls have been read, nothing is posted.
                List<String> validationFailedControlIDList = new List<String>();
                SettingsGenericMediaDto settingsGenericMediaMediaDto = new SettingsGenericMediaDto();
                // Every control is read even after an earlier one fails, so each one can add to
                // the list, not just the first.
                settingsGenericMediaMediaDto.EMailPrimaryMedium = ddlEmailPrimaryMedium.StoreValue(validationFailedControlIDList);
                settingsGenericMediaMediaDto.EMailSecondaryMedium = ddlEmailSecondaryMedium.StoreValue(validationFailedControlIDList);
                settingsGenericMediaMediaDto.PhonePrimaryMedium = ddlPhonePrimaryMedium.StoreValue(validationFailedControlIDList);
                settingsGenericMediaMediaDto.PhoneSecondaryMedium = ddlPhoneSecondaryMedium.StoreValue(validationFailedControlIDList);
                settingsGenericMediaMediaDto.PstnDialUpEnabled = PSTNDialUpEnabled.StoreValue(validationFailedControlIDList);
                settingsGenericMediaMediaDto.PstnDialUpPhoneNumber = PSTNDialUpNumber.StoreValue(validationFailedControlIDList);
                settingsGenericMediaMediaDto.PstnDialUpPassword = PSTNDialUpPassword.StoreValue(validationFailedControlIDList);
                settingsGenericMediaMediaDto.PstnDialUpUser = PSTNDialUpUser.StoreValue(validationFailedControlIDList);
                settingsGenericMediaMediaDto.EnableGsmDialUp = GSMDialUpEnabled.StoreValue(validationFailedControlIDList);
                settingsGenericMediaMediaDto.GsmDialUpPhoneNumber = GSMDialUpNumber.StoreValue(validationFailedControlIDList);
                settingsGenericMediaMediaDto.GsmDialUpPassword = GSMDialUpPassword.StoreValue(validationFailedControlIDList);
                settingsGenericMediaMediaDto.GsmDialUpUser = GSMDialUpUser.StoreValue(validationFailedControlIDList);
                settingsGenericMediaMediaDto.EnableGprsDialUp = GPRSDialUpEnabled.StoreValue(validationFailedControlIDList);
                settingsGenericMediaMediaDto.GprsApn = GPRSDialUpAPN.StoreValue(validationFailedControlIDList);

                if (validationFailedControlIDList.Count == 0)
                {
                    #region Ajax Request Save Generic Settings Media

                    #region DTO

                    Dto<SettingsGenericMediaDto> settingsGenericMediaDto = Post<SettingsGenericMediaDto, SettingsGenericMediaDto>(settingsGenericMediaMediaDto,
                        "settings-generic", "media").Data;
                    #endregion DTO

                    #endregion

                    if (settingsGenericMediaDto.IsError)
                    {
                        GeneralMessage1.Type = GeneralMessageType.Stop;
                        GeneralMessage1.Text = settingsGenericMediaDto.Message;
                    }

                    // The controls and the banner are reloaded from the returned DTO, including
                    // after an error.
                    Initialize(settingsGenericMediaDto.Result);
                    LoadValues();
                    GeneralMessageSystemNeedRestart.Initialize(ToolBar1, Translate(Constants.DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT), settingsGenericMediaDto.SupervisorStatus.RestartNeeded);
                }
                else
                {
                    // The list is not empty, so the post is skipped and the inputs keep what the
                    // user entered.
                    GeneralMessage1.Type = GeneralMessageType.Stop;
                    GeneralMessage1.Text = Translate(Constants.DictionaryConstants.SOME_VALUES_ARE_NOT_VALID_PLEASE_SEE_BELOW);
                }
            }
        }

        /// <summary>
        /// Writes a script block that sets a global TIMEOUT_MESSAGE variable to the translated
        /// router timeout text.
        /// </summary>
        private void SetJavascriptConstants()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language=\"JavaScript\" type=\"text/JavaScript\">");
            sb.Append("var TIMEOUT_MESSAGE = '");
            sb.Append(Translate(Constants.DictionaryConstants.ERROR_ROUTER_TIMEOUT));
            sb.Append("';");
            sb.Append("</script>");

            javascriptConstants.Text = sb.ToString();
        }
        #endregion Event handler
    }
}
