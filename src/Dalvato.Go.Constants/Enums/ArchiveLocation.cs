namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Enumeration representing every possible memory device to store archive (historical data, alarms, events, messages)
    /// </summary>
    public enum ArchiveLocation
    {
        /// <summary>
        /// Members are implicitly numbered 0 and 1, so inserting a member changes the stored
        /// values.
        /// </summary>
        Internal,
        SdCard,
        /// <summary>
        /// The legacy internal store, which PersistenceManager takes when the CurrentLocation element is empty.
        /// </summary>
        OldInternal,
    }
}
