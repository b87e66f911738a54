using System;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;

    /// <summary>
    /// Where a device sits on its field bus: its address, and for Micronet also the address the
    /// master speaks from.
    /// </summary>
    [Serializable]
    [ArchiveType(34000)]
    public abstract class NetworkCoordinates
    {
        private const uint TARGET_ADDRESS_PID = 1;

        [ArchiveProperty(TARGET_ADDRESS_PID)]
        public uint TargetAddress { get; set; }

        /// <summary>
        /// The protocol the device is reached with.
        /// </summary>
        public abstract NetworkProtocol NetworkProtocol { get; }

        public override string ToString()
        {
            return TargetAddress.ToString();
        }
    }

    [Serializable]
    [ArchiveType(34001)]
    public class MicronetNetworkCoordinates : NetworkCoordinates
    {
        private const uint SENDER_ADDRESS_PID = 2;

        public MicronetNetworkCoordinates()
        {
        }

        public MicronetNetworkCoordinates(byte senderAddress, byte targetAddress)
        {
            SenderAddress = senderAddress;
            TargetAddress = targetAddress;
        }

        [ArchiveProperty(SENDER_ADDRESS_PID)]
        public uint SenderAddress { get; set; }

        public override NetworkProtocol NetworkProtocol => NetworkProtocol.Micronet;
    }

    [Serializable]
    [ArchiveType(34002)]
    public class ModbusNetworkCoordinates : NetworkCoordinates
    {
        public ModbusNetworkCoordinates()
        {
        }

        public ModbusNetworkCoordinates(byte targetAddress)
        {
            TargetAddress = targetAddress;
        }

        public override NetworkProtocol NetworkProtocol => NetworkProtocol.Modbus;
    }
}
