/*
 * Keys for values kept in the web session, one string constant per stored item. Each key text must
 * stay unique, since two constants with the same text would share one session slot. The key text
 * often differs from the constant name; WEB_USER_CULTURE_CODE, for example, is UserCultureCode, so
 * search for both when tracing uses.
 */
namespace Dalvato.Go.Presentation.Web.Constants
{
    public static class SessionConstants
    {
        #region Session Constants

        public const string CURRENT_DATA_SESSION = "CurrentDataSession";
        public const string CURRENT_ALARM_PROFILE = "CurrentAlarmProfile";
        public const string IS_MOBILE_APPLICATION = "IsMobileApplication";
        public const string LAST_SENT_FILE = "LastSentFile";
        public const string MUST_DELETE_FILE = "MustDeleteFile";
        public const string ORIGINAL_PROFILE_ID = "OriginalProfileId";
        public const string PAGE_REDIRECT = "PageRedirect";
        public const string PARAMETER_SESSION = "ParameterSession";
        public const string PARAMETERS_REPORT = "ParametersReport";
        public const string PREVIOUS_PAGE = "PreviousPage";
        public const string REAL_TIME_TABLE_PROFILE_FILTER = "RealTimeTableProfileFilter";
        /// <summary>
        /// Key text is RealTimeTableResources, without All; the filtered list has its own key.
        /// </summary>
        public const string REAL_TIME_TABLE_RESOURCES_ALL = "RealTimeTableResources";
        public const string REAL_TIME_TABLE_RESOURCES_FILTERED = "RealTimeTableResourcesFiltered";
        public const string REAL_TIME_TABLE_USER_CHOICE = "RealTimeTableUserChoice";
        public const string REAL_TIME_TABLE_USER_CHOICE_FILTER = "RealTimeTableUserChoiceFilter";
        public const string RVD_STARTED = "RVDStarted";
        public const string SCAN_IN_PROGRESS = "ScanInProgress";
        public const string SCAN_INFO = "ScanInfo";
        public const string SCANNED_SITE = "ScannedSite";
        public const string SELECTED_DEVICE = "SelectedDevice";
        public const string SELECTED_PARAMETERS = "SelectedParameters";
        public const string WEB_ERROR = "WebError";
        public const string WEB_MESSAGE = "WebMessage";
        public const string WEB_REQUEST_PAGE = "WebRequestPage";
        public const string WEB_USER = "WebUser";
        public const string WEB_USER_TOKEN = "WebUserToken";
        public const string WEB_USER_CULTURE_CODE = "UserCultureCode";
        public const string WEB_USER_LANGUAGE_ID = "UserLanguageID";
        public const string WORKING_ARCHIVE_DATA_CONTROL = "WorkingArchiveDataControl";
        public const string WORKING_ARCHIVE_DATA_MANAGE = "WorkingArchiveDataManage";
        /// <summary>
        /// Dotted lower-case, unlike the other keys, so it must be copied exactly.
        /// </summary>
        public const string SELECTED_REALTIME_FIREFOX_FIX = "selected.realtime.firefox.fix";
        public const string NETWORK_NAMING_TEMPLATE = "UploadedNetNamingTemplates";
        public const string IS_IN_OFFLINE_NETWOKR_MODE = "IsInOfflineNetworkMode";
        public const string CURRENT_OFFLINE_NETWORK_ID = "CurrentOfflineNetworkId";
        public const string SCAN_IN_PROGRESS_OFFLINE_NETWORK = "ScanInProgressOfflineNetwork";
        /// <summary>
        /// Starts like SCANNED_SITE's key, ScannedSite, but is a separate key, so the two never
        /// overwrite each other.
        /// </summary>
        public const string OFFLINE_SCANNED_SITE_WITH_APPLICATION_INFO = "ScannedSiteOfflineWithApplicationInfo";
        #endregion
    }
}
