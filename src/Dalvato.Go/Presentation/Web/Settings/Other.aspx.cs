/*
 * Settings page for five general options, among them snapshot export naming, showing alarm
 * resources, the scheduler export start time and a restart-after time. Each request reads them
 * from the backend with a GET on "settings-generic"/"other", and the controls are filled only on
 * the first, non-postback load. Save on the toolbar gathers the values into a new DTO, posts it
 * only when no control failed validation, and reloads the controls and the reboot banner from the
 * DTO the backend returns.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared;
using Dalvato.Go.Person;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Generic_Other : WebPage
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
            #region Ajax Request Generic Settings Other
            // This GET runs on postbacks too, so the reboot banner below always follows the
            // backend's current SupervisorStatus.
            Dto<SettingsGenericOtherDto> settingsGenericOtherDto = Get<Dto<SettingsGenericOtherDto>>("settings-generic", "other").Data;
            #endregion Ajax Request Generic Settings Other

            SetLabels();
            // Attached again on every request so the toolbar click, raised after Page_Load,
            // reaches the handler.
            ToolBar1.ButtonClick += new ButtonClickEventHandler(PageToolbar1_ButtonClick);

            // On a postback the user's edits stay in the controls until the save handler reads
            // them.
            if (!IsPostBack)
            {
                LoadValues(settingsGenericOtherDto.Result);
            }

            GeneralMessageSystemNeedRestart.Initialize(ToolBar1, SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT)), settingsGenericOtherDto.SupervisorStatus.RestartNeeded);

            // This control is hidden on every request, yet LoadValues still fills it and the save
            // handler still reads it into the DTO.
            settingsShowAlarmResourcesInRealTimeData.Visible = false;
        }

        protected override void SetLabels()
        {
            literalSendingLifeTestNotificationsGroupTitle.Text = SanitizationHelper.Sanitize(Translate(Constants.DictionaryConstants.SENDING_LIFE_TEST_NOTIFICATIONS));
        }

        protected override void SetImages()
        {
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(Constants.DictionaryConstants.GENERIC_SETTINGS));
            PageTitle1.AddLevel(Translate(Constants.DictionaryConstants.TELEVIS_TWIN));
        }
        #endregion

        #region Eventhandlers

        /// <summary>
        /// Only SavePage is handled; each of the five controls is read with StoreValue, and the
        /// post happens only when the shared list is still empty.
        /// </summary>
        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            if (ea.ToolbarButtonType == ToolbarButtonType.SavePage)
            {
                List<String> validationFailedControlIDList = new List<String>();
                SettingsGenericOtherDto settingsGenericOtherDto = new SettingsGenericOtherDto();
                settingsGenericOtherDto.NamingSnapshotExportParameters = settingsNamingSnapshotExportParameters.StoreValue(validationFailedControlIDList);
                settingsGenericOtherDto.ShowAlarmResourcesInHistoricalData = settingsShowAlarmResourcesInHistoricalData.StoreValue(validationFailedControlIDList);
                settingsGenericOtherDto.ShowAlarmResourcesInRealTimeData = settingsShowAlarmResourcesInRealTimeData.StoreValue(validationFailedControlIDList);
                settingsGenericOtherDto.SchedulerDataExportStartTime = settingsSchedulerDataExportStartTime.StoreValue(validationFailedControlIDList);
                settingsGenericOtherDto.RestartAfterTime = settingsRestartAfterTime.StoreValue(validationFailedControlIDList);

                if (validationFailedControlIDList.Count == 0)
                {

                    #region Ajax Request Save Generic Settings Other
                    #region DTO
                    Dto<SettingsGenericOtherDto> settingsGenericOtherDtoResult = Post<SettingsGenericOtherDto, SettingsGenericOtherDto>(settingsGenericOtherDto, "settings-generic", "other").Data;

                    #endregion DTO

                    if (settingsGenericOtherDtoResult.IsError)
                    {
                        GeneralMessage1.Type = GeneralMessageType.Stop;
                        GeneralMessage1.Text = settingsGenericOtherDtoResult.Message;
                    }
                    #endregion Ajax Request Save Generic Settings Other

                    // The controls are reloaded from the returned DTO even when IsError is set.
                    LoadValues(settingsGenericOtherDtoResult.Result);
                    GeneralMessageSystemNeedRestart.Initialize(ToolBar1, Translate(Constants.DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT), settingsGenericOtherDtoResult.SupervisorStatus.RestartNeeded);
                }
                else
                {
                    // On a validation failure nothing is posted and the inputs keep what the user
                    // entered.
                    GeneralMessage1.Type = GeneralMessageType.Stop;
                    GeneralMessage1.Text = Translate(Constants.DictionaryConstants.SOME_VALUES_ARE_NOT_VALID_PLEASE_SEE_BELOW);
                }
            }
        }

        
        #endregion Eventhandlers
        #region Methods

        /// <summary>
        /// Sets each control's Setting first and then calls LoadValue, since LoadValue shows the
        /// Setting that was just assigned.
        /// </summary>
        private void LoadValues(SettingsGenericOtherDto dto)
        {
            settingsNamingSnapshotExportParameters.Setting = dto.NamingSnapshotExportParameters;
            settingsShowAlarmResourcesInHistoricalData.Setting = dto.ShowAlarmResourcesInHistoricalData;
            settingsShowAlarmResourcesInRealTimeData.Setting = dto.ShowAlarmResourcesInRealTimeData;
            settingsSchedulerDataExportStartTime.Setting = dto.SchedulerDataExportStartTime;
            settingsRestartAfterTime.Setting = dto.RestartAfterTime;

            settingsNamingSnapshotExportParameters.LoadValue();
            settingsShowAlarmResourcesInHistoricalData.LoadValue();
            settingsShowAlarmResourcesInRealTimeData.LoadValue();
            settingsSchedulerDataExportStartTime.LoadValue();
            settingsRestartAfterTime.LoadValue();
        }

        #endregion Methods
    }
}
