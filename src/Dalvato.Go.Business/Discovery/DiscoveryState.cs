namespace Dalvato.Go.Business.Discovery
{
    /// <summary>
    /// Exposes the possible states of the device discovery.
    /// </summary>
    public enum DiscoveryState
    {
        /// <summary>
        /// Discovery started but still not ready to scan.
        /// </summary>
        Start,
        /// <summary>
        /// Checking discovery preconditions.
        /// </summary>
        Preconditions,
        /// <summary>
        /// Discovery ready to scan.
        /// </summary>
        ReadyToScan,
        /// <summary>
        /// Scanning for devices.
        /// </summary>
        Discovering,
        /// <summary>
        /// Discovery done, waiting for user to select devices.
        /// </summary>
        Selecting,
        /// <summary>
        /// Ended successfully.
        /// </summary>
        Ok,
        /// <summary>
        /// Ended with error.
        /// </summary>
        Error,
        /// <summary>
        /// Discovery was canceled externally.
        /// </summary>
        Canceled,
        /// <summary>
        /// Discovery was saved to configuration.
        /// </summary>
        Saved,
        /// <summary>
        /// Changes revertrd after a Save.
        /// </summary>
        Rollbacked,
        /// <summary>
        /// Final state with no comment to separate it from Canceled or Error. The distinction is
        /// set by the code that drives the discovery.
        /// </summary>
        Aborted
    }
}
