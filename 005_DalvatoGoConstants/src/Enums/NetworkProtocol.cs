using System;

namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Network protocol enumeration (and flags), origin with Physical Network Interface driver. (Legacy)
    /// </summary>
    [Flags]
    public enum NetworkProtocol
    {
        /// <summary>
        /// MicronetAndModbus is 3, which is Micronet | Modbus. UseSmartAdapter is a separate bit
        /// that can be added to either protocol.
        /// </summary>
        None = 0x00,
        Micronet = 0x01,
        Modbus = 0x02,
        MicronetAndModbus = 0x03,
        UseSmartAdapter = 0x04
    }
}
