using System;

namespace Dalvato.Go.BusinessObjects.Settings.ArchiveSettings
{
    /// <summary>
    ///     The archive's progress figures, shared by the current state and its projection.
    /// </summary>
    public abstract class ArchiveInfoBase
    {
        public decimal CircularityPercentage { get; set; }

        public TimeSpan DurationLeft { get; set; }

        public decimal FilledPercentage { get; set; }

        public DateTime LatestRenewal { get; set; }

        public long MaximumCapacityMegaBytes { get; set; }

        public DateTime OldestData { get; set; }

        public long MaximumCapacityBytes
        {
            get { return MaximumCapacityMegaBytes * 1024L * 1024L; }
        }

        public long CircularityBytes
        {
            get { return (long)(MaximumCapacityBytes * CircularityPercentage); }
        }
    }
}
