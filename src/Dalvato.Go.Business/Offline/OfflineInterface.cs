/*
 * Converts between the runtime InterfaceSettings of a field-bus interface and a flat
 * OfflineInterface. The flat form stores the interface kind, serial port name, IP address as four
 * separate bytes and ports, and owns the list of offline devices on that interface. Deflate fills
 * only the fields of the recognised kind, and Inflate rebuilds settings from those same fields.
 * Serial, LAN adapter and Modbus TCP kinds pass both ways. The scan adapter profile and device
 * list live only on the OfflineInterface, and Inflate always resets the serial port settings list
 * to its default.
 */
using Dalvato.Go.BusinessObjects.Settings;

using Dalvato.Go.Common;
using Dalvato.Go.Constants.Enums;
using System;
using System.Collections.Generic;
using System.Net;

namespace Dalvato.Go.Business.Offline
{
    using Dalvato.Go.BusinessObjects.Settings;
    using System.Net;

    public class OfflineInterface
    {
        public static OfflineInterface Deflate(InterfaceSettings interfaceSettings, FieldBusCommunicationSettings scaAdapterProfile)
        {
            // Every result starts with the not-persisted id (-1) and the given profile, whatever
            // the interface kind.
            OfflineInterface offlineInterface = new OfflineInterface { OfflineInterfaceId = OfflineInterface.NEWLY_CREATED_INTERFACE_ID_NOT_PERSISTED, ScanAdapterProfile = scaAdapterProfile };

            // Without an interface type, only id and profile are set; OfflineInterfaceType keeps
            // its enum default and NetworkProtocol is not copied.
            if (interfaceSettings.InterfaceType == null)
            {
                return offlineInterface;
            }

            // Type checks run in this order and the first match wins; a type matching none of the
            // three gives the same bare object as the null case.
            if (interfaceSettings.InterfaceType is SMInterface)
            {
                offlineInterface.OfflineInterfaceType = OfflineInterfaceTypeEnum.SerialInterface;
                var specializedInterfaceType = (SMInterface)interfaceSettings.InterfaceType;
                offlineInterface.ComName = specializedInterfaceType.ComName;
                offlineInterface.NetworkProtocol = interfaceSettings.NetworkProtocol;
            }
            else if (interfaceSettings.InterfaceType is LANAdapterInterface)
            {
                offlineInterface.OfflineInterfaceType = OfflineInterfaceTypeEnum.LANAdapterInterface;
                var specializedInterfaceType = (LANAdapterInterface)interfaceSettings.InterfaceType;
                // Byte 0 of the address goes to field 1 and so on up to byte 3 in field 4; Inflate
                // reassembles them in the same order.
                offlineInterface.UdpSettingsIpAddress1 = specializedInterfaceType.UDPSettings.IpAddressBytes[0];
                offlineInterface.UdpSettingsIpAddress2 = specializedInterfaceType.UDPSettings.IpAddressBytes[1];
                offlineInterface.UdpSettingsIpAddress3 = specializedInterfaceType.UDPSettings.IpAddressBytes[2];
                offlineInterface.UdpSettingsIpAddress4 = specializedInterfaceType.UDPSettings.IpAddressBytes[3];
                offlineInterface.TelevisPort = specializedInterfaceType.UDPSettings.TelevisPort;
                offlineInterface.TransparentPort = specializedInterfaceType.UDPSettings.TransparentPort;
                offlineInterface.NetworkProtocol = interfaceSettings.NetworkProtocol;
            }
            else if (interfaceSettings.InterfaceType is ModbusTcpIpInterface)
            {
                offlineInterface.OfflineInterfaceType = OfflineInterfaceTypeEnum.ModbusTcpIpInterface;
                var specializedInterfaceType = (ModbusTcpIpInterface)interfaceSettings.InterfaceType;
                // GetAddressBytes is called once per byte and only the first four bytes are kept,
                // which is a whole IPv4 address.
                offlineInterface.ModbusTcpIpAddress1 = specializedInterfaceType.EndPoint.Address.GetAddressBytes()[0];
                offlineInterface.ModbusTcpIpAddress2 = specializedInterfaceType.EndPoint.Address.GetAddressBytes()[1];
                offlineInterface.ModbusTcpIpAddress3 = specializedInterfaceType.EndPoint.Address.GetAddressBytes()[2];
                offlineInterface.ModbusTcpIpAddress4 = specializedInterfaceType.EndPoint.Address.GetAddressBytes()[3];
                offlineInterface.ModbusTcpPort = specializedInterfaceType.EndPoint.Port;
                offlineInterface.NetworkProtocol = interfaceSettings.NetworkProtocol;
            }

            return offlineInterface;
        }

        public static InterfaceSettings Inflate(OfflineInterface offlineInterface)
        {
            InterfaceSettings interfaceSettings = new InterfaceSettings();

            // Branches mirror Deflate; an unrecognised kind leaves InterfaceType and
            // NetworkProtocol unset.
            if (offlineInterface.OfflineInterfaceType == OfflineInterfaceTypeEnum.SerialInterface)
            {
                // Only the port name is stored for a serial interface, so everything else about it
                // comes from the default builder.
                var specializedInterfaceType = SMInterfaceDefaultBuilder.CreateDeafultComInterface(offlineInterface.ComName);
                interfaceSettings.InterfaceType = (InterfaceType)specializedInterfaceType;
                interfaceSettings.NetworkProtocol = offlineInterface.NetworkProtocol;
            }
            else if (offlineInterface.OfflineInterfaceType == OfflineInterfaceTypeEnum.LANAdapterInterface)
            {
                var udpSettings = new UDPSettings();
                var ipAddress = new IPAddress(new byte[] { offlineInterface.UdpSettingsIpAddress1, offlineInterface.UdpSettingsIpAddress2, offlineInterface.UdpSettingsIpAddress3, offlineInterface.UdpSettingsIpAddress4 });
                udpSettings.IpAddress = ipAddress;
                // Ports are stored as int and narrowed to ushort; an unchecked cast keeps the low
                // 16 bits, so 70000 would become 4464.
                udpSettings.TelevisPort = (ushort)offlineInterface.TelevisPort;
                udpSettings.TransparentPort = (ushort)offlineInterface.TransparentPort;
                var specializedInterfaceType = new LANAdapterInterface(udpSettings);
                interfaceSettings.InterfaceType = (InterfaceType)specializedInterfaceType;
                interfaceSettings.NetworkProtocol = offlineInterface.NetworkProtocol;

            }
            else if (offlineInterface.OfflineInterfaceType == OfflineInterfaceTypeEnum.ModbusTcpIpInterface)
            {
                var endpoint = new IPEndPoint(new IPAddress(new byte[] { offlineInterface.ModbusTcpIpAddress1, offlineInterface.ModbusTcpIpAddress2, offlineInterface.ModbusTcpIpAddress3, offlineInterface.ModbusTcpIpAddress4 }), Convert.ToInt32(offlineInterface.ModbusTcpPort));
                var specializedInterfaceType = new ModbusTcpIpInterface(endpoint);
                interfaceSettings.InterfaceType = (InterfaceType)specializedInterfaceType;
                interfaceSettings.NetworkProtocol = offlineInterface.NetworkProtocol;
            }

            // Applied to every result, including an unrecognised kind, so the serial port list
            // never comes from offline data.
            interfaceSettings.ListOfSerialSettings = ListOfPortSettings.Default;
            return interfaceSettings;
        }

        /// <summary>
        /// Starts with an empty device list; Deflate does not fill it.
        /// </summary>
        public OfflineInterface()
        {
            this.Devices = new List<OfflineDevice>();
        }

        public int OfflineInterfaceId { get; set; }

        public OfflineInterfaceTypeEnum OfflineInterfaceType { get; set; }

        public string ComName { get; set; }

        public NetworkProtocol NetworkProtocol { get; set; }

        /// <summary>
        /// The four UDP address bytes are kept in address order, field 1 holding byte 0.
        /// </summary>
        public byte UdpSettingsIpAddress1 { get; set; }

        public byte UdpSettingsIpAddress2 { get; set; }

        public byte UdpSettingsIpAddress3 { get; set; }

        public byte UdpSettingsIpAddress4 { get; set; }

        public int TelevisPort { get; set; }

        public int TransparentPort { get; set; }

        public byte ModbusTcpIpAddress1 { get; set; }

        public byte ModbusTcpIpAddress2 { get; set; }

        public byte ModbusTcpIpAddress3 { get; set; }

        public byte ModbusTcpIpAddress4 { get; set; }

        public int ModbusTcpPort { get; set; }

        /// <summary>
        /// Lives only on this object; Inflate does not copy it into the rebuilt settings.
        /// </summary>
        public FieldBusCommunicationSettings ScanAdapterProfile { get; set; }

        public List<OfflineDevice> Devices { get; set; }

        /// <summary>
        /// Used by Deflate as the initial id of every interface it creates.
        /// </summary>
        public static int NEWLY_CREATED_INTERFACE_ID_NOT_PERSISTED = -1;

        public static int FIRST_INTERFACE_OF_SITE_INDEX = 0;
    }
}
