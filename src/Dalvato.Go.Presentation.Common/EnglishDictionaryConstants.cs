using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Common;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Presentation.Common
{
    /// <summary>
    /// Texts shown in English whatever the culture: names of field protocols, which have no
    /// dictionary entry (see <see cref="Translation.NetworkProtocol(NetworkProtocol)"/>).
    /// </summary>
    public static class EnglishDictionaryConstants
    {
        /// <summary>The protocols <see cref="Translation.MAP_PROTOCOL"/> knows, and its default (none).</summary>
        public static readonly Dictionary<NetworkProtocol, string> NETWORK_PROTOCOL = new Dictionary<NetworkProtocol, string>
        {
            { NetworkProtocol.None, "None" },
            { NetworkProtocol.Bacnet, "BACnet" },
            { NetworkProtocol.CANOpen, "CANopen" },
            { NetworkProtocol.Modbus, "Modbus" },
            { NetworkProtocol.LONTalk, "LonTalk" }
        };

        /// <summary>The names of the fieldbus communication profiles, by their number.</summary>
        public static readonly Dictionary<int, string> FieldBusCommunicationDictionary = new Dictionary<int, string>
        {
            { (int)FieldBusCommunicationSettings.BusAdapter, "Bus Adapter" },
            { (int)FieldBusCommunicationSettings.RadioAdapter, "Radio Adapter" },
            { (int)FieldBusCommunicationSettings.SmartAdapter, "Smart Adapter" },
            { (int)FieldBusCommunicationSettings.LanAdapter, "LAN Adapter" },
            { (int)FieldBusCommunicationSettings.LanAdapterWiFi, "LAN Adapter WiFi" },
            { (int)FieldBusCommunicationSettings.LanAdapterWithRadio, "LAN Adapter with Radio" },
            { (int)FieldBusCommunicationSettings.ModbusTcpAdapter, "Modbus TCP Adapter" },
            { (int)FieldBusCommunicationSettings.EthernetAdapter, "Ethernet Adapter" },
            { (int)FieldBusCommunicationSettings.Algorithms, "Algorithms" }
        };

        /// <summary>
        /// The profiles an interface of a kind can take, by the kind's name as DeviceFormatter.InterfaceHardwareType
        /// gives it: a LAN adapter its LAN profiles, a Modbus TCP interface the TCP profiles, the algorithms interface
        /// its own, and serial interfaces (and any other kind) the serial bus profiles.
        /// </summary>
        public static Dictionary<int, string> FieldBusCommunicationDictionaryByInterfaceType(string interfaceType)
        {
            FieldBusCommunicationSettings[] profiles;
            switch (interfaceType)
            {
                case "LAN Adapter":
                    profiles = new[] { FieldBusCommunicationSettings.LanAdapter, FieldBusCommunicationSettings.LanAdapterWithRadio };
                    break;
                case "LAN Adapter WiFi":
                    profiles = new[] { FieldBusCommunicationSettings.LanAdapterWiFi };
                    break;
                case "Modbus Tcp":
                    profiles = new[] { FieldBusCommunicationSettings.ModbusTcpAdapter, FieldBusCommunicationSettings.EthernetAdapter };
                    break;
                case "Algorithms":
                    profiles = new[] { FieldBusCommunicationSettings.Algorithms };
                    break;
                default:
                    profiles = new[] { FieldBusCommunicationSettings.BusAdapter, FieldBusCommunicationSettings.RadioAdapter, FieldBusCommunicationSettings.SmartAdapter };
                    break;
            }
            return profiles.ToDictionary(p => (int)p, p => FieldBusCommunicationDictionary[(int)p]);
        }
    }
}
