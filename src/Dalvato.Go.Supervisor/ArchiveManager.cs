using System;

using Dalvato.Go.BusinessObjects.Settings.ArchiveSettings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Persistence.Manager;

using Database = Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings;

namespace Dalvato.Go.Supervisor
{
    /// <summary>
    /// The historical archive's state as the archive pages show it: how full it is, how long it
    /// lasts at the current registration interval, its oldest datum; and the same figures with the
    /// settings saved for the next reboot. Initialize (run by the daily maintenance) computes them
    /// again from the persistence.
    /// </summary>
    public static class ArchiveManager
    {
        private static readonly object Sync = new object();
        private static ArchiveCurrentInfo _currentInfo;

        public static ArchiveCurrentInfo CurrentInfo
        {
            get
            {
                lock (Sync)
                {
                    if (_currentInfo == null)
                        Initialize();
                    return _currentInfo;
                }
            }
        }

        public static ArchiveInfoProjection CurrentProjection
        {
            get
            {
                var projection = ArchiveInfoProjection.CopyFrom(CurrentInfo);
                projection.CircularityPercentage = Database.ArchiveSettingsNextReboot.Value.CircularityPercentage;
                return projection;
            }
        }

        public static void Initialize()
        {
            lock (Sync)
            {
                var persistence = PersistenceManager.Instance;
                var maximumBytes = ArchiveSettings.MaximumCapacityBytes;
                var filled = persistence.GetSizeOnDisk().AllocatedSpace;
                var registrationInterval = Database.ArchiveControl.Value.RegistrationInterval;
                _currentInfo = new ArchiveCurrentInfo
                {
                    CircularityPercentage = Database.ArchiveSettings.Value.CircularityPercentage,
                    MaximumCapacityMegaBytes = maximumBytes / (1024L * 1024L),
                    FilledBytes = filled,
                    FilledPercentage = maximumBytes == 0 ? 0m : (decimal)filled / maximumBytes,
                    DurationLeft = persistence.EstimatedGrowth(registrationInterval, maximumBytes),
                    LatestRenewal = Database.ArchiveLatestRenewal.Value,
                    OldestData = persistence.GetOldestDatum(),
                    RegistrationInterval = registrationInterval,
                    DataVariationAggregationInterval = Database.HistoricalVariationAggregation.Value
                };
            }
        }

        /// <summary>
        /// The bytes a purge up to the given date would free.
        /// </summary>
        public static long EstimatedReductionArchive(DateTime to)
        {
            return PersistenceManager.Instance.EstimatedHistoricalSize(new TimeInterval(CurrentInfo.OldestData, to));
        }

        public static void PurgeData(DateTime to)
        {
            PersistenceManager.Instance.PurgeHistoricalData(to);
            PersistenceManager.Instance.InvalidateCachedInfo();
            Initialize();
        }
    }
}
