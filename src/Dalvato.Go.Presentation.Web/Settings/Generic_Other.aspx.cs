/*
 * Settings page that edits five generic settings through bound settings controls. Page_Load binds
 * each control to its GenericSettings entry on every request. It loads stored values only on the
 * first request, so a postback keeps the values the user edited. While data acquisition runs,
 * Page_Load swaps the toolbar's edit commands. On save, each control's StoreValue returns error
 * messages that are gathered into one list. Any error shows a stop message on the page.
 */
using Dalvato.Go.Business.Users;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;


// ReSharper disable once CheckNamespace
namespace Dalvato.Go.Presentation.Web.Settings
{
    public class Generic_Other : WebPage
    {
        #region CONTROLS MAPPINGS

        protected Content Content4;
        protected SubtabMenuGenericSettings SubtabMenuGenericSettings1;
        protected Content Content1;
        protected ToolBar ToolBar1;
        protected Content Css1;
        protected Literal modalPopupCSSLink;
        protected Content topForm;
        protected PopupStartStop popupStartStop;
        protected Content Content3;
        protected GeneralMessageServiceNeedRestart GeneralMessageSystemNeedRestart;
        protected GeneralMessage GeneralMessage1;
        protected SettingsNeedRestartLegend SettingsNeedRestartLegend1;
        protected Literal literalSendingLifeTestNotificationsGroupTitle;
        protected SettingsBoolean settingsNamingSnapshotExportParameters;
        protected SettingsBoolean settingsShowAlarmResourcesInHistoricalData;
        protected SettingsBoolean settingsShowAlarmResourcesInRealTimeData;
        protected SettingsTimeSpan settingsSchedulerDataExportStartTime;
        protected SettingsTimeSpan settingsRestartAfterTime;
        protected Content Content5;

        protected PageTitle PageTitle1;

        protected override int BusinessFunctionId
        {
            get { return 6; }
        }

        #endregion

        #region EVENT HANDLERS

        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            switch (ea.ToolbarButtonType)
            {
                case ToolbarButtonType.SavePage:
                    // All five controls store in turn, whatever earlier ones returned, so the list
                    // holds the errors of every invalid field at once.
                    var errorMessagesList = new List<string>();

                    errorMessagesList.AddRange(settingsNamingSnapshotExportParameters.StoreValue());
                    errorMessagesList.AddRange(settingsShowAlarmResourcesInHistoricalData.StoreValue());
                    errorMessagesList.AddRange(settingsShowAlarmResourcesInRealTimeData.StoreValue());
                    errorMessagesList.AddRange(settingsSchedulerDataExportStartTime.StoreValue());
                    errorMessagesList.AddRange(settingsRestartAfterTime.StoreValue());

                    if (errorMessagesList.Count == 0)
                    {
                        var user = Session["WebUser"] as User;
                    }
                    else
                    {
                        // When any control reported an error, the general message switches to Stop
                        // with the translated "some values are not valid" text.
                        GeneralMessage1.Type = GeneralMessageType.Stop;
                        GeneralMessage1.Text = Translate(Go.Constants.DictionaryConstants.SOME_VALUES_ARE_NOT_VALID_PLEASE_SEE_BELOW);
                    }
                    break;
            }
        }

        #endregion

        #region PAGE INIT

        /// <summary>
        /// Each control needs its Setting assigned first, which Page_Load does before it calls this
        /// method.
        /// </summary>
        private void LoadValues()
        {
            settingsNamingSnapshotExportParameters.LoadValue();
            settingsShowAlarmResourcesInHistoricalData.LoadValue();
            settingsShowAlarmResourcesInRealTimeData.LoadValue();
            settingsSchedulerDataExportStartTime.LoadValue();
            settingsRestartAfterTime.LoadValue();
        }

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // While acquisition is running, the normal edit commands are hidden and the
            // alternative edit-while-running command is shown instead.
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
            {
                ToolBar1.PageEditCommandsVisible = false;
                ToolBar1.EditPageWhenAcquisitionRunningVisible = true;
            }

            UC.PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);

            SetLabels();

            // ASP.NET does not keep event wiring between requests, so the handler is attached on
            // every load; the postback's click event is raised after Page_Load.
            ToolBar1.ButtonClick += PageToolbar1_ButtonClick;

            // The bindings are set on every request, before LoadValues and before the save handler
            // runs, because both of them use the bound Setting.
            settingsNamingSnapshotExportParameters.Setting = GenericSettings.NamingSnapshotExportParameters;
            settingsShowAlarmResourcesInHistoricalData.Setting = GenericSettings.ShowAlarmResourcesInHistoricalData;
            settingsShowAlarmResourcesInRealTimeData.Setting = GenericSettings.ShowAlarmResourcesInRealTimeData;
            settingsSchedulerDataExportStartTime.Setting = GenericSettings.SchedulerDataExportStartTime;
            settingsRestartAfterTime.Setting = GenericSettings.RestartAfterTime;

            // Loading only on the first request keeps posted values on a postback; reloading them
            // would overwrite the user's edits before StoreValue saves them.
            if (!IsPostBack)
            {
                LoadValues();
            }

            // Hands the reboot message the toolbar together with the translated "needs system
            // reboot" text.
            GeneralMessageSystemNeedRestart.Initialize(ToolBar1,
                Translate(Go.Constants.DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT));
        }

        protected override void SetLabels()
        {
            // The translated group title is sanitized here before it is placed into the literal's
            // unsanitized text.
            literalSendingLifeTestNotificationsGroupTitle.TextUnsanitized = SanitizationHelper.Sanitize(Translate(Go.Constants.DictionaryConstants.SENDING_LIFE_TEST_NOTIFICATIONS));
        }

        protected override void SetImages()
        {
        }

        /// <summary>
        /// Builds a two-level page title from translated labels: the generic settings level first,
        /// then the second level.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(Go.Constants.DictionaryConstants.GENERIC_SETTINGS));
            PageTitle1.AddLevel(Translate(Go.Constants.DictionaryConstants.TELEVIS_TWIN));
        }
    }
}
