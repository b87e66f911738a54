/*
 * Gathers as string constants the paths of the application's pages, master pages, user controls,
 * stylesheets and report files, plus one query key with two values, so callers name a location
 * instead of repeating its text. Most paths begin with "/", the two user-control paths begin with
 * "~/", and of the two report entries one is a bare file name while the other begins with "/".
 * Every member is const, so C# copies its value into each compiled caller, and an edited path
 * reaches another assembly only once that assembly is rebuilt. The class keeps no state and needs
 * no call order.
 */
namespace Dalvato.Go.Presentation.Web.Constants
{
    /// <summary>
    /// This class contain a list of reusable literals
    /// </summary>
    public static class WebFormsConstants
    {
        /// <summary>
        /// Alarms/AlarmHistory01.aspx
        /// </summary>
        public const string ALARMS_HISTORICAL_ALARMS_01_ASPX = "/Alarms/AlarmHistory01.aspx";

        /// <summary>
        /// Alarms/AlarmHistory02.aspx
        /// </summary>
        public const string ALARMS_HISTORICAL_ALARMS_02_ASPX = "/Alarms/AlarmHistory02.aspx";

        /// <summary>
        /// Third page of the alarm-history sequence under /Alarms, after the 01 and 02 entries
        /// above; like them its value starts with "/" and spells the page's file name exactly, so
        /// the text must change together with the file if the page is renamed.
        /// </summary>
        public const string ALARMS_HISTORICAL_ALARMS_03_ASPX = "/Alarms/AlarmHistory03.aspx";

        /// <summary>
        /// Alarms/AlarmHistory02Report.aspx
        /// </summary>
        public const string ALARMS_HISTORICAL_ALARMS_02_REPORT_ASPX = "/Alarms/AlarmHistory02Report.aspx";

        /// <summary>Alarms/AlarmHistory03_dets.aspx</summary>
        public const string ALARMS_HISTORY_DETAILS_ASPX = "/Alarms/AlarmHistory03_dets.aspx";

        /// <summary>
        /// Alarm History Details Report
        /// </summary>
        public const string ALARMs_HISTORY_DETAILS_RPT = "AlarmHistoryDetails.rpt";

        /// <summary>Alarms/RealTimeAlarms_Acknowledge.aspx</summary>
        public const string ALARMS_REAL_TIME_ALARMS_ACKNOWLEDGE = "/Alarms/RealTimeAlarms_Acknowledge.aspx";

        /// <summary>Alarms/RealTimeAlarms_View.aspx</summary>
        public const string ALARMS_REAL_TIME_ALARMS_VIEW_ASPX = "/Alarms/RealTimeAlarms_View.aspx";

        /// <summary>Mobile/RealTimeDataTableMobile.aspx</summary>
        public const string ALARMS_MOBILE_REAL_TIME_ALARMS_MOBILE_ASPX = "/Mobile/RealTimeDataTableMobile.aspx";

        /// <summary>Mobile/AlarmStatusMobile.aspx</summary>
        public const string ALARM_STATUS_MOBILE_ASPX = "/Mobile/AlarmStatusMobile.aspx";

        /// <summary>Computer/Information.aspx</summary>
        public const string COMPUTER_INFORMATION_ASPX = "/Computer/Information.aspx";

        /// <summary>Computer/Printers.aspx</summary>
        public const string COMPUTER_PRINTERS_ASPX = "/Computer/Printers.aspx";

        /// <summary>Computer/Fax.aspx</summary>
        public const string COMPUTER_FAX_ASPX = "/Computer/Fax.aspx";

        /// <summary>Computer/SMS.aspx</summary>
        public const string COMPUTER_SMS_ASPX = "/Computer/SMS.aspx";

        /// <summary>Computer/Email.aspx</summary>
        public const string COMPUTER_EMAIL_ASPX = "/Computer/Email.aspx";

        /// <summary>Computer/Communication.aspx</summary>
        public const string COMPUTER_COMMUNICATIONS_ASPX = "/Computer/Communication.aspx";

        /// <summary>Computer/Information_General.aspx</summary>
        public const string COMPUTER_INFORMATION_GENERAL_ASPX = "/Computer/Information_General.aspx";

        /// <summary>Computer/Information_Networking.aspx</summary>
        public const string COMPUTER_INFORMATION_NETWORKING_ASPX = "/Computer/Information_Networking.aspx";

        /// <summary>Computer/ComputerUpgrade.aspx</summary>
        public const string COMPUTER_UPGRADE_ASPX = "/Computer/ComputerUpgrade.aspx";

        /// <summary>Computer/ComputerUpgrade_Plant.aspx</summary>
        public const string COMPUTER_UPGRADE_PLANT_ASPX = "/Computer/ComputerUpgrade_Plant.aspx";

        /// <summary>Computer/ComputerUpgrade_Algorithms.aspx</summary>
        public const string COMPUTER_UPGRADE_ALGORITHMS_ASPX = "/Computer/ComputerUpgrade_Algorithms.aspx";

        /// <summary>Computer/ComputerUpgrade_Drivers.aspx</summary>
        public const string COMPUTER_UPGRADE_DRIVERS_ASPX = "/Computer/ComputerUpgrade_Drivers.aspx";

        /// <summary>Computer/ComputerReboot.aspx</summary>
        public const string COMPUTER_REBOOT_ASPX = "/Computer/ComputerReboot.aspx";

        /// <summary>Computer/UpdateLicense.aspx</summary>
        public const string COMPUTER_UPDATELICENSE_ASPX = "/Computer/UpdateLicense.aspx";

        /// <summary>Computer/BackupRestore.aspx</summary>
        public const string COMPUTER_BACKUPRESTORE_ASPX = "/Computer/BackupRestore.aspx";

        /// <summary>Computer/UserActivity.aspx</summary>
        public const string COMPUTER_USERACTIVITY_ASPX = "/Computer/UserActivity.aspx";


        /// <summary>/CourtesyPage.aspx</summary>
        public const string COURTESY_PAGE_ASPX = "/CourtesyPage.aspx";

        /// <summary>/Mobile/CourtesyPageMobile.aspx</summary>
        public const string COURTESY_PAGE_MOBILE_ASPX = "/Mobile/CourtesyPageMobile.aspx";

        /// <summary>Data/Overview.aspx</summary>
        public const string DATA_OVERVIEW_ASPX = "/Data/Overview.aspx";

        /// <summary>/Data/RealTimeTable.aspx</summary>
        public const string DATA_REAL_TIME_TABLE_ASPX = "/Data/RealTimeTable.aspx";

        /// <summary>~/UC/RealTimeDataTable.ascx</summary>
        public const string DATA_REAL_TIME_TABLE_ASCX = "~/UC/RealTimeDataTable.ascx";

        /// <summary>/Data/RealTimeChart.aspx</summary>
        public const string DATA_REAL_TIME_CHART_ASPX = "/Data/RealTimeChart.aspx";

        /// <summary>
        /// Key text "type" for the historical 01 flow; it pairs with one of the two values that
        /// follow, giving for example type=Table or type=Chart when key and value are joined, as
        /// the QUERY and QUERYVALUE parts of the names indicate.
        /// </summary>
        public const string HISTORICAL01_QUERY_TYPE = "type";
        /// <summary>
        /// Value that selects the table form; the text "Table" starts with a capital letter, so any
        /// case-sensitive comparison against an incoming value must use this same spelling.
        /// </summary>
        public const string HISTORICAL01_QUERYVALUE_TYPE_TABLE = "Table";
        /// <summary>
        /// Value that selects the chart form, the alternative to "Table" for the same "type" key;
        /// only these two values are defined here, so any other value has no matching constant.
        /// </summary>
        public const string HISTORICAL01_QUERYVALUE_TYPE_CHART = "Chart";

        /// <summary>/Data/HistoricalTable_01.aspx</summary>
        public const string DATA_HISTORICAL_01_ASPX = "/Data/HistoricalTable_01.aspx";

        /// <summary>/Data/HistoricalTable_02.aspx</summary>
        public const string DATA_HISTORICAL_02_ASPX = "/Data/HistoricalTable_02.aspx";

        /// <summary>
        /// Lite variant of the historical 02 page; its value shares the "/Data/HistoricalTable_02"
        /// stem with DATA_HISTORICAL_02_ASPX and differs only by "Lite" before ".aspx", so code
        /// that tells the two pages apart must compare the whole path, not the stem.
        /// </summary>
        public const string DATA_HISTORICAL_02_LITE_ASPX = "/Data/HistoricalTable_02Lite.aspx";

        /// <summary>/Data/HistoricalTable_03.aspx</summary>
        public const string DATA_HISTORICAL_TABLE_ASPX = "/Data/HistoricalTable_03.aspx";

        /// <summary>/Data/HistoricalChart_03.aspx</summary>
        public const string DATA_HISTORICAL_CHART_ASPX = "/Data/HistoricalChart_03.aspx";

        /// <summary>/Data/Historical.aspx</summary>
        public const string DATA_HISTORICAL_ASPX = "/Data/Historical.aspx";

        /// <summary>/Data/Logging.aspx</summary>
        public const string DATA_LOGGING_ASPX = "/Data/Logging.aspx";

        /// <summary>/Data/Logging01.aspx</summary>
        public const string DATA_LOGGING_01_ASPX = "/Data/Logging01.aspx";

        /// <summary>/Data/Logging02.aspx</summary>
        public const string DATA_LOGGING_02_ASPX = "/Data/Logging02.aspx";

        /// <summary>/Data/DataArchive.aspx</summary>
        public const string DATA_ARCHIVE_ASPX = "/Data/DataArchive.aspx";

        /// <summary>/Data/DataArchive_Historical01.aspx</summary>
        public const string DATA_ARCHIVE_HISTORICAL_01_ASPX = "/Data/DataArchive_Historical01.aspx";

        /// <summary>/Data/DataArchive_Historical02.aspx</summary>
        public const string DATA_ARCHIVE_HISTORICAL_02_ASPX = "/Data/DataArchive_Historical02.aspx";

        /// <summary>/Data/DataArchive_HistoricalTable.aspx</summary>
        public const string DATA_ARCHIVE_HISTORICAL_TABLE_ASPX = "/Data/DataArchive_HistoricalTable.aspx";

        /// <summary>/Data/DataArchive_HistoricalChart.aspx</summary>
        public const string DATA_ARCHIVE_HISTORICAL_CHART_ASPX = "/Data/DataArchive_HistoricalChart.aspx";

        /// <summary>/Data/DataArchive_HistoricalAlarms_01.aspx</summary>
        public const string DATA_ARCHIVE_HISTORICAL_ALARMS_01_ASPX = "/Data/DataArchive_HistoricalAlarms_01.aspx";

        /// <summary>/Data/DataArchive_HistoricalAlarms_02.aspx</summary>
        public const string DATA_ARCHIVE_HISTORICAL_ALARMS_02_ASPX = "/Data/DataArchive_HistoricalAlarms_02.aspx";

        /// <summary>/Mobile/RealTimeTableMobile.aspx</summary>
        public const string DATA_MOBILE_REAL_TIME_TABLE_MOBILE_ASPX = "/Mobile/RealTimeTableMobile.aspx";

        /// <summary>~/UC/RealTimeDataTableMobile.ascx</summary>
        public const string DATA_MOBILE_REAL_TIME_TABLE_MOBILE_ASCX = "~/UC/RealTimeDataTableMobile.ascx";

        /// <summary>/WorkingArea.master</summary>
        public const string WORKING_AREA_MASTER = "/WorkingArea.master";

        /// <summary>/media/css/style.css</summary>
        public const string STYLE_CSS = "/media/css/style.css";

        /// <summary>/Index.aspx</summary>
        public const string INDEX_ASPX = "/Index.aspx";

        /// <summary>/Login.aspx</summary>
        public const string LOGIN_ASPX = "/Login.aspx";

        /// <summary>/Mobile/WorkingAreaMobile.master</summary>
        public const string WORKING_AREA_MOBILE_MASTER = "/Mobile/WorkingAreaMobile.master";

        /// <summary>/media/css/stylemobile.css</summary>
        public const string STYLE_MOBILE_CSS = "/media/css/stylemobile.css";

        /// <summary>/Mobile/IndexMobile.aspx</summary>
        public const string INDEX_MOBILE_ASPX = "/Mobile/IndexMobile.aspx";

        /// <summary>/Mobile/LoginMobile.aspx</summary>
        public const string LOGIN_MOBILE_ASPX = "/Mobile/LoginMobile.aspx";

        /// <summary>/Settings/Accounts_View.aspx</summary>
        public const string SETTINGS_ACCOUNTS_VIEW_ASPX = "/Settings/Accounts_View.aspx";

        /// <summary>/Settings/Accounts_Groups.aspx</summary>
        public const string SETTINGS_ACCOUNTS_GROUPS_ASPX = "/Settings/Accounts_Groups.aspx";

        /// <summary>/Settings/Accounts_Users.aspx</summary>
        public const string SETTINGS_ACCOUNTS_USERS_ASPX = "/Settings/Accounts_Users.aspx";

        /// <summary>/Settings/Alarms_View.aspx</summary>
        public const string SETTINGS_ALARMS_VIEW_ASPX = "/Settings/Alarms_View.aspx";

        /// <summary>/Settings/Alarms_Categories.aspx</summary>
        public const string SETTINGS_ALARMS_CATEGORIES_ASPX = "/Settings/Alarms_Categories.aspx";

        /// <summary>/Settings/Networks_Offline_Alarms_Categories.aspx</summary>
        public const string SETTINGS_NETWORKS_OFFLINE_ALARMS_CATEGORIES_ASPX = "/Settings/Networks_Offline_Alarms_Categories.aspx";

        /// <summary>/Settings/Alarms_Actions.aspx</summary>
        public const string SETTINGS_ALARMS_ACTIONS_ASPX = "/Settings/Alarms_Actions.aspx";

        /// <summary>/Settings/Alarms_Timeframes.aspx</summary>
        public const string SETTINGS_ALARMS_TIMEFRAMES_ASPX = "/Settings/Alarms_Timeframes.aspx";

        /// <summary>/Settings/Archive_View.aspx</summary>
        public const string SETTINGS_ARCHIVE_VIEW_ASPX = "/Settings/Archive_View.aspx";

        /// <summary>/Settings/Archive_Control.aspx</summary>
        public const string SETTINGS_ARCHIVE_CONTROL_ASPX = "/Settings/Archive_Control.aspx";

        /// <summary>/Settings/Archive_Manage.aspx</summary>
        public const string SETTINGS_ARCHIVE_MANAGE_ASPX = "/Settings/Archive_Manage.aspx";

        /// <summary>/Settings/LayoutDesigner01.aspx</summary>
        public const string SETTINGS_LAYOUT_DESIGNER_01_ASPX = "/Settings/LayoutDesigner01.aspx";

        /// <summary>/Settings/LayoutDesigner02.aspx</summary>
        public const string SETTINGS_LAYOUT_DESIGNER_02_ASPX = "/Settings/LayoutDesigner02.aspx";

        /// <summary>/Settings/Networks_Discover.aspx</summary>
        public const string SETTINGS_NETWORKS_DISCOVER_ASPX = "/Settings/Networks_Discover.aspx";

        /// <summary>/Settings/Networks_Discover_01.aspx</summary>
        public const string SETTINGS_NETWORKS_DISCOVER_01_ASPX = "/Settings/Networks_Discover_01.aspx";

        /// <summary>
        /// The 01B in the name does not appear in the value: the page file is
        /// Networks_Discover_01Interfaces.aspx, so searching the constants by that file name will
        /// not lead here through the constant's name.
        /// </summary>
        public const string SETTINGS_NETWORKS_DISCOVER_01B_ASPX = "/Settings/Networks_Discover_01Interfaces.aspx";

        /// <summary>/Settings/Networks_Discover_011.aspx</summary>
        public const string SETTINGS_NETWORKS_DISCOVER_01_SCAN_ASPX = "/Settings/Networks_Discover_011.aspx";

        /// <summary>/Settings/Networks_Discover_02.aspx</summary>
        public const string SETTINGS_NETWORKS_DISCOVER_02_ASPX = "/Settings/Networks_Discover_02.aspx";

        /// <summary>/Settings/Networks_Maintenance.aspx</summary>
        public const string SETTINGS_NETWORKS_MAINTENANCE_ASPX = "/Settings/Networks_Maintenance.aspx";

        /// <summary>/Settings/Networks_Algorithms.aspx</summary>
        public const string SETTINGS_NETWORKS_ALGORITHMS_ASPX = "/Settings/Networks_Algorithms.aspx";

        /// <summary>/Settings/Networks_DeviceTemplates.aspx</summary>
        public const string SETTINGS_NETWORKS_DEVICE_TEMPLATES_ASPX = "/Settings/Networks_DeviceTemplates.aspx";

        /// <summary>/Settings/Networks_Templates.aspx</summary>
        public const string SETTINGS_NETWORKS_TEMPLATES_ASPX = "/Settings/Networks_Templates.aspx";

        /// <summary>/Settings/Networks_SavedMessage.aspx</summary>
        public const string SETTINGS_NETWORKS_SAVED_MESSAGE_ASPX = "/Settings/Networks_SavedMessage.aspx";

        /// <summary>/Settings/Networks_Physical.aspx</summary>
        public const string SETTINGS_NETWORKS_PHYSICAL_ASPX = "/Settings/Networks_Physical.aspx";

        /// <summary>/Settings/Networks_View.aspx</summary>
        public const string SETTINGS_NETWORKS_VIEW_ASPX = "/Settings/Networks_View.aspx";

        /// <summary>/Settings/Networks_Energy.aspx</summary>
        public const string SETTINGS_NETWORKS_ENERGY_ASPX = "/Settings/Networks_Energy.aspx";

        /// <summary>/Settings/Networks_Offline.aspx</summary>
        public const string SETTINGS_NETWORKS_OFFLINE_ASPX = "/Settings/Networks_Offline.aspx";

        /// <summary>
        /// Page under the offline-network settings that shows discovery progress; its value begins
        /// with "/Settings/Networks_Offline_", like the other offline pages such as the offline
        /// alarm-categories and offline scheduler-actions entries.
        /// </summary>
        public const string SETTINGS_NETWORKS_OFFLINE_DISCOVERPROGRESS_ASPX = "/Settings/Networks_Offline_DiscoverProgress.aspx";
        /// <summary>
        /// Companion of the progress page above, showing the discovery result; both share the
        /// "/Settings/Networks_Offline_Discover" stem and differ only in the final word.
        /// </summary>
        public const string SETTINGS_NETWORKS_OFFLINE_DISCOVERRESULT_ASPX = "/Settings/Networks_Offline_DiscoverResult.aspx";

        /// <summary>/Settings/Recipients_View.aspx</summary>
        public const string SETTINGS_RECIPIENTS_VIEW_ASPX = "/Settings/Recipients_View.aspx";

        /// <summary>/Settings/Recipients_Receivers.aspx</summary>
        public const string SETTINGS_RECIPIENTS_RECEIVERS_ASPX = "/Settings/Recipients_Receivers.aspx";

        /// <summary>/Settings/Recipients_Routes.aspx</summary>
        public const string SETTINGS_RECIPIENTS_ROUTES_ASPX = "/Settings/Recipients_Routes.aspx";

        /// <summary>/Settings/Recipients_Availability.aspx</summary>
        public const string SETTINGS_RECIPIENTS_AVAILABILITY_ASPX = "/Settings/Recipients_Availability.aspx";

        /// <summary>/Settings/Recipients_Recipients.aspx</summary>
        public const string SETTINGS_RECIPIENTS_RECIPIENTS_ASPX = "/Settings/Recipients_Recipients.aspx";

        /// <summary>/Settings/Scheduler_View.aspx</summary>
        public const string SETTINGS_SCHEDULER_VIEW_ASPX = "/Settings/Scheduler_View.aspx";

        /// <summary>/Settings/Scheduler_Tasks.aspx</summary>
        public const string SETTINGS_SCHEDULER_TASKS_ASPX = "/Settings/Scheduler_Tasks.aspx";

        /// <summary>/Settings/Scheduler_Actions.aspx</summary>
        public const string SETTINGS_SCHEDULER_ACTIONS_ASPX = "/Settings/Scheduler_Actions.aspx";

        /// <summary>
        /// Offline-network version of SETTINGS_SCHEDULER_ACTIONS_ASPX; although it sits among the
        /// scheduler entries, its value uses the "Networks_Offline_" naming, so a search for
        /// "Scheduler_Actions" finds both pages and the right one must be picked by that prefix.
        /// </summary>
        public const string SETTINGS_NETWORKS_OFFLINE_SCHEDULER_ACTIONS_ASPX = "/Settings/Networks_Offline_Scheduler_Actions.aspx";

        /// <summary>/Settings/Scheduler_Devices.aspx</summary>
        public const string SETTINGS_SCHEDULER_DEVICES_ASPX = "/Settings/Scheduler_Devices.aspx";

        /// <summary>/Settings/Scheduler_Periodicity.aspx</summary>
        public const string SETTINGS_SCHEDULER_PERIODICITY_ASPX = "/Settings/Scheduler_Periodicity.aspx";

        /// <summary>/Settings/Scheduler_Prints.aspx</summary>
        public const string SETTINGS_SCHEDULER_PRINTS_ASPX = "/Settings/Scheduler_Prints.aspx";

        /// <summary>/Settings/Generic_System.aspx</summary>
        public const string SETTINGS_GENERALSETTINGS_SYSTEM_ASPX = "/Settings/Generic_System.aspx";

        /// <summary>/Settings/Generic_Twin.aspx</summary>
        public const string SETTINGS_GENERALSETTINGS_TWIN_ASPX = "/Settings/Generic_Twin.aspx";

        /// <summary>/Settings/Generic_Alarms.aspx</summary>
        public const string SETTINGS_GENERALSETTINGS_ALARMS_ASPX = "/Settings/Generic_Alarms.aspx";

        /// <summary>/Settings/Generic_Media.aspx</summary>
        public const string SETTINGS_GENERALSETTINGS_MEDIA_ASPX = "/Settings/Generic_Media.aspx";

        /// <summary>/Settings/Generic_Other.aspx</summary>
        public const string SETTINGS_GENERALSETTINGS_OTHER_ASPX = "/Settings/Generic_Other.aspx";

        /// <summary>/Tools/StartStop.aspx</summary>
        public const string TOOLS_START_STOP_ASPX = "/Tools/StartStop.aspx";

        /// <summary>/Tools/Commands.aspx</summary>
        public const string TOOLS_COMMANDS_ASPX = "/Tools/Commands.aspx";

        /// <summary>/Tools/Layout01.aspx</summary>
        public const string TOOLS_LAYOUT_01_ASPX = "/Tools/Layout01.aspx";

        /// <summary>/Tools/Layout02.aspx</summary>
        public const string TOOLS_LAYOUT_02_ASPX = "/Tools/Layout02.aspx";

        /// <summary>/Tools/Parameters01.aspx</summary>
        public const string TOOLS_PARAMETERS_01_ASPX = "/Tools/Parameters01.aspx";

        /// <summary>/Tools/Parameters02.aspx</summary>
        public const string TOOLS_PARAMETERS_02_ASPX = "/Tools/Parameters02.aspx";

        /// <summary>/Tools/Parameters02Report.aspx</summary>
        public const string TOOLS_PARAMETERS_02_REPORT_ASPX = "/Tools/Parameters02Report.aspx";

        /// <summary>/Parameters.rpt</summary>
        public const string TOOLS_PARAMETERS_RPT = "/Parameters.rpt";

        /// <summary>/Tools/RVD01.aspx</summary>
        public const string TOOLS_RVD_01_ASPX = "/Tools/RVD01.aspx";

        /// <summary>/Tools/RVD02.aspx</summary>
        public const string TOOLS_RVD_02_ASPX = "/Tools/RVD02.aspx";
    }
}
