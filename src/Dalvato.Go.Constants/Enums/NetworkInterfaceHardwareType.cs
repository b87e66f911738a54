namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Types of physical network interfaces enumeration
    /// </summary>
    public enum NetworkInterfaceHardwareType
    {
        None = 0,
        /// <summary>
        /// 10.2 Native interface board
        /// </summary>
        Native = 1,
        /// <summary>
        /// The explicit values are codes and are not flags.
        /// </summary>
        LanAdapter = 2,
        /// <summary>
        /// Modbus physical network connected to PC
        /// </summary>
        PcInterface = 3,
        /// <summary>
        /// Modbus physical tcp network
        /// </summary>
        VirtualLANAdapter = 4,
        /// <summary>
        /// Smart Key PC interface
        /// </summary>
        SmInterface = 5,
        /// <summary>
        /// Modbus clients and servers
        /// </summary>
        ModbusTcp = 6,
        // The kinds of interface the allowed configurations name.
        MegasysSerial = 7,
        TailorMadeSerial = 8,
        GenericSerial = 9,
        MegasysTcpIp = 10,
        ModbusTcpIp = 11,
        TailorMadeTcpIp = 12
    }
}
