namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Explicit values 0 to 6, so stored numbers stay stable when members are reordered.
    /// </summary>
    public enum DeviceState
    {
        /// <summary>
        /// No state or not applicable information has been retrieved so far
        /// </summary>
        None = 0,
        /// <summary>
        /// If the device has not changed any significant data
        /// </summary>
        Unchanged = 1,
        /// <summary>
        /// If the device is the same as before but some critical data has changed, therefore the device is deemed a direct replacement
        /// </summary>
        Replaced = 2,
        /// <summary>
        /// If the device is not within the list of previously identified devices
        /// </summary>
        New = 3,
        /// <summary>
        /// After scanning, the device is not present on the network
        /// </summary>
        NotDetected = 4,
        /// <summary>
        /// The device does not match any Calculated Table and is not supported by the configuration
        /// </summary>
        NotSupported = 5,
        /// <summary>
        /// The device identity can not be established
        /// </summary>
        Unknown = 6,
        Masked = 7,
        StopRunning,
        GetFingerprint
    }

    /// <summary>
    /// After a network scan... each device could be state in: offline, matched, mismatched "entirely" or "somehow"
    /// </summary>
    public enum DeviceStateAfterOfflineScan
    {
        /// <summary>
        /// After a scanning operation, if the device's network address has not been found
        /// </summary>
        DeviceNotFound,

        /// <summary>
        /// If the device address has been found but none of its enabled resources passed matching checks
        /// </summary>
        DeviceFoundAndNoneOfEnabledResourcesMatched,
        /// <summary>
        /// If the device address has been found and some of its enableds resources passed matching checks
        /// </summary>
        DeviceFoundAndSomeOfEnabledResourceMatched,
        /// <summary>
        /// If the device address has been found and all of its enabled resources passed matching checks
        /// </summary>
        DeviceFoundAndAllOfEnabledResourcesMatched
    }
}
