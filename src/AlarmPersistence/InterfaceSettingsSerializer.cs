/*
 * Converts InterfaceSettings objects to and from a compact XML string. SerializeInterfaceSettings
 * writes a root element stamped with InterfaceSettings.VersionCompatibility, then an Interface
 * element whose attributes depend on the concrete interface object, a serialSettings list keyed by
 * network protocol, and a NetworkProtocolType element. DeserializeInterfaceSettings checks the
 * root element, reads versionCompatibility (defaulting to "0") and hands the same reader to one of
 * four version-specific readers, which walk the remaining nodes and fill in a new
 * InterfaceSettings. SerializeSerialSettings and ReadSerialSettings are the matching pair for
 * serial port attributes, used both for Interface port settings and for each list entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Ixvoto.BusinessObjects;
using System.Xml.Serialization;
using Ixvoto.BusinessObjects.Settings;
using Ixvoto.Constants;
using System.Net;
using System.IO.Ports;
using Ixvoto.Compact.Common;

namespace AlarmPersistence
{
    /// <summary>
    /// Holds no state; every method works only on the settings object and the XmlWriter or
    /// XmlReader passed in, so callers can use it from anywhere without setup.
    /// </summary>
    internal static class InterfaceSettingsSerializer
    {
        #region serialization


        /// <summary>
        /// Returns an empty string for null settings; otherwise builds the whole document in
        /// memory. Everything is written as attributes on self-contained elements, which is what
        /// lets the readers pull every value with GetAttribute while stepping node by node.
        /// </summary>
        public static string SerializeInterfaceSettings(InterfaceSettings settings)
        {
            const string documentElement= "InterfaceSettings";
            const string versionCompatibility = "versionCompatibility";
            const string type = "type";
            const string interfaceAddress = "interfaceAddress";
            const string comName = "comName";
            const string modbusTcpPort = "modbusTcpPort";
            // The C# constant names and the XML names differ here: the serialSettings element is
            // named through SerialSettings, and each entry inside it through ListOfPortSettings
            // ("listOfSerialSettings"). The readers use the XML strings, so those strings must
            // stay as they are.
            const string PortSettings = "PortSettings";
            const string ListOfPortSettings = "listOfSerialSettings";
            const string SerialSettings = "serialSettings";
            const string networkProtocol = "NetworkProtocolType";
            const string protocol = "protocolType";

            const string ipAddress = "ipAddress";
            const string televisPort = "televisPort";
            const string transparentPort = "transparentPort";

            string interfaceString = string.Empty;

            if (settings == null)
                return string.Empty;

            using (StringWriter sw = new StringWriter())
            {
                // No indentation and no XML declaration, so the result is one line that starts
                // directly with the root element. DeserializeInterfaceSettings depends on this,
                // because its first Read must land on the root element itself.
                XmlWriterSettings xmlSetting = new XmlWriterSettings();
                xmlSetting.Indent = false;
                xmlSetting.OmitXmlDeclaration = true;
                
                using (XmlWriter writer = XmlWriter.Create(sw, xmlSetting))
                {
                    if (writer == null)
                        return string.Empty;

                    writer.WriteStartElement(documentElement);
                    // Readers pick their parsing logic from this value, so whatever
                    // VersionCompatibility holds decides which reader will later interpret the
                    // Interface element.
                    writer.WriteAttributeString(versionCompatibility, InterfaceSettings.VersionCompatibility);

                    writer.WriteStartElement("Interface");

                    // Each cast yields null unless the interface object is of that type, and the
                    // if/else chain below writes attributes for the first match only.
                    LANAdapterInterface lanAdapter = settings.InterfaceType as LANAdapterInterface;
                    SerialInterface serieAdapter = settings.InterfaceType as SerialInterface;
                    ModbusTcpIpInterface modbusTCP = settings.InterfaceType as ModbusTcpIpInterface;

                    // Readers parse this attribute with Convert.ToInt32, so TypeId.ToString() has
                    // to produce a plain integer for a round trip to succeed.
                    string typeInterface = settings.InterfaceType.TypeId.ToString();
                    SMInterface sm = settings.InterfaceType as SMInterface;

                    writer.WriteAttributeString(type, typeInterface);

                    if (lanAdapter != null)
                    {
                        writer.WriteAttributeString(ipAddress, lanAdapter.UDPSettings.IpAddress.ToString());
                        writer.WriteAttributeString(televisPort, lanAdapter.UDPSettings.TelevisPort.ToString());
                        writer.WriteAttributeString(transparentPort, lanAdapter.UDPSettings.TransparentPort.ToString());
                    }
                    else if (serieAdapter != null)
                    {
                        writer.WriteAttributeString(comName, serieAdapter.ComName);
                        // SMInterface is checked only inside the serial branch, so its extra data
                        // is written only when the object also casts to SerialInterface. Its port
                        // settings become the single child element PortSettings, which gives
                        // Interface an explicit closing tag that the version 2 and 3 readers have
                        // to step over.
                        if (sm != null)
                        {
                            writer.WriteAttributeString(interfaceAddress, System.Convert.ToString(sm.InterfaceAddress));
                            writer.WriteStartElement(PortSettings);
                            SerializeSerialSettings(writer, ((SerialWithPortsSettingsInterface)sm).PortSettings);
                            writer.WriteEndElement();
                        }
                    }
                    else if (modbusTCP != null)
                    {
                        // The Modbus endpoint is split into ipAddress and modbusTcpPort; the
                        // version 3 reader joins them back into an IPEndPoint.
                        writer.WriteAttributeString(ipAddress, modbusTCP.EndPoint.Address.ToString());
                        writer.WriteAttributeString(modbusTcpPort, modbusTCP.EndPoint.Port.ToString());
                    }
                    writer.WriteEndElement(); //end of Interface
                    
                    // The container element is written even when the dictionary is empty, in which
                    // case it comes out as an empty self-closed serialSettings element.
                    writer.WriteStartElement(SerialSettings);
                    foreach (KeyValuePair<NetworkProtocol, SerialPortSettings> items in settings.ListOfSerialSettings)
                    {
                        writer.WriteStartElement(ListOfPortSettings);
                        // The dictionary key is written as its integer value. For example, key
                        // value 2 with full settings 9600, 8 data bits, parity 0 and stop bits 1
                        // becomes listOfSerialSettings protocolType="2" type="1" baudRate="9600"
                        // dataBits="8" parity="0" stopBits="1".
                        writer.WriteAttributeString(protocol, ((int)items.Key).ToString());

                        SerializeSerialSettings(writer, items.Value);

                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();

                    // The selected network protocol is kept apart from the list keys and written
                    // as its integer value on its own element.
                    writer.WriteStartElement(networkProtocol);                    
                    writer.WriteAttributeString(protocol, ((int)settings.NetworkProtocol).ToString());
                    writer.WriteEndElement();
                   
                    writer.WriteEndElement();

                    // The XmlWriter buffers output and is disposed only after this block, so it
                    // must be flushed before reading the StringWriter, or the string could come
                    // back incomplete.
                    writer.Flush();
                    sw.Flush();
                    interfaceString = sw.ToString();
                }
                return interfaceString;
            }
        }

        #endregion

        #region De-serialization
        /// <summary>
        /// Builds a SerialPortSettings from the attributes of whatever element the reader is on and
        /// does not move the reader. Type "0" gives basic settings with only a baud rate, type "1"
        /// gives full settings, and any other value, including a missing attribute, returns null.
        /// </summary>
        private static SerialPortSettings ReadSerialSettings(XmlReader reader)
        {
            const string type = "type";
            const string baudRate = "baudRate";
            const string dataBits = "dataBits";
            const string parity = "parity";
            const string stopBits = "stopBits";

            switch (reader.GetAttribute(type))
            {
                case "0":
                    BasicSerialPortSettings basicSerial = new BasicSerialPortSettings();
                    // A missing attribute comes back as null, which Convert.ToInt32 turns into 0;
                    // a non-numeric value throws FormatException, which is not caught here or by
                    // any caller.
                    basicSerial.BaudRate = System.Convert.ToInt32(reader.GetAttribute(baudRate));
                    return basicSerial;
                case "1":
                    FullSerialPortSettings fullSerial = new FullSerialPortSettings();
                    fullSerial.BaudRate = System.Convert.ToInt32(reader.GetAttribute(baudRate));
                    fullSerial.DataBits = System.Convert.ToInt32(reader.GetAttribute(dataBits));
                    // Parity and StopBits are stored as the integer values of the System.IO.Ports
                    // enums and are cast back unchecked, so any integer is accepted here.
                    fullSerial.Parity = (Parity)System.Convert.ToInt32(reader.GetAttribute(parity));
                    fullSerial.StopBits = (StopBits)System.Convert.ToInt32(reader.GetAttribute(stopBits));
                    return fullSerial;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Reads the oldest layout. It knows only interface types 0 to 2, the single legacy
        /// SerialSettings element and the SmartAdapterSettings element, and stores those in the
        /// Legacy12 properties rather than in ListOfSerialSettings.
        /// </summary>
        private static void ReadDocumentVersion0(InterfaceSettings settings, XmlReader reader)
        {
            const string interfaceType = "Interface";
            // Capital-S SerialSettings belongs only to this layout. Later layouts use lowercase
            // serialSettings as the list container, and the case-sensitive switch keeps the two
            // apart.
            const string legacySettings = "SerialSettings";
            const string smartadapterSettings_V070 = "SmartAdapterSettings";
            const string networkProtocol = "NetworkProtocolType";

            const string type = "type";
            const string comName = "comName";
            const string ipAddress = "ipAddress";
            const string televisPort = "televisPort";
            const string transparentPort = "transparentPort";
            const string protocol = "protocolType";

            // The loop runs through every remaining node, including end tags, text and whitespace.
            // reader.Name is matched for each node, so an end tag named like a handled element
            // reaches its case again, and nodes with other names are skipped.
            while (reader.Read())
            {
                switch (reader.Name)
                {
                    case interfaceType:
                        if (settings == null)
                            break;
                        // Ids without a case leave InterfaceType unchanged. A missing type
                        // attribute converts to 0 and falls into the LAN branch.
                        switch (System.Convert.ToInt32(reader.GetAttribute(type)))
                        {
                            case 0: //LAN Adapter
                                UDPSettings udp = new UDPSettings();
                                // IPAddress.Parse throws on a missing or malformed address, and
                                // ToUInt16 throws OverflowException for ports above 65535 (for
                                // example "70000"). Neither exception is caught, so the whole
                                // deserialization fails.
                                udp.IpAddress = IPAddress.Parse(reader.GetAttribute(ipAddress));
                                udp.TelevisPort = System.Convert.ToUInt16(reader.GetAttribute(televisPort));
                                udp.TransparentPort = System.Convert.ToUInt16(reader.GetAttribute(transparentPort));

                                LANAdapterInterface legacyLanAdapter = new LANAdapterInterface();
                                legacyLanAdapter.UDPSettings = udp;

                                settings.InterfaceType = legacyLanAdapter;
                                break;
                            case 1: //Native
                                settings.InterfaceType = new NativeInterface { ComName = reader.GetAttribute(comName) };
                                break;
                            case 2: //PC
                                settings.InterfaceType = new PCInterface { ComName = reader.GetAttribute(comName) };
                                break;
                        }
                        break;

                    case legacySettings:
                        if (settings == null)
                            break;
                        // The serial attributes sit on this element itself, so ReadSerialSettings
                        // can read them without moving the reader.
                        settings.SerialPortSettingsLegacy12 = ReadSerialSettings(reader);
                        break;

                    case smartadapterSettings_V070:
                        if (settings == null)
                            break;                        
                        SmartAdapterSettings smartAdapterSetting = new SmartAdapterSettings();
                        // The protocol and the serial attributes share one element; both are read
                        // from it before the loop moves on.
                        smartAdapterSetting.Protocol = (NetworkProtocol)System.Convert.ToInt32(reader.GetAttribute(protocol));
                        smartAdapterSetting.SerialPortSetting = ReadSerialSettings(reader);

                        settings.SmartAdapterSettingsLegacy12 = smartAdapterSetting;
                        break;

                    case networkProtocol:
                        if (settings == null)
                            break;
                        else
                        {
                            settings.NetworkProtocol = (NetworkProtocol)System.Convert.ToInt32(reader.GetAttribute(protocol));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Layout 1 replaces the legacy serial elements with a serialSettings container of
        /// per-protocol entries. It still recognises only interface types 0 to 2.
        /// </summary>
        private static void ReadDocumentVersion1(InterfaceSettings settings, XmlReader reader)
        {
            const string interfaceType = "Interface";
            const string serialSettings = "serialSettings";
            const string serialEntry = "listOfSerialSettings";
            const string networkProtocol = "NetworkProtocolType";

            const string type = "type";
            const string comName = "comName";
            const string ipAddress = "ipAddress";
            const string televisPort = "televisPort";
            const string transparentPort = "transparentPort";
            const string protocol = "protocolType";

            while (reader.Read())
            {
                switch (reader.Name)
                {
                    case interfaceType:
                        if (settings == null)
                            break;
                        switch (System.Convert.ToInt32(reader.GetAttribute(type)))
                        {
                            case 0: //LAN Adapter
                                UDPSettings udp = new UDPSettings();
                                udp.IpAddress = IPAddress.Parse(reader.GetAttribute(ipAddress));
                                udp.TelevisPort = System.Convert.ToUInt16(reader.GetAttribute(televisPort));
                                udp.TransparentPort = System.Convert.ToUInt16(reader.GetAttribute(transparentPort));

                                LANAdapterInterface legacyLanAdapter = new LANAdapterInterface();
                                legacyLanAdapter.UDPSettings = udp;

                                settings.InterfaceType = legacyLanAdapter;
                                break;
                            case 1: //Native
                                settings.InterfaceType = new NativeInterface { ComName = reader.GetAttribute(comName) };
                                break;
                            case 2: //PC
                                settings.InterfaceType = new PCInterface { ComName = reader.GetAttribute(comName) };
                                break;
                        }
                        break;

                    case networkProtocol:
                        if (settings == null)
                            break;
                        else
                        {
                            settings.NetworkProtocol = (NetworkProtocol)System.Convert.ToInt32(reader.GetAttribute(protocol));
                        }
                        break;
                    // This case also matches the container's closing tag. That is harmless because
                    // it only creates the dictionary when none exists.
                    case serialSettings:
                        if (settings == null)
                            break;
                        if (settings.ListOfSerialSettings == null)
                            settings.ListOfSerialSettings = new ListOfPortSettings();
                        break;
                    // Entries are added only after the container has created or found the
                    // dictionary, which depends on the container coming before its entries in the
                    // document.
                    case serialEntry:
                        if (settings == null || settings.ListOfSerialSettings == null)
                            break;
                        NetworkProtocol networkProtoclType = (NetworkProtocol)System.Convert.ToInt32(reader.GetAttribute(protocol));
                        // ReadSerialSettings may return null for an unknown serial type, and that
                        // null is stored as the value for the protocol.
                        SerialPortSettings serialPortSetting = ReadSerialSettings(reader);

                        // If the same protocol appears twice, the first entry wins and later ones
                        // are ignored rather than throwing on a duplicate key.
                        if (!settings.ListOfSerialSettings.ContainsKey(networkProtoclType))
                            settings.ListOfSerialSettings.Add(networkProtoclType, serialPortSetting);

                        break;
                }
            }
        }

        /// <summary>
        /// Same as layout 1, plus interface type 3, whose port settings sit in a child element and
        /// need extra reader movement.
        /// </summary>
        private static void ReadDocumentVersion2(InterfaceSettings settings, XmlReader reader)
        {

            const string interfaceType = "Interface";
            const string serialSettings = "serialSettings";
            const string serialEntry = "listOfSerialSettings";
            const string networkProtocol = "NetworkProtocolType";

            const string type = "type";
            const string comName = "comName";
            const string interfaceAddress = "interfaceAddress";
            const string ipAddress = "ipAddress";
            const string televisPort = "televisPort";
            const string transparentPort = "transparentPort";
            const string protocol = "protocolType";

            while (reader.Read())
            {
                switch (reader.Name)
                {
                    case interfaceType:
                        if (settings == null)
                            break;
                        switch (System.Convert.ToInt32(reader.GetAttribute(type)))
                        {
                            case 0: //LAN Adapter
                                UDPSettings udp = new UDPSettings();
                                udp.IpAddress = IPAddress.Parse(reader.GetAttribute(ipAddress));
                                udp.TelevisPort = System.Convert.ToUInt16(reader.GetAttribute(televisPort));
                                udp.TransparentPort = System.Convert.ToUInt16(reader.GetAttribute(transparentPort));

                                LANAdapterInterface lanAdapterInterface = new LANAdapterInterface();
                                lanAdapterInterface.UDPSettings = udp;

                                settings.InterfaceType = lanAdapterInterface;
                                break;
                            case 1: //Native
                                NativeInterface nativeInterface = new NativeInterface();
                                nativeInterface.ComName = reader.GetAttribute(comName);
                                settings.InterfaceType = nativeInterface;
                                break;
                            case 2: //PC
                                PCInterface pc = new PCInterface();
                                pc.ComName = reader.GetAttribute(comName);
                                settings.InterfaceType = pc;
                                break;
                            // The first Read moves from Interface to its PortSettings child, whose
                            // attributes hold the serial settings. A serial type other than 1
                            // gives null or a basic object, so the cast then yields null or throws
                            // InvalidCastException.
                            case 3: //Smart Adapter
                                SMInterface smInterface = new SMInterface();
                                smInterface.ComName = reader.GetAttribute(comName);
                                // ToByte limits the address to 0 to 255; "256" throws
                                // OverflowException.
                                smInterface.InterfaceAddress = System.Convert.ToByte(reader.GetAttribute(interfaceAddress));
                                bool response = reader.Read();
                                smInterface.PortSettings = (FullSerialPortSettings)ReadSerialSettings(reader);
                                // The second Read lands on the closing Interface tag. Without it
                                // the loop's own Read would stop there, match the Interface case
                                // with no type attribute, take the LAN branch as type 0 and throw
                                // on IPAddress.Parse(null).
                                settings.InterfaceType = smInterface;
                                //After reading the serial port setting, reader should have move to the end of PortSettings
                                bool response2 = reader.Read();
                                break;
                        }
                        break;

                    case networkProtocol:
                        if (settings == null)
                            break;
                        else
                        {
                            settings.NetworkProtocol = (NetworkProtocol)System.Convert.ToInt32(reader.GetAttribute(protocol));
                        }
                        break;
                    case serialSettings:
                        if (settings == null)
                            break;
                        if (settings.ListOfSerialSettings == null)
                            settings.ListOfSerialSettings = new ListOfPortSettings();
                        break;
                    case serialEntry:
                        if (settings == null || settings.ListOfSerialSettings == null)
                            break;
                        NetworkProtocol networkProtoclType = (NetworkProtocol)System.Convert.ToInt32(reader.GetAttribute(protocol));
                        SerialPortSettings serialPortSetting = ReadSerialSettings(reader);

                        if (!settings.ListOfSerialSettings.ContainsKey(networkProtoclType))
                            settings.ListOfSerialSettings.Add(networkProtoclType, serialPortSetting);

                        break;
                }
            }
        }

        /// <summary>
        /// Same as layout 2, plus interface type 4 for Modbus TCP, rebuilt from the ipAddress and
        /// modbusTcpPort attributes.
        /// </summary>
        private static void ReadDocumentVersion3(InterfaceSettings settings, XmlReader reader)
        {
            const string interfaceType = "Interface";
            const string serialSettings = "serialSettings";
            const string serialEntry = "listOfSerialSettings";
            const string networkProtocol = "NetworkProtocolType";

            const string type = "type";
            const string comName = "comName";
            const string interfaceAddress = "interfaceAddress";
            const string ipAddress = "ipAddress";
            const string televisPort = "televisPort";
            const string transparentPort = "transparentPort";
            const string modbusTcpPort = "modbusTcpPort";
            const string protocol = "protocolType";

            while (reader.Read())
            {
                switch (reader.Name)
                {
                    case interfaceType:
                        if (settings == null)
                            break;
                        switch (System.Convert.ToInt32(reader.GetAttribute(type)))
                        {
                            case 0: //LAN Adapter
                                UDPSettings udp = new UDPSettings();
                                udp.IpAddress = IPAddress.Parse(reader.GetAttribute(ipAddress));
                                udp.TelevisPort = System.Convert.ToUInt16(reader.GetAttribute(televisPort));
                                udp.TransparentPort = System.Convert.ToUInt16(reader.GetAttribute(transparentPort));

                                LANAdapterInterface lanAdapterInterface = new LANAdapterInterface();
                                lanAdapterInterface.UDPSettings = udp;

                                settings.InterfaceType = lanAdapterInterface;
                                break;
                            case 1: //Native
                                NativeInterface nativeInterface = new NativeInterface();
                                nativeInterface.ComName = reader.GetAttribute(comName);
                                settings.InterfaceType = nativeInterface;
                                break;
                            case 2: //PC
                                PCInterface pc = new PCInterface();
                                pc.ComName = reader.GetAttribute(comName);
                                settings.InterfaceType = pc;
                                break;
                            case 3: //Smart Adapter
                                SMInterface smInterface = new SMInterface();
                                smInterface.ComName = reader.GetAttribute(comName);
                                smInterface.InterfaceAddress = System.Convert.ToByte(reader.GetAttribute(interfaceAddress));
                                bool response = reader.Read();
                                smInterface.PortSettings = (FullSerialPortSettings)ReadSerialSettings(reader);
                                settings.InterfaceType = smInterface;
                                //After reading the serial port setting, reader should have move to the end of PortSettings
                                bool response2 = reader.Read();
                                break;
                            case 4: //Modbus
                                // The port passes through ToUInt16, so values above 65535 throw
                                // before the endpoint is built.
                                IPEndPoint endpoint = new IPEndPoint(IPAddress.Parse(reader.GetAttribute(ipAddress)),System.Convert.ToUInt16(reader.GetAttribute(modbusTcpPort)) );
                                ModbusTcpIpInterface modbusTcp = new ModbusTcpIpInterface(endpoint);
                                settings.InterfaceType = modbusTcp;
                                break;
                        }
                        break;

                    case networkProtocol:
                        if (settings == null)
                            break;
                        else
                        {
                            settings.NetworkProtocol = (NetworkProtocol)System.Convert.ToInt32(reader.GetAttribute(protocol));
                        }
                        break;
                    case serialSettings:
                        if (settings == null)
                            break;
                        if (settings.ListOfSerialSettings == null)
                            settings.ListOfSerialSettings = new ListOfPortSettings();
                        break;
                    case serialEntry:
                        if (settings == null || settings.ListOfSerialSettings == null)
                            break;
                        NetworkProtocol networkProtoclType = (NetworkProtocol)System.Convert.ToInt32(reader.GetAttribute(protocol));
                        SerialPortSettings serialPortSetting = ReadSerialSettings(reader);

                        if (!settings.ListOfSerialSettings.ContainsKey(networkProtoclType))
                            settings.ListOfSerialSettings.Add(networkProtoclType, serialPortSetting);

                        break;
                }
            }
        }

        /// <summary>
        /// Returns null when the first node is not an InterfaceSettings start element. Otherwise it
        /// returns a new InterfaceSettings, which holds only defaults when the version is not one
        /// of "0" to "3", because none of the readers runs in that case.
        /// </summary>
        public static InterfaceSettings DeserializeInterfaceSettings(string str)
        {
            const string documentElement = "InterfaceSettings";
            const string versionCompatibility = "versionCompatibility";
            
            string versionValue;

            InterfaceSettings settings = null;

            using (StringReader stringReader = new StringReader(str))
            using (XmlTextReader reader = new XmlTextReader(stringReader))
            {
                // With no resolver, references to external resources such as DTDs or entities are
                // not fetched while parsing.
                reader.XmlResolver = null;
                versionValue = null;

                // Only the very first node is checked, so input that begins with an XML
                // declaration, a comment or whitespace is rejected even if a valid root follows.
                // SerializeInterfaceSettings omits the declaration so that its own output passes
                // this check.
                if (!reader.Read() || reader.Name != documentElement || !reader.IsStartElement())
                    return null;
                else
                {
                    settings = new InterfaceSettings();
                    // Documents without the attribute are treated as the oldest layout.
                    versionValue = reader.GetAttribute(versionCompatibility) ?? "0";
                }

                // The version is compared as an exact string, so a value like "03" or "3.0"
                // matches no reader.
                if (versionValue == "0")
                    ReadDocumentVersion0(settings, reader);

                if (versionValue == "1")
                    ReadDocumentVersion1(settings, reader);

                if (versionValue == "2")
                    ReadDocumentVersion2(settings, reader);

                if (versionValue == "3")
                    ReadDocumentVersion3(settings, reader);

            }

            return settings;
        }
        #endregion

        #region private
        /// <summary>
        /// Writes serial settings as attributes on the element the writer has open, so the caller
        /// must have started that element and must close it afterwards. Null settings write
        /// nothing, which leaves the enclosing element without these attributes.
        /// </summary>
        private static void SerializeSerialSettings(XmlWriter writer, SerialPortSettings serialSetting)
        {
            if (serialSetting == null)
                return;

            BasicSerialPortSettings basic = serialSetting as BasicSerialPortSettings;
            FullSerialPortSettings full = serialSetting as FullSerialPortSettings;

            const string type = "type";
            const string baudRate = "baudRate";
            const string dataBits = "dataBits";
            const string parity = "parity";
            const string stopBits = "stopBits";

            // The type marker matches the cases in ReadSerialSettings: "1" for full settings and
            // "0" for anything else.
            writer.WriteAttributeString(type, full != null ? "1" : "0");

            // The baud rate is read through the BasicSerialPortSettings cast and written for both
            // types. The three further attributes follow only for full settings, matching what
            // ReadSerialSettings reads for type "1".
            writer.WriteAttributeString(baudRate, basic.BaudRate.ToString());
            if (full != null)
            {
                writer.WriteAttributeString(dataBits, full.DataBits.ToString());
                // Enums are written as integers, which ReadSerialSettings casts straight back.
                writer.WriteAttributeString(parity, ((int)full.Parity).ToString());
                writer.WriteAttributeString(stopBits, ((int)full.StopBits).ToString());
            }
        }
        #endregion
    }
}
