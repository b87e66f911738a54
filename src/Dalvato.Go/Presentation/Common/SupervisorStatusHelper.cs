/*
 * Maps supervisor data-acquisition and alarm statuses to translation entries, CSS class suffixes
 * and status-bar image paths for display. Most lookups read a static dictionary keyed by enum
 * value and fall back to an "unexpected" image, the UNEXPECTED entry or an empty class when the
 * key is missing. Alarm results depend on acquisition first: any acquisition status other than
 * Running returns a not-computable result or an empty class before the alarm map is read. Every
 * image path except the product logo is built by the private Path helper under one status-bar
 * folder.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Presentation.Common
{
    public static class SupervisorStatusHelper
    {
        /// <summary>
        /// Sleeping and Ended both translate to NO_ALARMS, so the two read the same as text even
        /// though their images differ.
        /// </summary>
        internal static readonly Dictionary<AlarmsStatus, TranslationEntry> ALARM_STATUS_TRANSLATION_MAP =
            new Dictionary<AlarmsStatus, TranslationEntry>
            {
                { AlarmsStatus.None, DictionaryConstants.NONE },
                { AlarmsStatus.Sleeping, DictionaryConstants.NO_ALARMS },
                { AlarmsStatus.Active, DictionaryConstants.ACTIVE_ALARMS },
                { AlarmsStatus.Confirmed, DictionaryConstants.CONFIRMED_ALARMS },
                { AlarmsStatus.Ended, DictionaryConstants.NO_ALARMS }
            };

        /// <summary>
        /// DataAcquisitionStatusDictionaryConstant indexes this map directly, so any value outside
        /// these five keys throws KeyNotFoundException.
        /// </summary>
        internal static readonly Dictionary<DataAcquisitionStatus, TranslationEntry> DATA_ACQUISITION_TRANSLATION_MAP =
            new Dictionary<DataAcquisitionStatus, TranslationEntry>
            {
                { DataAcquisitionStatus.None, DictionaryConstants.NONE },
                { DataAcquisitionStatus.Running, DictionaryConstants.RUNNING },
                { DataAcquisitionStatus.NotRunning, DictionaryConstants.NOT_RUNNING },
                { DataAcquisitionStatus.Errors, DictionaryConstants.ERRORS },
                { DataAcquisitionStatus.NotComputable, DictionaryConstants.NOT_COMPUTABLE }
            };

        /// <summary>
        /// Only Active and Confirmed add the notice class; Ended gets no extra class.
        /// </summary>
        private static readonly Dictionary<AlarmsStatus, string> AlarmStatusCssClassMap =
            new Dictionary<AlarmsStatus, string>
            {
                { AlarmsStatus.None, CssEmpty },
                { AlarmsStatus.Sleeping, CssEmpty },
                { AlarmsStatus.Active, CssNotice },
                { AlarmsStatus.Confirmed, CssNotice },
                { AlarmsStatus.Ended, CssEmpty }
            };

        /// <summary>
        /// None shares the sleeping image, while the translation map gives None its own NONE entry.
        /// </summary>
        private static readonly Dictionary<AlarmsStatus, string> AlarmStatusWebImageFilenameMap =
            new Dictionary<AlarmsStatus, string>
            {
                { AlarmsStatus.None, "AlarmSleeping.gif" },
                { AlarmsStatus.Sleeping, "AlarmSleeping.gif" },
                { AlarmsStatus.Active, "AlarmActive.gif" },
                { AlarmsStatus.Confirmed, "AlarmConfirmed.gif" },
                { AlarmsStatus.Ended, "AlarmEnded.gif" }
            };

        /// <summary>
        /// Running and None stay unmarked; NotRunning, NotComputable and Errors get the notice
        /// class.
        /// </summary>
        private static readonly Dictionary<DataAcquisitionStatus, string> DataAcquisitionCssClassMap =
            new Dictionary<DataAcquisitionStatus, string>
            {
                { DataAcquisitionStatus.None, CssEmpty },
                { DataAcquisitionStatus.Running, CssEmpty },
                { DataAcquisitionStatus.NotRunning, CssNotice },
                { DataAcquisitionStatus.NotComputable, CssNotice },
                { DataAcquisitionStatus.Errors, CssNotice }
            };

        private static readonly Dictionary<DataAcquisitionStatus, string> DataAcquisitionWebImageFilenameMap =
            new Dictionary<DataAcquisitionStatus, string>
            {
                { DataAcquisitionStatus.None, "DataAcquisitionNone.gif" },
                { DataAcquisitionStatus.Running, "DataAcquisitionRunning.gif" },
                { DataAcquisitionStatus.NotRunning, "DataAcquisitionNotRunning.gif" },
                { DataAcquisitionStatus.NotComputable, "DataAcquisitionNotComputable.gif" },
                { DataAcquisitionStatus.Errors, "DataAcquisitionErrors.gif" }
            };

        /// <summary>
        /// These are const, so the dictionary initializers above can use them although they are
        /// declared later. The leading space lets a value be appended straight after another class
        /// name, while CssEmpty appends nothing.
        /// </summary>
        private const string CssEmpty = "";
        private const string CssHidden = " hidden";
        private const string CssNotice = " notice";

        /// <summary>
        /// The null-conditional chain yields null when dto or its SupervisorStatus is null, and
        /// null never equals the cast value, so those cases return false instead of throwing.
        /// </summary>
        public static bool IsAcquisitionRunning(this BaseDto dto)
        {
            return dto?.SupervisorStatus?.DataAcquisitionStatus == (int)DataAcquisitionStatus.Running;
        }

        /// <summary>
        /// Clamps to 0..5 so six images cover every count: 8 gives
        /// "/media/img/Statusbar/UserCount5.png", -3 gives UserCount0.png, 2 stays UserCount2.png.
        /// </summary>
        public static string CurrentUsersImagePath(int number)
        {
            var imageName = number;

            if (number > 5)
            {
                imageName = 5;
            }

            if (number < 0)
            {
                imageName = 0;
            }

            return Path(string.Format("UserCount{0}.png", imageName));
        }

        /// <summary>
        /// Any status other than Running, including None and Errors, yields the stopped value.
        /// </summary>
        public static T GetValueIfRunning<T>(DataAcquisitionStatus theSupervisorDataAcquisitionStatus,
            T valueForRunningAcquisitions, T valueForStoppedAcquisitions)
        {
            return theSupervisorDataAcquisitionStatus == DataAcquisitionStatus.Running
                ? valueForRunningAcquisitions
                : valueForStoppedAcquisitions;
        }

        public static string AlarmStatusCssClass(DataAcquisitionStatus theSupervisorDataAcquisitionStatus,
            AlarmsStatus theSupervisorAlarmStatus)
        {
            // Alarm state is not shown while acquisition is not running, so the alarm status is
            // ignored here.
            if (theSupervisorDataAcquisitionStatus != DataAcquisitionStatus.Running)
            {
                return CssEmpty;
            }

            return AlarmStatusCssClassMap.ContainsKey(theSupervisorAlarmStatus)
                ? AlarmStatusCssClassMap[theSupervisorAlarmStatus]
                : CssEmpty;
        }

        public static TranslationEntry AlarmStatusDictionaryConstant(DataAcquisitionStatus dataAcquisitionStatus,
            AlarmsStatus alarmsStatus)
        {
            // (NotRunning, Active) returns NOT_COMPUTABLE; (Running, Active) returns ACTIVE_ALARMS
            // from the map; an unmapped alarm value gives UNEXPECTED.
            if (dataAcquisitionStatus != DataAcquisitionStatus.Running)
            {
                return DictionaryConstants.NOT_COMPUTABLE;
            }

            var alarmStatusEntry = alarmsStatus;

            return ALARM_STATUS_TRANSLATION_MAP.ContainsKey(alarmStatusEntry)
                ? ALARM_STATUS_TRANSLATION_MAP[alarmStatusEntry]
                : DictionaryConstants.UNEXPECTED;
        }

        public static string AlarmStatusWebImagePath(DataAcquisitionStatus dataAcquisitionStatus,
            AlarmsStatus alarmsStatus)
        {
            // Same gate: when acquisition is not running, AlarmNotComputable.gif is returned
            // whatever the alarm status.
            if (dataAcquisitionStatus != DataAcquisitionStatus.Running)
            {
                return Path("AlarmNotComputable.gif");
            }

            return AlarmStatusWebImageFilenameMap.ContainsKey(alarmsStatus)
                ? Path(AlarmStatusWebImageFilenameMap[alarmsStatus])
                : Path("AlarmUnexpected.gif");
        }

        public static string ComputerNameWebImagePath(bool theSupervisorRestartNeeded)
        {
            return theSupervisorRestartNeeded ? Path("RestartNeeded.gif") : Path("Computer.gif");
        }

        public static TranslationEntry DataAcquisitionStatusDictionaryConstant(DataAcquisitionStatus dataAcquisitionStatus)
        {
            // This lookup has no ContainsKey fallback, so an unmapped value throws
            // KeyNotFoundException rather than returning UNEXPECTED.
            return DATA_ACQUISITION_TRANSLATION_MAP[dataAcquisitionStatus];
        }

        public static string DataAcquisitionStatusWebImagePath(DataAcquisitionStatus dataAcquisitionStatus)
        {
            return DataAcquisitionWebImageFilenameMap.ContainsKey(dataAcquisitionStatus)
                ? Path(DataAcquisitionWebImageFilenameMap[dataAcquisitionStatus])
                : Path("DataAcquisitionUnexpected.gif");
        }

        /// <summary>
        /// Unmapped values get no class rather than the notice class.
        /// </summary>
        public static string DataAcquistionStatusCssClass(DataAcquisitionStatus dataAcquisitionStatus)
        {
            return DataAcquisitionCssClassMap.ContainsKey(dataAcquisitionStatus)
                ? DataAcquisitionCssClassMap[dataAcquisitionStatus]
                : CssEmpty;
        }

        /// <summary>
        /// Built without Path, so it points into the Common folder, not the status-bar folder.
        /// </summary>
        public static string TelevisLogoWebImagePath => "/media/img/Common/" + "ProductLogo.gif";

        public static TranslationEntry WarningMessage(bool theSupervisorInstancePersistenceIsDummy,
            bool theSupervisorNetworkDetectionNeeded)
        {
            // The dummy-persistence flag takes precedence: (true, any) gives DATABASE_ERROR,
            // (false, true) gives PERFORM_A_NETWORK_DETECTION, and (false, false) gives
            // TranslationEntry.Void.
            return theSupervisorInstancePersistenceIsDummy
                ? DictionaryConstants.DATABASE_ERROR
                : theSupervisorNetworkDetectionNeeded == false
                    ? TranslationEntry.Void
                    : DictionaryConstants.PERFORM_A_NETWORK_DETECTION;
        }

        public static string WarningMessageCssClass(bool theSupervisorInstancePersistenceIsDummy,
            bool theSupervisorNetworkDetectionNeeded)
        {
            // Reuses WarningMessage, so the hidden class is returned when its result equals
            // TranslationEntry.Void, which is the (false, false) case; any real message leaves the
            // element visible.
            return Equals(WarningMessage(theSupervisorInstancePersistenceIsDummy, theSupervisorNetworkDetectionNeeded),
                TranslationEntry.Void)
                ? CssHidden
                : CssEmpty;
        }

        public static string WarningMessageImagePath(bool theSupervisorInstancePersistenceIsDummy)
        {
            // Depends only on the persistence flag, so the network-detection warning shows the
            // generic warning image.
            return theSupervisorInstancePersistenceIsDummy ? Path("DatabaseError.png") : Path("WarningMessage.gif");
        }

        /// <summary>
        /// The image name is appended unchanged to the status-bar folder prefix.
        /// </summary>
        private static string Path(string image)
        {
            return "/media/img/Statusbar/" + image;
        }
    }
}
