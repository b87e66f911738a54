namespace Dalvato.Go.DataAcquisition.Common
{
    /// <summary>
    /// List of all available different routing protocols.
    /// </summary>
    public enum RoutingProtocol
    {
        /// <summary>
        /// None and NotInitialized are both 0. That makes default(RoutingProtocol) either name, and
        /// a test for one also matches the other.
        /// </summary>
        None = 0,

        NotInitialized = 0,

        Micronet = 1,

        /// <summary>
        /// This modbus flavor is meant to be used in native operation mode.
        /// Modbus codings are the standard ones.
        /// </summary>
        ModbusNative = 2,

        /// <summary>
        /// This modbus flavor is meant to be used in with-smart-codings operation mode.
        /// Different representations for modbus wrt the standard break the compatibility with native modbus.
        /// </summary>
        ModbusWithSmart = 3,

        /// <summary>
        /// PCI network protocol
        /// </summary>
        PCI = 4,

        /// <summary>SMI (Smart Micronet) network protocol</summary>
        SMI = 5,

        /// <summary>
        /// TCP socket connection between DAM and DC0001 instrument.
        /// Instead of using directly the serial interface to exchange modbus frames, we use a TCP socket as communication medium.
        /// </summary>
        ModbusTcp = 6,
    }
}
