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
        UseSmartAdapter = 0x04,
        // The names other parts use: the same kinds under other spellings, then further protocol bits.
        Undefined = None,
        MICRONET = Micronet,
        MODBUS = Modbus,
        Both = MicronetAndModbus,
        Tcp = 0x8,
        Serial = 0x10,
        DirectSerial = 0x20,
        WebSocket = 0x40,
        Warp = 0x80,
        ModbusTcp = 0x100,
        EwoModbusRtu = 0x200,
        MicronetFlowComputer = 0x400,
        Televis = 0x800,
        EliCom = 0x1000,
        EliSy = 0x2000,
        PackLing = 0x4000,
        NonMediated = 0x8000,
        SMI = 0x10000,
        Discovered = 0x20000,
        Bacnet = 0x40000,
        CANOpen = 0x80000,
        LONTalk = 0x100000,
        ETHERNET = 0x200000,
        RS485 = 0x400000,
        SNAP7 = 0x800000,
        NetworkAscii = 0x1000000,
        NetworkBinary = 0x2000000,
        D = 0x4000000,
        d = 0x8000000,
        ModBusTCP = ModbusTcp
    }
}
