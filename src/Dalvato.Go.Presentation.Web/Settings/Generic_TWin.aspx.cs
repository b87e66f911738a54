/*
 * Edits four time-span settings for twin life-test notifications: delay, period, retry timeout and
 * retry duration. Page_Load binds each SettingsTimeSpan control to its GenericSettings entry on
 * every request. It loads stored values only on the first request, so posted edits are not
 * overwritten, and hooks the toolbar's Save button. On save, every control stores its value and
 * returns its validation errors. The user action is traced only when no control reported an error;
 * otherwise a stop message is shown. While acquisition runs, the edit commands are hidden.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Users;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Presentation.Web;
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Business.UserActivityLogging;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class Generic_TWin : WebPage
    {
        #region CONTROLS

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
        protected SettingsTimeSpan settingsTimeSpanSendingLifeTestPeriod;
        protected SettingsTimeSpan settingsTimeSpanSendingLifeTestDelay;
        protected SettingsTimeSpan settingsTimeSpanSendingLifeTestRetryTimeout;
        protected SettingsTimeSpan settingsTimeSpanSendingLifeTestRetryDuration;
        protected Content Content5;
        protected PageTitle PageTitle1;

        #endregion

        #region METHODS

        /// <summary>
        /// Each control reads the setting assigned to it in Page_Load, so the Setting properties
        /// must be set before this runs.
        /// </summary>
        private void LoadValues()
        {
            settingsTimeSpanSendingLifeTestDelay.LoadValue();
            settingsTimeSpanSendingLifeTestPeriod.LoadValue();
            settingsTimeSpanSendingLifeTestRetryTimeout.LoadValue();
            settingsTimeSpanSendingLifeTestRetryDuration.LoadValue();
        }

        #endregion

        #region EVENT HANDLERS

        protected void Page_Load(object sender, EventArgs e)
        {
            // Controllo se il sistema è in stato di Acquisizione
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
            {
                ToolBar1.PageEditCommandsVisible = false; // Disattivo i controlli di modifica dati tabella
                ToolBar1.EditPageWhenAcquisitionRunningVisible = true;     // Attivo l'avviso del blocco di modifica durante l'acquisizione
            }

            // Inclusione css delle modal popup
            Dalvato.Go.Presentation.Web.UC.PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);


            // Labels are set before the toolbar handler is attached and before the restart message
            // is initialized.
            SetLabels();

            // Gestione pulsanti toolbar
            ToolBar1.ButtonClick += PageToolbar1_ButtonClick;

            // Setting must be assigned on every request, because both LoadValues and StoreValue on
            // postback work on it.
            settingsTimeSpanSendingLifeTestDelay.Setting = GenericSettings.TwinLifeTestDelay;
            settingsTimeSpanSendingLifeTestPeriod.Setting = GenericSettings.TwinLifeTestInterval;

            settingsTimeSpanSendingLifeTestRetryTimeout.Setting = GenericSettings.TwinLifeTestRetryTimeout;
            settingsTimeSpanSendingLifeTestRetryDuration.Setting = GenericSettings.TwinLifeTestActionDuration;

            // Values are loaded only on the first request, so the user's posted entries are kept
            // across postbacks.
            if (!IsPostBack)
            {
                LoadValues();
            }

            // The restart message is bound to the toolbar on every request.
            GeneralMessageSystemNeedRestart.Initialize(
                ToolBar1, 
                Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT));
        }

        /// <summary>
        /// Gestione degli eventi dei pulsanti cliccati della Toolbar
        /// </summary>
        /// <param name="sender">Chi ha scaturito l'evento</param>
        /// <param name="ea">Parametri evento</param>
        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            switch (ea.ToolbarButtonType)
            {                
                case ToolbarButtonType.SavePage:
                    // Errors from all four controls are collected, and every control is stored
                    // even when an earlier one fails, so each invalid field reports its own error.
                    List<string> strErrors = new List<string>();

                    strErrors.AddRange(settingsTimeSpanSendingLifeTestDelay.StoreValue());
                    strErrors.AddRange(settingsTimeSpanSendingLifeTestPeriod.StoreValue());
                    strErrors.AddRange(settingsTimeSpanSendingLifeTestRetryTimeout.StoreValue());
                    strErrors.AddRange(settingsTimeSpanSendingLifeTestRetryDuration.StoreValue());
                    
                    // The trace records the four Setting values as strings, in the order delay,
                    // period, retry timeout, retry duration.
                    if (strErrors.Count == 0)
                    {
                        var currentUser = this.User;

                        UserAction.Instance.Trace(
                            currentUser,
                            UserActivityLoggingType.Change,
                            UserActivityLoggingMessages.GeneralSettingsTwinModifyAndSave,
                            new SettingsTwinInfo(settingsTimeSpanSendingLifeTestDelay.Setting.ToString(), settingsTimeSpanSendingLifeTestPeriod.Setting.ToString(), settingsTimeSpanSendingLifeTestRetryTimeout.Setting.ToString(), settingsTimeSpanSendingLifeTestRetryDuration.Setting.ToString()));
                    }
                    else
                    {
                        // Shown as a stop message; details are in the per-field errors returned by
                        // StoreValue.
                        GeneralMessage1.Type = GeneralMessageType.Stop;
                        GeneralMessage1.Text = Translate(DictionaryConstants.SOME_VALUES_ARE_NOT_VALID_PLEASE_SEE_BELOW);
                    }
                    break;               
            }
        }

        protected override void SetImages()
        {
            
        }

        protected override void SetLabels()
        {
            // The translated title is sanitized first and then assigned through TextUnsanitized.
            literalSendingLifeTestNotificationsGroupTitle.TextUnsanitized = SanitizationHelper.Sanitize(Translate(DictionaryConstants.SENDING_LIFE_TEST_NOTIFICATIONS));
            GeneralMessageSystemNeedRestart.Text = Translate(DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT);
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.GENERIC_SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.TELEVIS_TWIN));
        }

        // Gestione permessi utente su questa pagina
        protected override int BusinessFunctionId {
            get { return 6; }
        }

        #endregion
    }

}
