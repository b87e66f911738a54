/*
 * Edits the system-level generic settings: the default language, the web server HTTPS port, the
 * pull-mode data transfer port, and an e-mail life test (starting hour, interval, recipient) whose
 * panel is shown only when the server's flag allows it. Every request fetches the values from the
 * system controller's "settings-generic" endpoint. On the first request, InitializeValues binds
 * the controls and fills the language list, and LoadValues then displays the values. Saving
 * collects the controls into one DTO, posts it, and runs the same two steps on the reply.
 */
using Dalvato.Go.Backend.Shared.Constants;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Assets;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Exceptions;
using Dalvato.Go.Backend.Shared.RouteId;
using Dalvato.Go.Constants;
using Dalvato.Go.Frontend.Presentation.Web.UC;
using Dalvato.Go.Presentation.Web.Resources;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Shared;
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;


namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Generic_System : WebPage
    {
        public override string RouteId => RouteIds.GenericSettings;
        protected override int BusinessFunctionId => 6;

        protected void Page_Load(object sender, EventArgs e)
        {
            // This is fetched on every request, because the language title and the restart notice
            // need it even on postbacks.
            Dto<SettingsGenericSystemDto> dto = Get<Dto<SettingsGenericSystemDto>>("settings-generic", ControllerIds.System).Data;

            PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink);

            literalSystemLanguageTitle.Text = dto.Result.SystemDefaultLanguage.TranslationEntryTranslated;

            SetLabels();

            ToolBar1.ButtonClick += PageToolbar1_ButtonClick;

            if (!IsPostBack)
            {
                // Order matters: InitializeValues creates the options and assigns each Setting,
                // which LoadValues then selects and displays. Skipping both on postbacks keeps the
                // user's edits for the save handler.
                InitializeValues(dto.Result);
                LoadValues(dto.Result);
            }

            GeneralMessageSystemNeedRestart.Initialize(ToolBar1, Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT), dto.SupervisorStatus.RestartNeeded);

            // The mail validation button markup is regenerated for this page on every request.
            LiteralMailValidator.Text = RecipientsValidationPopup.GenerateMailValidationHtmlButton_ForCallerPage(this);
        }



        protected override void SetImages()
        { }


        protected override void SetLabels()
        {
            literalLanguagesGroupTitle.Text = Translate(DictionaryConstants.LANGUAGES).Sanitize();
            literalPortsGroupTitle.Text = Translate(673).Sanitize();
            // This title is taken by indexing the constant with the culture code, not through
            // Translate.
            literalEmailLifeTestGroupTitle.Text = DictionaryConstants.EMAIL_LIFE_TEST[CultureCode].Sanitize();
        }


        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.GENERIC_SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.SYSTEM));
        }

        #region Metodi Di Data Loading

        /// <summary>
        /// The language list is cleared first so that a run after a save doesn't duplicate options.
        /// </summary>
        private void InitializeValues(SettingsGenericSystemDto settingsDto)
        {
            ddlSystemLanguage.Items.Clear();
            foreach (var item in settingsDto.SystemDefaultLanguage.Items)
                ddlSystemLanguage.Items.Add(new ListItem(item.TranslatedText, item.Value));

            settingsNumberWebServerHttpsPort.Setting = settingsDto.WebServerHttpsPort;
            settingsNumberPullModeDataTransferPort.Setting = settingsDto.DataTransferPullModeServerPort;

            settingsEmailLifeTestStartingHour.Setting = settingsDto.EmailLifeTestStartingHour;
            settingsEmailLifeTestInterval.Setting = settingsDto.EmailLifeTestInterval;
            settingsEmailLifeTestRecipient.Setting = settingsDto.EmailLifeTestRecipient;

            emailLifeTestPanel.Visible = settingsDto.EmailLifeTestVisible.Value;
        }

        private void LoadValues(SettingsGenericSystemDto settingsDto)
        {
            // This must follow InitializeValues, because DropDownList rejects a selected value
            // that is absent from its non-empty item list.
            ddlSystemLanguage.SelectedValue = settingsDto.SystemDefaultLanguage.SelectedValue;

            settingsNumberWebServerHttpsPort.LoadValue();
            settingsNumberPullModeDataTransferPort.LoadValue();

            settingsEmailLifeTestStartingHour.LoadValue();
            settingsEmailLifeTestInterval.LoadValue();
            settingsEmailLifeTestRecipient.LoadValue();
        }

        #endregion


        #region Metodi Eventi

        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            if (ea.ToolbarButtonType == ToolbarButtonType.SavePage)
            {
                // Perform Save            
                List<string> invalidateFields = new List<string>();

                // All StoreValue calls add to the same list of invalid fields. The language is
                // sent as only its selected value.
                SettingsGenericSystemDto dto = new SettingsGenericSystemDto()
                {
                    WebServerHttpsPort = settingsNumberWebServerHttpsPort.StoreValue(invalidateFields),
                    DataTransferPullModeServerPort = settingsNumberPullModeDataTransferPort.StoreValue(invalidateFields),
                    EmailLifeTestInterval = settingsEmailLifeTestInterval.StoreValue(invalidateFields),
                    EmailLifeTestStartingHour = settingsEmailLifeTestStartingHour.StoreValue(invalidateFields),
                    EmailLifeTestRecipient = settingsEmailLifeTestRecipient.StoreValue(invalidateFields),
                    SystemDefaultLanguage = new Backend.Shared.Dto.GenericSettings.GenericSettingDropDownDto()
                    {
                        SelectedValue = ddlSystemLanguage.SelectedValue
                    }
                };

                // The post happens only when no control reported an invalid value. Otherwise an
                // error is shown and the controls keep the user's input.
                if (invalidateFields.Count == 0)
                {
                    var result = Post<SettingsGenericSystemDto, SettingsGenericSystemDto>(dto, "settings-generic", ControllerIds.System).Data;
                    if (result.IsError)
                    {
                        GeneralMessage1.Type = GeneralMessageType.Stop;
                        GeneralMessage1.Text = result.Message;
                    }

                    // Rebinding from the reply shows what the server stored. An error message set
                    // just above stays visible alongside.
                    InitializeValues(result.Result);
                    LoadValues(result.Result);
                }
                else
                {
                    GeneralMessage1.Type = GeneralMessageType.Stop;
                    GeneralMessage1.Text = Translate(DictionaryConstants.SOME_VALUES_ARE_NOT_VALID_PLEASE_SEE_BELOW);
                }


            }



        }
        #endregion


    }

}
