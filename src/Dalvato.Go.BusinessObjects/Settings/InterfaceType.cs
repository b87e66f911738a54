using System;
using System.Linq;
using System.Net;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.BusinessObjects.Settings
{
    /// <summary>
    /// The hardware a network interface goes through. TypeId is the class name, which
    /// SettingsXmlCodec maps to its stored type number.
    /// </summary>
    [Serializable]
    public abstract class InterfaceType
    {
        public string TypeId
        {
            get { return GetType().Name; }
        }

        /// <summary>
        /// The type's name without its "Interface" ending, e.g. "SM" for SMInterface, as a network
        /// with no name of its own is called.
        /// </summary>
        public string ShortName
        {
            get { return TypeId.EndsWith("Interface") ? TypeId.Substring(0, TypeId.Length - "Interface".Length) : TypeId; }
        }

        /// <summary>
        /// The kind of hardware this interface type names; None for the kinds the enum has no member for.
        /// </summary>
        public NetworkInterfaceHardwareType HardwareType
        {
            get
            {
                switch (this)
                {
                    case NativeInterface _: return NetworkInterfaceHardwareType.Native;
                    case PCInterface _: return NetworkInterfaceHardwareType.PcInterface;
                    case SMInterface _: return NetworkInterfaceHardwareType.SmInterface;
                    case LANAdapterInterface _: return NetworkInterfaceHardwareType.LanAdapter;
                    case VirtualLANAdapterInterface _: return NetworkInterfaceHardwareType.VirtualLANAdapter;
                    case ModbusTcpIpInterface _: return NetworkInterfaceHardwareType.ModbusTcp;
                    default: return NetworkInterfaceHardwareType.None;
                }
            }
        }
    }

    /// <summary>
    /// An interface on a serial port of this computer.
    /// </summary>
    [Serializable]
    public abstract class SerialInterface : InterfaceType
    {
        public string ComName { get; set; }

        /// <summary>
        /// The port number in ComName ("COM3" gives 3); 0 when ComName holds no number.
        /// </summary>
        public ushort ComNumber
        {
            get
            {
                string digits = ComName == null ? string.Empty : ComName.Substring(ComName.Length - ComName.Reverse().TakeWhile(char.IsDigit).Count());
                return ushort.TryParse(digits, out ushort number) ? number : (ushort)0;
            }
        }
    }

    /// <summary>
    /// A serial interface with its own port settings.
    /// </summary>
    [Serializable]
    public abstract class SerialWithPortsSettingsInterface : SerialInterface
    {
        public FullSerialPortSettings PortSettings { get; set; }
    }

    [Serializable]
    public class NativeInterface : SerialInterface
    {
    }

    [Serializable]
    public class PCInterface : SerialInterface
    {
    }

    /// <summary>
    /// A serial interface addressed on its bus by InterfaceAddress.
    /// </summary>
    [Serializable]
    public class SMInterface : SerialWithPortsSettingsInterface
    {
        public byte InterfaceAddress { get; set; }
    }

    /// <summary>
    /// A LAN adapter reached over UDP.
    /// </summary>
    [Serializable]
    public class LANAdapterInterface : InterfaceType
    {
        public LANAdapterInterface()
        {
            UDPSettings = new UDPSettings();
        }

        public LANAdapterInterface(UDPSettings udpSettings)
        {
            UDPSettings = udpSettings;
        }

        public UDPSettings UDPSettings { get; set; }
    }

    /// <summary>
    /// A LAN adapter reached through a TCP end point.
    /// </summary>
    [Serializable]
    public class VirtualLANAdapterInterface : InterfaceType
    {
        public VirtualLANAdapterInterface(IPEndPoint endPoint)
        {
            EndPoint = endPoint;
        }

        public IPEndPoint EndPoint { get; set; }
    }

    /// <summary>
    /// A Modbus TCP network at an end point.
    /// </summary>
    [Serializable]
    public class ModbusTcpIpInterface : InterfaceType
    {
        public ModbusTcpIpInterface(IPEndPoint endPoint)
        {
            EndPoint = endPoint;
        }

        public IPEndPoint EndPoint { get; set; }
    }

    [Obsolete]
    [Serializable]
    public class Smartadapter : SerialInterface
    {
    }

    [Obsolete]
    [Serializable]
    public class X1Interface : SerialInterface
    {
    }
}
