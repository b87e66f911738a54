namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Device identification vs configuration enumeration
    /// </summary>
    public enum DeviceIdentificationStatus
    {
        /// <summary>
        /// The numbers are explicit, so stored values stay stable.
        /// </summary>
        None = 0,
        Idle = 1,
        Match = 2,
        PartialMatch = 3,
        Mismatch = 4,
        NoLink = 5
    }
}
