using System;

namespace Dalvato.Go.Business.Data.Historical
{
    /// <summary>
    /// Defines a structure to hold a device's value.
    /// </summary>
    public struct HistoricalDeviceValue
    {
        /// <summary>
        /// Default non-present value.
        /// </summary>
        public static readonly HistoricalDeviceValue Void;

        /// <summary>
        /// Device connection status.
        /// </summary>
        public DeviceStatus External;

        /// <summary>
        /// Historical status.
        /// </summary>
        public HistoricalStatus Historical;

        /// <summary>
        /// Special non-present value: not in configuration.
        /// </summary>
        internal static readonly HistoricalDeviceValue NotInConfiguration;

        /// <summary>
        /// Special non-present value: not to be saved.
        /// </summary>
        internal static readonly HistoricalDeviceValue NotToBeSaved;

        /// <summary>
        ///     Defines the equality operator for <see cref="HistoricalDeviceValue" /> objects.
        /// </summary>
        public static bool operator ==(HistoricalDeviceValue a, HistoricalDeviceValue b)
        {
            return a.Equals(b);
        }

        /// <summary>
        ///     Defines the inequality operator for <see cref="HistoricalDeviceValue" /> objects.
        /// </summary>
        public static bool operator !=(HistoricalDeviceValue a, HistoricalDeviceValue b)
        {
            return !a.Equals(b);
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <returns>
        /// true if <see langword="this" /> and <paramref name="obj" /> are the same type and represent the same value;
        /// otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (null != obj && obj is HistoricalDeviceValue)
            {
                var other = (HistoricalDeviceValue) obj;
                return Equals(other);
            }

            return false;
        }

        /// <summary>
        ///     Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        ///     A hash code for the current <see cref="HistoricalDeviceValue" />.
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                return (External.GetHashCode()*397) ^ Historical.GetHashCode();
            }
        }

        /// <summary>
        /// Placeholders differ only by Historical status; External keeps its default value in all
        /// three.
        /// </summary>
        static HistoricalDeviceValue()
        {
            Void = new HistoricalDeviceValue
                   {
                       Historical = HistoricalStatus.Void
                   };

            NotToBeSaved = new HistoricalDeviceValue
                           {
                               Historical = HistoricalStatus.NotToBeSaved
                           };

            NotInConfiguration = new HistoricalDeviceValue
                                 {
                                     Historical = HistoricalStatus.NotInConfiguration
                                 };
        }

        private bool Equals(HistoricalDeviceValue other)
        {
            // Field-wise comparison, so any value with Void status and default External equals
            // Void.
            return other.External == External && other.Historical == Historical;
        }
    }
}
