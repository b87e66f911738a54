/*
 * Builds the main navigation menu on each load: five translated tab labels, then one MngLevSub
 * item per menu entry with a translated caption and a target page. Each MngLevSub turns its stored
 * caption, URL and CSS class into an anchor in its own Page_Load. Because ASP.NET raises Load on a
 * parent before its children, SetMenu has filled every item before the items build their markup.
 * The settings tab also depends on the session's offline-network flag.
 */
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web;
using Dalvato.Go.Presentation.Web.Helpers;
using System;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class MenuGeneral : WebUserControl
    {
        /// <summary>
        /// Dictionary key passed straight to Translate for the archive settings caption, where the
        /// other items use a DictionaryConstants entry.
        /// </summary>
        private const short ArchiveDictionaryKey = 30065;

        protected System.Web.UI.WebControls.Label mngTabLbl99;
        protected System.Web.UI.WebControls.Label mngTabLbl0;
        protected System.Web.UI.WebControls.Label mngTabLbl1;
        protected System.Web.UI.WebControls.Label mngTabLbl2;
        protected System.Web.UI.WebControls.Label mngTabLbl3;
        protected System.Web.UI.WebControls.Label mngTabLbl4;
        /// <summary>
        /// SetMenu calls SetAttributes on every one of these 26 item controls, giving each a
        /// caption and a URL.
        /// </summary>
        protected MngLevSub dataOverview;
        protected MngLevSub dataRealTimeTable;
        protected MngLevSub dataHistoricalTable;
        protected MngLevSub dataHistoricalChart;
        protected MngLevSub energyReportTable;
        protected MngLevSub energyReportChart;
        protected MngLevSub alarmsRealTimeAlarms;
        protected MngLevSub alarmsHistoricalAlarms;
        protected MngLevSub toolsStartStop;
        protected MngLevSub toolsCommands;
        protected MngLevSub toolsParameters;
        protected MngLevSub toolsRVD;
        protected MngLevSub toolsLayout;
        protected MngLevSub settingsNetworks;
        protected MngLevSub settingsAccounts;
        protected MngLevSub settingsAlarms;
        protected MngLevSub settingsScheduler;
        protected MngLevSub settingsArchive;
        protected MngLevSub settingsGeneral;
        protected MngLevSub settingsOnlineOfflineToggle;
        protected MngLevSub computerInformation;
        protected MngLevSub computerUpgrade;
        protected MngLevSub computerReboot;
        protected MngLevSub computerUpdateLicense;
        protected MngLevSub computerBackupRestore;
        protected MngLevSub computerUserActivity;

        #region EVENTS

        #region UC_Events

        /// <summary>
        /// Runs on every request, postbacks included, so captions and the offline toggle are
        /// recomputed each time.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.SetMenu();
        }

        #endregion UC_Events

        #endregion EVENTS

        #region METHODS

        private void SetMenu()
        {
            // The five top-level tab captions, in the order DATA, ALARMS, TOOLS, SETTINGS and
            // COMPUTER, each translated and then sanitized.
            mngTabLbl0.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.DATA));
            mngTabLbl1.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.ALARMS));
            mngTabLbl2.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.TOOLS));
            mngTabLbl3.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.SETTINGS));
            mngTabLbl4.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.COMPUTER));

            //TAB "DATA"
            this.dataOverview.SetAttributes(this.Translate(DictionaryConstants.OVERVIEW), "/Data/Overview.aspx");
            // Data tab. Historical table, historical chart and both energy reports share
            // /Data/Historical.aspx and differ only in the query: type picks Table or Chart, and
            // label picks None or Energy. For example, the energy chart item links to
            // /Data/Historical.aspx?type=Chart&label=Energy.
            this.dataRealTimeTable.SetAttributes(this.Translate(DictionaryConstants.REAL_TIME_TABLE), "/Data/RealTimeTable.aspx");
            this.dataHistoricalTable.SetAttributes(this.Translate(DictionaryConstants.HISTORICAL_TABLE), "/Data/Historical.aspx" + "?type=Table" + "&label=None");
            this.dataHistoricalChart.SetAttributes(this.Translate(DictionaryConstants.HISTORICAL_CHART), "/Data/Historical.aspx" + "?type=Chart" + "&label=None");
            this.energyReportTable.SetAttributes(this.Translate(DictionaryConstants.ENERGY_TABLE), "/Data/Historical.aspx" + "?type=Table" + "&label=Energy");
            this.energyReportChart.SetAttributes(this.Translate(DictionaryConstants.ENERGY_CHART), "/Data/Historical.aspx" + "?type=Chart" + "&label=Energy");

            //TAB "ALARMS"
            this.alarmsRealTimeAlarms.SetAttributes(this.Translate(DictionaryConstants.REAL_TIME_ALARMS), "/Alarms/RealTimeAlarms_View.aspx");
            this.alarmsHistoricalAlarms.SetAttributes(this.Translate(DictionaryConstants.HISTORICAL_ALARMS), "/Alarms/AlarmHistory01.aspx");

            //TAB "TOOLS"
            this.toolsStartStop.SetAttributes(this.Translate(DictionaryConstants.START_RUN) + "/" + this.Translate(DictionaryConstants.STOP), "/Tools/StartStop.aspx");
            // The start/stop item above joins two translated captions with a literal slash into
            // one label.
            this.toolsCommands.SetAttributes(this.Translate(DictionaryConstants.COMMANDS), "/Tools/Commands.aspx");
            this.toolsParameters.SetAttributes(this.Translate(DictionaryConstants.PARAMETERS), "/Tools/Parameters01.aspx");

            this.toolsRVD.SetAttributes(this.Translate(DictionaryConstants.RVD), "/Tools/RVD01.aspx");
            this.toolsLayout.SetAttributes(this.Translate(DictionaryConstants.LAYOUT), "/Tools/Layout01.aspx");

            //TAB "SETTINGS"
            this.settingsNetworks.SetAttributes(this.Translate(DictionaryConstants.INTERFACES), "/Settings/Networks_Physical.aspx");
            // MngLevSub writes this CSS class as the anchor's class attribute. In this tab, the
            // interfaces, alarms, scheduler and offline toggle items get the same class, and no
            // other item does.
            settingsNetworks.ObjCssClass= "keep-menu-item-when-offline-network";
            this.settingsAccounts.SetAttributes(this.Translate(DictionaryConstants.USERS), "/Settings/Accounts_View.aspx");
            this.settingsAlarms.SetAttributes(this.Translate(DictionaryConstants.ALARMS), "/Settings/Alarms_View.aspx");
            this.settingsAlarms.ObjCssClass= "keep-menu-item-when-offline-network";
            this.settingsScheduler.SetAttributes(this.Translate(DictionaryConstants.SCHEDULER), "/Settings/Scheduler_View.aspx");
            this.settingsScheduler.ObjCssClass= "keep-menu-item-when-offline-network";
            this.settingsArchive.SetAttributes(this.Translate(ArchiveDictionaryKey), "/Settings/Archive_View.aspx");
            this.settingsGeneral.SetAttributes(this.Translate(DictionaryConstants.GENERIC_SETTINGS), "/Settings/Generic_System.aspx");
            // Both branches link to the same URL with toggle_offline=1. Only the caption differs:
            // it offers to enter offline mode while the session is online, and to leave it once
            // the session is offline.
            if(!SessionHelper.IsInOfflineNetworkMode) {
                this.settingsOnlineOfflineToggle.SetAttributes(this.Translate(DictionaryConstants.MENU_ITEM_GOTO_OFFLINE_MODE), "/Settings/Networks_Offline.aspx?toggle_offline=1");
            } else {
                this.settingsOnlineOfflineToggle.SetAttributes(this.Translate(DictionaryConstants.MENU_ITEM_EXIT_OFFLINE_MODE), "/Settings/Networks_Offline.aspx?toggle_offline=1");
            }
            settingsOnlineOfflineToggle.ObjCssClass= "keep-menu-item-when-offline-network";

            //TAB "Computer"
            this.computerInformation.SetAttributes(this.Translate(DictionaryConstants.INFORMATION), "/Computer/Information_General.aspx");
            this.computerUpgrade.SetAttributes(this.Translate(DictionaryConstants.UPGRADE), "/Computer/ComputerUpgrade.aspx");
            this.computerReboot.SetAttributes(this.Translate(DictionaryConstants.REBOOT), "/Computer/ComputerReboot.aspx");
            this.computerUpdateLicense.SetAttributes(this.Translate(DictionaryConstants.UPDATE_LICENSE), "/Computer/UpdateLicense.aspx");
            // These two captions are looked up by indexing the DictionaryConstants entries with
            // the current CultureCode instead of going through Translate.
            this.computerBackupRestore.SetAttributes(DictionaryConstants.BACKUP_AND_RESTORE[this.CultureCode], "/Computer/BackupRestore.aspx");
            this.computerUserActivity.SetAttributes(DictionaryConstants.ACTIVITY_LOGGING[this.CultureCode], "/Computer/UserActivity.aspx");
        }
        #endregion METHODS

        #region NOT_USED

        /// <summary>
        /// Both overrides are empty; this control assigns all its text in SetMenu and has no images
        /// to set.
        /// </summary>
        protected override void SetLabels()
        {
        }

        protected override void SetImages()
        {
        }

        #endregion NOT_USED
    }
}
