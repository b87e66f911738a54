/*
 * Extension predicates that sort a DeviceIdentificationStatus into overlapping groups. Each one is
 * a plain comparison against named statuses, so a single status can satisfy several of them at
 * once.
 */
namespace Dalvato.Go.Constants.Enums
{
    public static class DeviceIdentificationHelper
    {
        public static bool HasEverBeenKnown(this DeviceIdentificationStatus status)
        {
            return status != DeviceIdentificationStatus.None && status != DeviceIdentificationStatus.Idle;
        }

        /// <summary>
        /// PartialMatch counts as mismatched here, yet IsUnknownValue treats it as a known value.
        /// </summary>
        public static bool IsMismatched(this DeviceIdentificationStatus status)
        {
            return status == DeviceIdentificationStatus.Mismatch || status == DeviceIdentificationStatus.PartialMatch;
        }

        public static bool IsNoCommunication(this DeviceIdentificationStatus status)
        {
            // None and Idle fall in this group and also fail HasEverBeenKnown; NoLink is here too
            // but still counts as once known.
            return status == DeviceIdentificationStatus.None || status == DeviceIdentificationStatus.Idle || status == DeviceIdentificationStatus.NoLink;
        }

        public static bool IsUnknownValue(this DeviceIdentificationStatus status)
        {
            return status != DeviceIdentificationStatus.Match && status != DeviceIdentificationStatus.PartialMatch;
        }
    }
}
