namespace Dalvato.Go.Business.Data.Historical
{
    /// <summary>
    /// <para>
    /// Defines the validity of the value for a resource inside a specific HistoricalCoalescence.
    /// </para>
    /// </summary>
    public enum HistoricalStatus
    {
        /// <summary>
        /// The device was not part of the hierarchy.
        /// </summary>
        NotInConfiguration,
        /// <summary>
        /// The device exists, but the resource was not saved.
        /// </summary>
        NotToBeSaved,
        /// <summary>
        /// The device exists and the resource was saved.
        /// </summary>
        Present,
        /// <summary>
        /// The device is present, but the value cannot be computed, normally because the same resource is not present 
        /// on other devices with the same label. This is typical when a device without a special resource is replaced
        /// into one that has it.
        /// </summary>
        Void,
        ErrorAtThisDate,
        ErrorBeforeThisDate,
        ErrorAfterThisDate
    }
}
