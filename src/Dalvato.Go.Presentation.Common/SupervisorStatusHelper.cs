/*
 * Maps the supervisor's current alarm, data-acquisition, restart and database or network state
 * onto status-bar CSS class suffixes, image URLs and translation entries. Each property reads
 * TheSupervisor.Instance again on every access, so results reflect the state at call time and
 * nothing is cached. Alarm outputs are gated: unless lean data acquisition is Running, they return
 * neutral or not-computable values whatever the alarm status is. Status lookups go through private
 * dictionaries, and most are guarded by ContainsKey with a fallback to an empty class or an
 * "unexpected" image. Status-bar images are built by Path under one folder.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Persistence.Manager;

namespace Dalvato.Go.Presentation.Common
{
    /// <summary>
    /// Helper class to retrieve icons and text caption depending on Engine Status
    /// </summary>
    public static class SupervisorStatusHelper
    {
        #region CSS

        /// <summary>
        /// The CSS values are suffixes with a leading space, so they can be appended directly to an
        /// existing class attribute. The empty value adds nothing.
        /// </summary>
        private const String CssEmpty = "";
        private const String CssHidden = " hidden";
        private const String CssNotice = " notice";

        /// <summary>
        /// Map containing a relation between status and css class
        /// </summary>
        private static readonly Dictionary<AlarmsStatus, String> AlarmStatusCssClassMap =
            new Dictionary<AlarmsStatus, String>
            {
                {AlarmsStatus.NotComputable, CssEmpty},
                {AlarmsStatus.None, CssEmpty},
                {AlarmsStatus.Active, CssNotice},
                {AlarmsStatus.Confirmed, CssNotice},
                {AlarmsStatus.Ended, CssEmpty}
            };
        #endregion // CSS

        /// <summary>
        /// Map containing a relation between status and image
        /// </summary>
        private static readonly Dictionary<AlarmsStatus, String> AlarmStatusWebImageFilenameMap =
            new Dictionary<AlarmsStatus, String>
            {
                {AlarmsStatus.NotComputable, "AlarmSleeping.gif"},
                {AlarmsStatus.None, "AlarmSleeping.gif"},
                {AlarmsStatus.Active, "AlarmActive.gif"},
                {AlarmsStatus.Confirmed, "AlarmConfirmed.gif"},
                {AlarmsStatus.Ended, "AlarmEnded.gif"}
            };

        /// <summary>
        /// Map containing a relation between status and css class
        /// </summary>
        private static readonly Dictionary<DataAcquisitionStatus, String> DataAcquisitionCssClassMap =
            new Dictionary<DataAcquisitionStatus, String>
            {
                {DataAcquisitionStatus.None, CssEmpty},
                {DataAcquisitionStatus.Running, CssEmpty},
                {DataAcquisitionStatus.NotRunning, CssNotice},
                {DataAcquisitionStatus.NotComputable, CssNotice},
                {DataAcquisitionStatus.Errors, CssNotice}
            };

        /// <summary>
        /// Map containing a relation between status and image
        /// </summary>
        private static readonly Dictionary<DataAcquisitionStatus, String> DataAcquisitionWebImageFilenameMap =
            new Dictionary<DataAcquisitionStatus, String>
            {
                {DataAcquisitionStatus.None, "DataAcquisitionNone.gif"},
                {DataAcquisitionStatus.Running, "DataAcquisitionRunning.gif"},
                {DataAcquisitionStatus.NotRunning, "DataAcquisitionNotRunning.gif"},
                {DataAcquisitionStatus.NotComputable, "DataAcquisitionNotComputable.gif"},
                {DataAcquisitionStatus.Errors, "DataAcquisitionErrors.gif"}
            };

        #region Alarms Status

        /// <summary>
        /// Returns the notice suffix only when acquisition is Running and the alarm is Active or
        /// Confirmed. For example, Running with Ended gives empty, and any non-Running acquisition
        /// gives empty whatever the alarm state is. Alarm values missing from the map also fall
        /// back to empty.
        /// </summary>
        [Obsolete("Old site configuration no longer in use.")]
        public static String AlarmStatusCssClass => TheSupervisor.Instance.LeanDataAcquisitionStatus != DataAcquisitionStatus.Running
            ? CssEmpty
            : (!AlarmStatusCssClassMap.ContainsKey(TheSupervisor.Instance.AlarmStatus)
                ? CssEmpty
                : AlarmStatusCssClassMap[TheSupervisor.Instance.AlarmStatus]);

        /// <summary>
        /// When acquisition isn't Running, the text is the not-computable entry. Otherwise the
        /// alarm status is translated through the shared translation map, with the unexpected entry
        /// used for statuses the map lacks.
        /// </summary>
        [Obsolete("Old site configuration no longer in use.")]
        public static TranslationEntry AlarmStatusDictionaryConstant => TheSupervisor.Instance.LeanDataAcquisitionStatus != DataAcquisitionStatus.Running
            ? DictionaryConstants.NOT_COMPUTABLE
            : (Translation.ALARM_STATUS_TRANSLATION_MAP.ContainsKey(TheSupervisor.Instance.AlarmStatus) ? Translation.ALARM_STATUS_TRANSLATION_MAP[TheSupervisor.Instance.AlarmStatus] : DictionaryConstants.UNEXPECTED);

        /// <summary>
        /// Uses the same gating as the CSS class. Stopped acquisition shows the not-computable
        /// image, and an unmapped alarm shows the unexpected image. NotComputable and None both map
        /// to the sleeping image.
        /// </summary>
        [Obsolete("Old site configuration no longer in use.")]
        public static String AlarmStatusWebImagePath => TheSupervisor.Instance.LeanDataAcquisitionStatus != DataAcquisitionStatus.Running
            ? Path("AlarmNotComputable.gif")
            : (!AlarmStatusWebImageFilenameMap.ContainsKey(TheSupervisor.Instance.AlarmStatus)
                ? Path("AlarmUnexpected.gif")
                : Path(AlarmStatusWebImageFilenameMap[TheSupervisor.Instance.AlarmStatus]));
        #endregion Alarms Status

        /// <summary>
        /// Chooses the restart image whenever the supervisor flags that a restart is needed.
        /// </summary>
        [Obsolete("Old site configuration no longer in use.")]
        public static String ComputerNameWebImagePath => !TheSupervisor.RestartNeeded ? Path("Computer.gif") : Path("RestartNeeded.gif");

        #region Data Acquisition Status

        /// <summary>
        /// Reads the translation map by indexer with no ContainsKey check, so the current
        /// acquisition status must be a key of that map.
        /// </summary>
        [Obsolete("Old site configuration no longer in use.")]
        public static TranslationEntry DataAcquisitionStatusDictionaryConstant => Translation.DATA_ACQUISITION_TRANSLATION_MAP[TheSupervisor.Instance.LeanDataAcquisitionStatus];

        /// <summary>
        /// Unmapped acquisition statuses fall back to the unexpected image rather than failing the
        /// lookup.
        /// </summary>
        [Obsolete("Old site configuration no longer in use.")]
        public static String DataAcquisitionStatusWebImagePath => !DataAcquisitionWebImageFilenameMap.ContainsKey(TheSupervisor.Instance.LeanDataAcquisitionStatus)
            ? Path("DataAcquisitionUnexpected.gif")
            : Path(DataAcquisitionWebImageFilenameMap[TheSupervisor.Instance.LeanDataAcquisitionStatus]);
        #endregion Data Acquistion Status

        /// <summary>
        /// Adds the notice suffix for NotRunning, NotComputable and Errors. None, Running and
        /// unmapped values give empty.
        /// </summary>
        [Obsolete("Old site configuration no longer in use.")]
        public static String DataAcquistionStatusCssClass => !DataAcquisitionCssClassMap.ContainsKey(TheSupervisor.Instance.LeanDataAcquisitionStatus) ? CssEmpty : DataAcquisitionCssClassMap[TheSupervisor.Instance.LeanDataAcquisitionStatus];

        /// <summary>
        /// Built from a common media folder rather than the status-bar folder that Path uses.
        /// </summary>
        [Obsolete("Old site configuration no longer in use.")]
        public static String TelevisLogoWebImagePath => String.Concat("/media/img/Common/", "ProductLogo.gif");

        #region Warning Message

        /// <summary>
        /// Database state takes priority: a dummy persistence layer yields the database error even
        /// when network detection is also needed. With neither condition the result is
        /// TranslationEntry.Void.
        /// </summary>
        [Obsolete("Old site configuration no longer in use.")]
        public static TranslationEntry WarningMessage => ((IPersistenceManager)TheSupervisor.Instance.Persistence).IsDummy
            ? DictionaryConstants.DATABASE_ERROR
            : (TheSupervisor.NetworkDetectionNeeded ? DictionaryConstants.PERFORM_A_NETWORK_DETECTION : TranslationEntry.Void);

        /// <summary>
        /// Hides the warning element when WarningMessage is Void. Reading WarningMessage
        /// re-evaluates the supervisor state each time.
        /// </summary>
        [Obsolete("Old site configuration no longer in use.")]
        public static String WarningMessageCssClass => !Object.Equals(WarningMessage, TranslationEntry.Void) ? CssEmpty : CssHidden;

        /// <summary>
        /// Distinguishes only the database case. The network-detection message and the no-warning
        /// case share the generic warning image, which WarningMessageCssClass hides when there is
        /// nothing to show.
        /// </summary>
        [Obsolete("Old site configuration no longer in use.")]
        public static String WarningMessageImagePath => ((IPersistenceManager)TheSupervisor.Instance.Persistence).IsDummy ? Path("DatabaseError.png") : Path("WarningMessage.gif");

        #endregion Warning Message

        [Obsolete("Old site configuration no longer in use.")]
        public static String CurrentUsersImagePath(Int32 number)
        {
            // The file name is UserCount, followed by the value Utilities.Between returns for the
            // number with bounds 0 and 5, then .png.
            return Path("UserCount" + Utilities.Between(number, 0, 5) + ".png");
        }

        [Obsolete("Old site configuration no longer in use.")]
        public static T GetValueIfRunning<T>(T valueForRunninAcquisitions, T valueForStoppedAcquisitions)
        {
            // Only a Running status selects the first argument. Every other status, including None
            // and NotComputable, selects the second.
            return TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running ? valueForRunninAcquisitions : valueForStoppedAcquisitions;
        }
        
        #region Private Utility Methods

        private static String Path(String image)
        {
            // Plain concatenation, so image should be a bare file name with no leading slash.
            return "/media/img/Statusbar/" + image;
        }

        #endregion Private Utility Methods
    }
}
