namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Enumeration of every supported device protocol
    /// </summary>
    public enum DeviceProtocol
    {
        /// <summary>
        /// Implicit values 0 and 1. These do not match NetworkProtocol, where Micronet is 1 and
        /// Modbus is 2.
        /// </summary>
        Modbus,
        Micronet,
        // The transports the Lean devices (030) name: direct serial, TCP, serial, and none.
        DirectSerial,
        Tcp,
        Serial,
        None,
        // A device reached whatever its protocol (the universal Micronet driver serves it).
        DeviceIndependent,
        // The Televis protocol (NetworkProtocol.Televis).
        Televis
    }
}
