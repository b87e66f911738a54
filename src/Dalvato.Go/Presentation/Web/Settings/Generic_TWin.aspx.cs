/*
 * Edits the service-level generic settings: a web-services group (enabled flag, HTTPS port,
 * language) and a group of life-test notification timings. Every request reads the current values
 * from the services controller's "settings-generic" endpoint. Only the first, non-postback request
 * copies them into the controls, so the values the user edited are still there when the toolbar
 * handler runs. Saving gathers every control into one DTO, posts it to the same endpoint and
 * reloads all controls from the server's reply.
 */
using Dalvato.Go.Backend.Shared.Constants;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Assets;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Exceptions;
using Dalvato.Go.Backend.Shared.RouteId;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.Resources;
using Dalvato.Go.Presentation.Web.UC;
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;


namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Generic_TWin : WebPage
    {
        public override string RouteId => RouteIds.GenericSettings;

        protected override int BusinessFunctionId => 6;

        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            // Only the save button is handled; any other toolbar button does nothing here.
            if (ea.ToolbarButtonType == ToolbarButtonType.SavePage)
            {
                // Perform Save            
                List<string> invalidateFields = new List<string>();
                

                // All StoreValue calls share one list, which is checked only after every control
                // has run. The language goes in as just its selected value.
                SettingsGenericServicesDto dto = new SettingsGenericServicesDto()
                {
                    EwsEnabled = settingsBooleanEwsEnabled.StoreValue(invalidateFields),
                    EwsHttpsPort = settingsNumberEwsHttpsPort.StoreValue(invalidateFields),
                    EwsLanguage = new Backend.Shared.Dto.GenericSettings.GenericSettingDropDownDto()
                    {
                        SelectedValue = ddlEwsLanguage.SelectedValue,
                    },
                    TwinLifeTestDelay = settingsTimeSpanSendingLifeTestDelay.StoreValue(invalidateFields),
                    TwinLifeTestInterval = settingsTimeSpanSendingLifeTestPeriod.StoreValue(invalidateFields),
                    TwinLifeTestRetryTimeout = settingsTimeSpanSendingLifeTestRetryTimeout.StoreValue(invalidateFields),
                    TwinLifeTestActionDuration = settingsTimeSpanSendingLifeTestRetryDuration.StoreValue(invalidateFields),
                };

                // An empty list means every control accepted its input. Otherwise nothing is
                // posted and the controls keep what the user typed.
                if (invalidateFields.Count == 0)
                {
                    var result = Post<SettingsGenericServicesDto, SettingsGenericServicesDto>(dto, "settings-generic", ControllerIds.Services).Data;
                    if (result.IsError)
                    {
                        GeneralMessage1.Type = GeneralMessageType.Stop;
                        GeneralMessage1.Text = result.Message;
                    }

                    // Rebuilding from the reply shows what the server stored. The restart notice
                    // is set again from the status after the save, replacing the one Page_Load set
                    // from the state before it.
                    InitializeAndLoadValues(result.Result);
                    GeneralMessageSystemNeedRestart.Initialize(ToolBar1, Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT), result.SupervisorStatus.RestartNeeded);
                }
                else
                {
                    GeneralMessage1.Type = GeneralMessageType.Stop;
                    GeneralMessage1.Text = Translate(DictionaryConstants.SOME_VALUES_ARE_NOT_VALID_PLEASE_SEE_BELOW);
                }
            }



        }

        /// <summary>
        /// Each Setting is assigned before LoadValue is called, so the controls show this DTO's
        /// values. The list is cleared before refilling, so a run after a save doesn't duplicate
        /// options.
        /// </summary>
        private void InitializeAndLoadValues(SettingsGenericServicesDto dto)
        {
            settingsBooleanEwsEnabled.Setting = dto.EwsEnabled;
            settingsNumberEwsHttpsPort.Setting = dto.EwsHttpsPort;
            ddlEwsLanguage.Items.Clear();
            
            foreach (var item in dto.EwsLanguage.Items)
            {
                ddlEwsLanguage.Items.Add(new ListItem(item.TranslatedText, item.Value));
            }


            settingsTimeSpanSendingLifeTestDelay.Setting = dto.TwinLifeTestDelay;
            settingsTimeSpanSendingLifeTestPeriod.Setting = dto.TwinLifeTestInterval;
            settingsTimeSpanSendingLifeTestRetryTimeout.Setting = dto.TwinLifeTestRetryTimeout;
            settingsTimeSpanSendingLifeTestRetryDuration.Setting = dto.TwinLifeTestActionDuration;

            settingsBooleanEwsEnabled.LoadValue();
            settingsNumberEwsHttpsPort.LoadValue();
            // The options must already exist, because ASP.NET's DropDownList rejects a selected
            // value that is missing from its non-empty item list.
            ddlEwsLanguage.SelectedValue = dto.EwsLanguage.SelectedValue;

            settingsTimeSpanSendingLifeTestDelay.LoadValue();
            settingsTimeSpanSendingLifeTestPeriod.LoadValue();
            settingsTimeSpanSendingLifeTestRetryTimeout.LoadValue();
            settingsTimeSpanSendingLifeTestRetryDuration.LoadValue();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // This is fetched on postbacks too, since the language title and the restart notice
            // are set on every request.
            Dto<SettingsGenericServicesDto> dto = Get<Dto<SettingsGenericServicesDto>>("settings-generic", ControllerIds.Services).Data;

            SetLabels();

            literalEwsLanguageTitle.Text = dto.Result.EwsLanguage.TranslationEntryTranslated;

            // ASP.NET raises postback control events after Load, so subscribing here is in time
            // for the save click.
            ToolBar1.ButtonClick += PageToolbar1_ButtonClick;

            // Reloading on a postback would overwrite the user's edits before the save handler
            // reads them.
            if (!IsPostBack)
            {
                InitializeAndLoadValues(dto.Result);
            }

            GeneralMessageSystemNeedRestart.Initialize(ToolBar1, Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT), dto.SupervisorStatus.RestartNeeded);
        }


        protected override void SetLabels()
        {
            literalEwsGroupTitle.Text = Translate(DictionaryConstants.EcoStruxureWebServicesForIMP).Sanitize();

            literalSendingLifeTestNotificationsGroupTitle.Text = Translate(DictionaryConstants.TELEVIS_TWIN).Sanitize()
                                          + " - "
                                          + Translate(DictionaryConstants.SENDING_LIFE_TEST_NOTIFICATIONS).Sanitize();

            GeneralMessageSystemNeedRestart.Text = Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT).Sanitize();
        }

        protected override void SetImages()
        { }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.GENERIC_SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.Services));
        }


    }

}
