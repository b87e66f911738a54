using System;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.BusinessObjects.Settings
{
    /// <summary>
    /// How a network is reached: the interface hardware, the fieldbus protocol, and the serial
    /// settings for each protocol. SettingsXmlCodec stores it as XML in the version named by
    /// VersionCompatibility.
    /// </summary>
    [Serializable]
    public class InterfaceSettings
    {
        public const string VersionCompatibilityOld = "1.2";
        public const string VersionCompatibilityOld2 = "1.0";
        public const string VersionCompatibilityLegacy = "2.0";
        public const string VersionCompatibilityCurrent = "3.0";

        /// <summary>
        /// The version written by SettingsXmlCodec.ToXml.
        /// </summary>
        public const string VersionCompatibility = VersionCompatibilityCurrent;

        public InterfaceSettings()
        {
            ListOfSerialSettings = new ListOfPortSettings();
        }

        public InterfaceSettings(InterfaceType interfaceType, NetworkProtocol networkProtocol, ListOfPortSettings listOfSerialSettings)
        {
            InterfaceType = interfaceType;
            NetworkProtocol = networkProtocol;
            ListOfSerialSettings = listOfSerialSettings;
        }

        public InterfaceType InterfaceType { get; set; }

        public NetworkProtocol NetworkProtocol { get; set; }

        public ListOfPortSettings ListOfSerialSettings { get; set; }

        /// <summary>
        /// The serial settings read from the 1.2 format, which held one setting for the interface.
        /// </summary>
        public SerialPortSettings SerialPortSettingsLegacy12 { get; set; }

        /// <summary>
        /// The smart adapter settings read from the 1.2 format.
        /// </summary>
        public SmartAdapterSettings SmartAdapterSettingsLegacy12 { get; set; }

        /// <summary>
        /// Whether both settings go through the same channel (the same serial port or the same
        /// network end point), which two networks cannot share.
        /// </summary>
        public bool ConcordsWith(InterfaceSettings other)
        {
            if (other == null)
                return false;
            if (InterfaceType is SerialInterface serial && other.InterfaceType is SerialInterface otherSerial)
                return serial.ComName != null && string.Equals(serial.ComName, otherSerial.ComName, StringComparison.OrdinalIgnoreCase);
            var endPoint = (InterfaceType as ModbusTcpIpInterface)?.EndPoint ?? (InterfaceType as VirtualLANAdapterInterface)?.EndPoint;
            var otherEndPoint = (other.InterfaceType as ModbusTcpIpInterface)?.EndPoint ?? (other.InterfaceType as VirtualLANAdapterInterface)?.EndPoint;
            return endPoint != null && endPoint.Equals(otherEndPoint);
        }
    }

    /// <summary>
    /// The smart adapter's fieldbus protocol and serial settings (1.2 format).
    /// </summary>
    [Serializable]
    public class SmartAdapterSettings
    {
        public NetworkProtocol Protocol { get; set; }

        public SerialPortSettings SerialPortSetting { get; set; }
    }
}
