namespace Dalvato.Go.Presentation.Web.Constants
{
    /// <summary>
    /// This class contains all the constants value that have been stored in view state
    /// </summary>
    public static class ViewStateConstants
    {
        /// <summary>
        /// View-state keys live per page, not per session, so they are lost when the user navigates
        /// away.
        /// </summary>
        public const string HISTORICAL_ALARMS_NETWORK_CONFIG = "HistoricalAlarmsNetworkConfig";

        public const string HISTORICAL_ALARMS_TABLE = "HistoricalAlarmsTable";

        /// <summary>
        /// Archive variants use separate keys, so archive and live historical alarm data do not
        /// overwrite each other.
        /// </summary>
        public const string ARCHIVE_HISTORICAL_ALARMS_NETWORK_CONFIG = "ArchiveHistoricalAlarmsNetworkConfig";

        public const string ARCHIVE_HISTORICAL_ALARMS_TABLE = "ArchiveHistoricalAlarmsTable";
        /// <summary>
        /// Key for the profile list kept in view state.
        /// </summary>
        public const string PROFILE_LIST = "ProfileList";
    }
}
