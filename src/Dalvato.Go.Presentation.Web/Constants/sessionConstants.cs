namespace Dalvato.Go.Presentation.Web.Constants
{
    /// <summary>
    /// This class contains all the constants value that have been stored in session
    /// </summary>
    public static class SessionConstants
    {
        /// <summary>
        /// c.f. <see cref="Dalvato.Go.Presentation.Web.UC.DataSessionUC"/>
        /// </summary>
        public const string CURRENT_DATA_SESSION = "CurrentDataSession";

        /// <summary>
        /// Current alarm profile.
        /// </summary>
        public const string CURRENT_ALARM_PROFILE = "CurrentAlarmProfile";

        /// <summary>
        /// This constants indicates if the browser is a mobile device.
        /// </summary>
        public const string IS_MOBILE_APPLICATION = "IsMobileApplication";

        /// <summary>
        /// Key for the file last sent to the client. Like every key here it must stay unique, since
        /// two constants sharing one string would read and overwrite the same session slot.
        /// </summary>
        public const string LAST_SENT_FILE = "LastSentFile";

        /// <summary>
        /// Says if the sent file has to be deleted from the server.
        /// </summary>
        public const string MUST_DELETE_FILE = "MustDeleteFile";

        /// <summary>
        /// Indicates the profile original identifier.
        /// </summary>
        public const string ORIGINAL_PROFILE_ID = "OriginalProfileId";

        /// <summary>
        /// Key for the page to redirect to. It is kept apart from PREVIOUS_PAGE, so the two values
        /// can differ.
        /// </summary>
        public const string PAGE_REDIRECT = "PageRedirect";

        /// <summary>
        /// Key for the parameter session object.
        /// </summary>
        public const string PARAMETER_SESSION = "ParameterSession";

        /// <summary>
        /// Key for the parameters used by the parameters report.
        /// </summary>
        public const string PARAMETERS_REPORT = "ParametersReport";

        /// <summary>
        /// Key for the page the user came from.
        /// </summary>
        public const string PREVIOUS_PAGE = "PreviousPage";

        /// <summary>
        /// To store data from Real Time Data page.
        /// </summary>
        public const string REAL_TIME_TABLE_PROFILE_FILTER = "RealTimeTableProfileFilter";
        /// <summary>
        /// The string differs from the constant name (no "All" suffix). Code reads and writes
        /// through the constant, so only the string identifies the slot; renaming the constant is
        /// harmless, changing the string is not.
        /// </summary>
        public const string REAL_TIME_TABLE_RESOURCES_ALL = "RealTimeTableResources";
        /// <summary>
        /// Filtered subset kept next to the full list under REAL_TIME_TABLE_RESOURCES_ALL, so the
        /// full list survives a filter change.
        /// </summary>
        public const string REAL_TIME_TABLE_RESOURCES_FILTERED = "RealTimeTableResourcesFiltered";
        /// <summary>
        /// User choice on the Real Time Data page; the _FILTER key below holds the choice made
        /// under a filter.
        /// </summary>
        public const string REAL_TIME_TABLE_USER_CHOICE = "RealTimeTableUserChoice";
        public const string REAL_TIME_TABLE_USER_CHOICE_FILTER = "RealTimeTableUserChoiceFilter";

        /// <summary>
        /// Key telling whether the RVD view has been started in this session.
        /// </summary>
        public const string RVD_STARTED = "RVDStarted";

        /// <summary>
        /// Scan-related keys. SCAN_IN_PROGRESS_OFFLINE_NETWORK keeps the offline-network scan state
        /// separate from this one.
        /// </summary>
        public const string SCAN_IN_PROGRESS = "ScanInProgress";
        public const string SCAN_INFO = "ScanInfo";
        public const string SCANNED_SITE = "ScannedSite";
        public const string SELECTED_DEVICE = "SelectedDevice";
        public const string SELECTED_PARAMETERS = "SelectedParameters";

        /// <summary>
        /// Key for the last error to show to the user.
        /// </summary>
        public const string WEB_ERROR = "WebError";

        /// <summary>
        /// Keys for the message, the requested page and the logged-in user.
        /// </summary>
        public const string WEB_MESSAGE = "WebMessage";
        public const string WEB_REQUEST_PAGE = "WebRequestPage";
        public const string WEB_USER = "WebUser";

        /// <summary>Culture code</summary>
        public const string WEB_USER_CULTURE_CODE = "UserCultureCode";

        /// <summary>Internal language ID (like English, Italian, etc.);</summary>
        public const string WEB_USER_LANGUAGE_ID = "UserLanguageID";
        /// <summary>
        /// Keys for the two working pages of the archive settings: control and manage.
        /// </summary>
        public const string WORKING_ARCHIVE_DATA_CONTROL = "WorkingArchiveDataControl";
        public const string WORKING_ARCHIVE_DATA_MANAGE = "WorkingArchiveDataManage";
        /// <summary>
        /// Unlike the other keys, this string is dotted lower case and does not match the constant
        /// name. Use the constant rather than retyping the string.
        /// </summary>
        public const string SELECTED_REALTIME_FIREFOX_FIX = "selected.realtime.firefox.fix";


        /// <summary>
        /// Keys for offline network mode. The scanned-site and scan-state values are stored apart
        /// from the online ones, so both modes can coexist in one session.
        /// </summary>
        public const string NETWORK_NAMING_TEMPLATE = "UploadedNetNamingTemplates";
        public const string IS_IN_OFFLINE_NETWOKR_MODE = "IsInOfflineNetworkMode";
        public const string CURRENT_OFFLINE_NETWORK_ID = "CurrentOfflineNetworkId";
        public const string SCAN_IN_PROGRESS_OFFLINE_NETWORK = "ScanInProgressOfflineNetwork";
        public const string OFFLINE_SCANNED_SITE_WITH_APPLICATION_INFO = "ScannedSiteOfflineWithApplicationInfo";


    }
}
