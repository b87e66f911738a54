using System;
using System.Globalization;

namespace Dalvato.Go.BusinessObjects.Settings.ArchiveSettings
{
    /// <summary>
    ///     The archive's size settings: the capacity comes from the plant's maximum data database size
    ///     (DataDatabaseMaximumGbSize), and the circularity percentage is the share of it kept free
    ///     for new data. A circularity outside 5%..30% is not taken; the previous value stays, as the
    ///     archive settings page expects.
    /// </summary>
    public sealed class ArchiveSettings : IEquatable<ArchiveSettings>
    {
        public const decimal MinimumCircularityPercentage = 0.05m;
        public const decimal MaximumCircularityPercentage = 0.30m;

        private decimal _circularityPercentage = 0.10m;

        public static ArchiveSettings Default
        {
            get { return new ArchiveSettings(); }
        }

        /// <summary>
        ///     The archive's capacity in bytes: DataDatabaseMaximumGbSize gigabytes.
        /// </summary>
        public static long MaximumCapacityBytes
        {
            get { return GenericSettings.GenericSettings.DataDatabaseMaximumGbSize.Value * 1024L * 1024L * 1024L; }
        }

        /// <summary>
        ///     The largest capacity the archive may be given.
        /// </summary>
        public static long MaximumFinder()
        {
            return MaximumCapacityBytes;
        }

        public decimal CircularityPercentage
        {
            get { return _circularityPercentage; }
            set
            {
                if (value >= MinimumCircularityPercentage && value <= MaximumCircularityPercentage)
                {
                    _circularityPercentage = value;
                }
            }
        }

        public long CircularityBytes
        {
            get { return (long)(MaximumCapacityBytes * CircularityPercentage); }
        }

        /// <summary>
        ///     Past this size the archive warns: the capacity less the circular share.
        /// </summary>
        public long WarningThreshold
        {
            get { return MaximumCapacityBytes - CircularityBytes; }
        }

        /// <summary>
        ///     Past this size the archive is shrunk: the whole capacity.
        /// </summary>
        public long ShrinkThreshold
        {
            get { return MaximumCapacityBytes; }
        }

        public static string Serialize(ArchiveSettings settings)
        {
            return settings.CircularityPercentage.ToString(CultureInfo.InvariantCulture);
        }

        public static ArchiveSettings Deserialize(string text)
        {
            var settings = new ArchiveSettings();
            var value = decimal.Parse(text, CultureInfo.InvariantCulture);
            settings.CircularityPercentage = value;
            if (settings.CircularityPercentage != value)
            {
                throw new ArgumentOutOfRangeException(nameof(text), text, "The circularity percentage lies outside 5%..30%.");
            }
            return settings;
        }

        public bool Equals(ArchiveSettings other)
        {
            return !ReferenceEquals(other, null) && CircularityPercentage == other.CircularityPercentage;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ArchiveSettings);
        }

        public override int GetHashCode()
        {
            return CircularityPercentage.GetHashCode();
        }

        public static bool operator ==(ArchiveSettings left, ArchiveSettings right)
        {
            return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(ArchiveSettings left, ArchiveSettings right)
        {
            return !(left == right);
        }
    }
}
