namespace Dalvato.Go.Constants.Enums.Legacy
{
    /// <summary>
    /// Physical network ports type enumeration
    /// </summary>
    public enum PhysicalNetworkPortType
    {
        /// <summary>
        /// Explicit values keep stored numbers stable.
        /// </summary>
        None = 0,
        /// <summary>
        /// RS232, RS485 Port?
        /// </summary>
        Serial = 1,
        /// <summary>
        /// TCP/IP
        /// </summary>
        Ethernet = 2
    }
}
