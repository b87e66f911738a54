namespace Dalvato.Go.Business.Discovery
{
    /// <summary>
    /// The current state of an address while doing a discovery.
    /// </summary>
    public enum AddressDiscoveryState
    {
        /// <summary>
        /// Default state of an address before discovery assigns it one.
        /// </summary>
        None,
        /// <summary>
        /// The address needs to be scanned to identify a device.
        /// </summary>
        ToBeScanned,
        /// <summary>
        /// A device has been found at the given address.
        /// </summary>
        DeviceFound,
        /// <summary>
        /// Resources found at the given address.
        /// </summary>
        ResourcesFound,
        /// <summary>
        /// No device was found at the given address.
        /// </summary>
        Missed
    }
}
