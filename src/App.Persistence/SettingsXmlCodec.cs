/*
 * Converts interface settings to and from a compact XML string under one InterfaceSettings root.
 * FromXml reads the root's versionCompatibility attribute and hands the same forward-only reader
 * to one of four parsers, which walk every remaining node, pick a case by element name and fill
 * one shared InterfaceSettings as they go. The parsers differ in which interface codes and
 * elements they accept. ToXml writes the root, then an Interface element, a listOfSerialSettings
 * element with one PortSettings child per protocol, and a serialSettings element. Serial port
 * settings are stored as attributes by a reading helper and a writing helper that share the codes
 * "0" and "1".
 */
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Constants.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;

namespace App.Persistence
{
    static class SettingsXmlCodec
    {
        /// <summary>
        /// Values of the port settings type attribute: "0" marks basic settings that carry only a
        /// baud rate, "1" marks full settings that also carry data bits, parity and stop bits.
        /// </summary>
        private const string CONST_basicPortSettingsType = "0";
        private const string CONST_fullPortSettingsType = "1";
        private const string CONST_roottag = "InterfaceSettings";
        private const string CONST_versionCompatibility = "versionCompatibility";
        private const string CONST_interface = "Interface";
        private const string CONST_type = "type";
        private const string CONST_NetworkProtocolType = "NetworkProtocolType";
        private const string CONST_ipAddress = "ipAddress";
        private const string CONST_televisPort = "televisPort";
        private const string CONST_transparentPort = "transparentPort";
        private const string CONST_comName = "comName";
        private const string CONST_stopBits = "stopBits";
        private const string CONST_parity = "parity";
        private const string CONST_dataBits = "dataBits";
        private const string CONST_baudRate = "baudRate";
        private const string CONST_modbusTcpPort = "modbusTcpPort";
        private const string CONST_port = "port";
        private const string CONST_SmartAdapterSettings = "SmartAdapterSettings";
        private const string CONST_protocolType = "protocolType";
        private const string CONST_serialSettings = "serialSettings";
        private const string CONST_PortSettings = "PortSettings";
        private const string CONST_SerialInterface = "SerialInterface";
        private const string CONST_listOfSerialSettings = "listOfSerialSettings";
        private const string CONST_interfaceAddress = "interfaceAddress";

        private static readonly Dictionary<string, int> c_mappingOldInterfaceTypeToNew = new Dictionary<string, int>
        {
             #pragma warning disable CS0612
            { typeof (Smartadapter).Name, 5},
            { typeof (X1Interface).Name, 4},
            { typeof (PCInterface).Name, 2},
            { typeof (NativeInterface).Name, 1},
            { typeof (VirtualLANAdapterInterface).Name, 5},
            { typeof (LANAdapterInterface).Name, 0}
             #pragma warning restore CS0612
        };

        /// <summary>
        /// Returns null when the text does not start with the root start element; otherwise returns
        /// a settings object filled as far as the chosen parser understood the content.
        /// </summary>
        public static InterfaceSettings FromXml(string settingsXml)
        {
            InterfaceSettings inter = null;

            // DTD content is ignored and no resolver is set, so external entities and references
            // are never fetched while parsing.
            using (var stringReader = new StringReader(settingsXml))
            using (XmlReader rd = new XmlTextReader(stringReader) { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null })
            {
                // Only the first node is inspected, so text that starts with an XML declaration or
                // whitespace is not recognised as settings; ToXml omits the declaration so its own
                // output passes this check.
                string settingsVersion = null;

                // move up in the root tag
                if (rd.Read() && rd.Name == CONST_roottag && rd.IsStartElement())
                {
                    inter = new InterfaceSettings();

                    // A missing attribute is read as the oldest format, so files written before
                    // the attribute existed still go to the first parser.
                    settingsVersion = rd.GetAttribute(CONST_versionCompatibility) ?? InterfaceSettings.VersionCompatibilityOld;
                }

                // An unknown version matches no case, and the method returns the new, still empty
                // settings object. When the root was not found, inter stays null and every parser
                // skips all writes, so null comes back.
                switch (settingsVersion)
                {
                    case InterfaceSettings.VersionCompatibilityOld:
                        createFromSettingsXml_12(inter, rd);
                        break;
                    case InterfaceSettings.VersionCompatibilityOld2:
                        createFromSettingsXml_V1(inter, rd);
                        break;
                    case InterfaceSettings.VersionCompatibilityLegacy:
                        createFromSettingsXml_Legacy(inter, rd);
                        break;
                    case InterfaceSettings.VersionCompatibilityCurrent:
                        createFromSettingsXml_current(inter, rd);
                        break;
                }
                return inter;
            }
        }

        /// <summary>
        /// Builds port settings from the attributes of the element the reader is on, without moving
        /// the reader. Any type other than "0" or "1", including a missing one, gives null.
        /// Example: type="1" baudRate="9600" dataBits="8" parity="0" stopBits="1" becomes full
        /// settings with Parity.None and StopBits.One. An empty or non-numeric baudRate makes
        /// Convert.ToInt32 throw a FormatException.
        /// </summary>
        private static SerialPortSettings createPortSettingsFromReader(XmlReader rd)
        {
            var tId = rd.GetAttribute(CONST_type);
            switch (tId)
            {
                case CONST_basicPortSettingsType:
                    return new BasicSerialPortSettings() { BaudRate = Convert.ToInt32(rd.GetAttribute(CONST_baudRate)) };
                case CONST_fullPortSettingsType:
                    return new FullSerialPortSettings() { BaudRate = Convert.ToInt32(rd.GetAttribute(CONST_baudRate)), DataBits = Convert.ToInt32(rd.GetAttribute(CONST_dataBits)), Parity = (System.IO.Ports.Parity)Convert.ToInt32(rd.GetAttribute(CONST_parity)), StopBits = (System.IO.Ports.StopBits)Convert.ToInt32(rd.GetAttribute(CONST_stopBits)) };
            }
            return null;
        }

        /// <summary>
        /// Parses the oldest layout, where serial settings hang off separate SerialInterface and
        /// SmartAdapterSettings elements instead of a per-protocol list. Only interface codes 0 to
        /// 2 are understood; other codes leave InterfaceType unset.
        /// </summary>
        private static void createFromSettingsXml_12(InterfaceSettings inter, XmlReader rd)
        {
            while (rd.Read())
            {
                // End tags share their element's Name, so a closing tag reaches the same case
                // again; the layouts this codec writes close these elements with self-closing
                // tags, so in that case only start tags arrive.
                switch (rd.Name)
                {
                    case CONST_interface:
                        if (inter != null)
                        {
                            switch (Convert.ToInt32(rd.GetAttribute(CONST_type)))
                            {
                                case 0:
                                    // Convert.ToUInt16 rejects ports above 65535, so a televisPort
                                    // of "70000" throws an OverflowException, and a missing
                                    // ipAddress makes IPAddress.Parse throw.
                                    var ep = new UDPSettings { IpAddress = IPAddress.Parse(rd.GetAttribute(CONST_ipAddress)), TelevisPort = Convert.ToUInt16(rd.GetAttribute(CONST_televisPort)), TransparentPort = Convert.ToUInt16(rd.GetAttribute(CONST_transparentPort)) };

                                    inter.InterfaceType = new LANAdapterInterface { UDPSettings = ep };

                                    break;
                                case 1:
                                    inter.InterfaceType = new NativeInterface { ComName = rd.GetAttribute(CONST_comName) };
                                    break;

                                case 2:
                                    inter.InterfaceType = new PCInterface { ComName = rd.GetAttribute(CONST_comName) };
                                    break;
                            }
                        }
                        break;

                    // Every SerialInterface element met overwrites the previous value, so the last
                    // one in the document wins.
                    case CONST_SerialInterface:
                        if (inter != null)
                        {
                            // -- Import SerialPortSettings values
                            inter.SerialPortSettingsLegacy12 = createPortSettingsFromReader(rd);
                        }
                        break;

                    case CONST_SmartAdapterSettings:
                        if (inter != null)
                        {
                            // The protocol and the port settings are both read from attributes of
                            // this same element.
                            SmartAdapterSettings sm_settings = new SmartAdapterSettings { Protocol = (NetworkProtocol)Convert.ToInt32(rd.GetAttribute(CONST_protocolType)), SerialPortSetting = createPortSettingsFromReader(rd) };

                            inter.SmartAdapterSettingsLegacy12 = sm_settings;
                        }
                        break;

                    case CONST_serialSettings:
                        if (inter != null)
                        {
                            inter.NetworkProtocol = (NetworkProtocol)Convert.ToInt32(rd.GetAttribute(CONST_protocolType));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Parses the first layout with a per-protocol list of port settings; it accepts interface
        /// codes 0 to 2 only, like the oldest parser.
        /// </summary>
        private static void createFromSettingsXml_V1(InterfaceSettings inter, XmlReader rd)
        {
            while (rd.Read())
            {
                switch (rd.Name)
                {
                    case CONST_interface:
                        if (inter != null)
                        {
                            switch (Convert.ToInt32(rd.GetAttribute(CONST_type)))
                            {
                                case 0:
                                    UDPSettings ep = new UDPSettings { IpAddress = IPAddress.Parse(rd.GetAttribute(CONST_ipAddress)), TelevisPort = Convert.ToUInt16(rd.GetAttribute(CONST_televisPort)), TransparentPort = Convert.ToUInt16(rd.GetAttribute(CONST_transparentPort)) };

                                    inter.InterfaceType = new LANAdapterInterface { UDPSettings = ep };

                                    break;
                                case 1:
                                    inter.InterfaceType = new NativeInterface { ComName = rd.GetAttribute(CONST_comName) };
                                    break;

                                case 2:
                                    inter.InterfaceType = new PCInterface { ComName = rd.GetAttribute(CONST_comName) };
                                    break;
                            }
                        }
                        break;

                    // The list is created only once, so a closing listOfSerialSettings tag
                    // reaching this case leaves the entries already read untouched.
                    case CONST_listOfSerialSettings:
                        if (inter != null)
                        {
                            if (inter.ListOfSerialSettings == null)
                            {
                                inter.ListOfSerialSettings = new ListOfPortSettings();
                            }
                        }
                        break;

                    // A PortSettings element found before any listOfSerialSettings element is
                    // dropped, because the list is still null. When a protocol appears twice, the
                    // first entry is kept and later ones are ignored rather than raising a
                    // duplicate-key error.
                    case CONST_PortSettings:
                        if (inter != null && inter.ListOfSerialSettings != null)
                        {
                            NetworkProtocol protocol = (NetworkProtocol)Convert.ToInt32(rd.GetAttribute(CONST_protocolType));
                            if (!inter.ListOfSerialSettings.ContainsKey(protocol))
                            {
                                inter.ListOfSerialSettings.Add(protocol, createPortSettingsFromReader(rd));
                            }
                        }
                        break;

                    case CONST_serialSettings:
                        if (inter != null)
                        {
                            inter.NetworkProtocol = (NetworkProtocol)Convert.ToInt32(rd.GetAttribute(CONST_protocolType));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Same as the first list-based parser, plus interface code 3, whose port settings sit in a
        /// child element.
        /// </summary>
        private static void createFromSettingsXml_Legacy(InterfaceSettings inter, XmlReader rd)
        {
            while (rd.Read())
            {
                switch (rd.Name)
                {
                    case CONST_interface:
                        if (inter != null)
                        {
                            switch (Convert.ToInt32(rd.GetAttribute(CONST_type)))
                            {
                                case 0:
                                    var ep = new UDPSettings { IpAddress = IPAddress.Parse(rd.GetAttribute(CONST_ipAddress)), TelevisPort = Convert.ToUInt16(rd.GetAttribute(CONST_televisPort)), TransparentPort = Convert.ToUInt16(rd.GetAttribute(CONST_transparentPort)) };

                                    inter.InterfaceType = new LANAdapterInterface { UDPSettings = ep };
                                    break;
                                case 1:
                                    inter.InterfaceType = new NativeInterface { ComName = rd.GetAttribute(CONST_comName) };
                                    break;

                                case 2:
                                    inter.InterfaceType = new PCInterface { ComName = rd.GetAttribute(CONST_comName) };
                                    break;

                                case 3:
                                    // A missing interfaceAddress reads as 0, and a value above 255
                                    // makes Convert.ToByte throw an OverflowException.
                                    var smInterface = new SMInterface { ComName = rd.GetAttribute(CONST_comName), InterfaceAddress = Convert.ToByte(rd.GetAttribute(CONST_interfaceAddress)) };
                                    // Moves onto the child element that holds the port settings,
                                    // which ToXml writes as a SerialInterface element directly
                                    // inside Interface. The cast that follows succeeds only when
                                    // the child describes full settings, type "1".
                                    rd.Read();
                                    smInterface.PortSettings = (FullSerialPortSettings)createPortSettingsFromReader(rd);
                                    inter.InterfaceType = smInterface;
                                    // Moves onto the closing Interface tag, so the loop's own Read
                                    // steps past it; without this the closing tag would reach the
                                    // Interface case again with no attributes and be parsed as
                                    // code 0.
                                    rd.Read();
                                    break;
                            }
                        }
                        break;
                    case CONST_listOfSerialSettings:
                        if (inter != null)
                        {
                            if (inter.ListOfSerialSettings == null)
                            {
                                inter.ListOfSerialSettings = new ListOfPortSettings();
                            }
                        }
                        break;

                    case CONST_PortSettings:
                        if (inter != null && inter.ListOfSerialSettings != null)
                        {
                            NetworkProtocol protocol = (NetworkProtocol)Convert.ToInt32(rd.GetAttribute(CONST_protocolType));
                            if (!inter.ListOfSerialSettings.ContainsKey(protocol))
                            {
                                inter.ListOfSerialSettings.Add(protocol, createPortSettingsFromReader(rd));
                            }
                        }
                        break;

                    case CONST_serialSettings:
                        if (inter != null)
                        {
                            inter.NetworkProtocol = (NetworkProtocol)Convert.ToInt32(rd.GetAttribute(CONST_protocolType));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Parses the current layout, the superset of the others: interface codes 0 to 5 plus the
        /// per-protocol list and the active protocol.
        /// </summary>
        private static void createFromSettingsXml_current(InterfaceSettings inter, XmlReader rd)
        {
            while (rd.Read())
            {
                switch (rd.Name)
                {
                    case CONST_interface:
                        if (inter != null)
                        {
                            switch (Convert.ToInt32(rd.GetAttribute(CONST_type)))
                            {
                                case 0:
                                    var ep = new UDPSettings { IpAddress = IPAddress.Parse(rd.GetAttribute(CONST_ipAddress)), TelevisPort = Convert.ToUInt16(rd.GetAttribute(CONST_televisPort)), TransparentPort = Convert.ToUInt16(rd.GetAttribute(CONST_transparentPort)) };

                                    inter.InterfaceType = new LANAdapterInterface { UDPSettings = ep };
                                    break;
                                case 1:
                                    inter.InterfaceType = new NativeInterface { ComName = rd.GetAttribute(CONST_comName) };
                                    break;

                                case 2:
                                    inter.InterfaceType = new PCInterface { ComName = rd.GetAttribute(CONST_comName) };
                                    break;

                                case 3:
                                    // Same nested-child handling as the legacy parser: two extra
                                    // Reads consume the port settings child and the closing
                                    // Interface tag.
                                    var smInterface = new SMInterface { ComName = rd.GetAttribute(CONST_comName), InterfaceAddress = Convert.ToByte(rd.GetAttribute(CONST_interfaceAddress)) };
                                    rd.Read();
                                    smInterface.PortSettings = (FullSerialPortSettings)createPortSettingsFromReader(rd);
                                    inter.InterfaceType = smInterface;
                                    rd.Read();
                                    break;

                                case 4:
                                    // The Modbus endpoint takes its port from modbusTcpPort, while
                                    // code 5 below reads it from the separate port attribute; both
                                    // pass through Convert.ToUInt16, so values above 65535 throw.
                                    var modbusInterface = new ModbusTcpIpInterface(new IPEndPoint(IPAddress.Parse(rd.GetAttribute(CONST_ipAddress)), Convert.ToUInt16(rd.GetAttribute(CONST_modbusTcpPort))));
                                    inter.InterfaceType = modbusInterface;
                                    break;
                                case 5:
                                    var vLancloudInterface = new VirtualLANAdapterInterface(new IPEndPoint(IPAddress.Parse(rd.GetAttribute(CONST_ipAddress)), Convert.ToUInt16(rd.GetAttribute(CONST_port))));
                                    inter.InterfaceType = vLancloudInterface;
                                    break;
                            }
                        }
                        break;

                    case CONST_listOfSerialSettings:
                        if (inter != null)
                        {
                            if (inter.ListOfSerialSettings == null)
                            {
                                inter.ListOfSerialSettings = new ListOfPortSettings();
                            }
                        }
                        break;

                    case CONST_PortSettings:
                        if (inter != null && inter.ListOfSerialSettings != null)
                        {
                            NetworkProtocol protocol = (NetworkProtocol)Convert.ToInt32(rd.GetAttribute(CONST_protocolType));
                            if (!inter.ListOfSerialSettings.ContainsKey(protocol))
                            {
                                inter.ListOfSerialSettings.Add(protocol, createPortSettingsFromReader(rd));
                            }
                        }
                        break;

                    case CONST_serialSettings:
                        if (inter != null)
                        {
                            inter.NetworkProtocol = (NetworkProtocol)Convert.ToInt32(rd.GetAttribute(CONST_protocolType));
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// A null argument gives an empty string, which FromXml turns back into null because no
        /// root element is found. The argument's InterfaceType and ListOfSerialSettings must both
        /// be non-null, since both are used without checks. The elements are written in the order
        /// the current parser needs: the list opens before its PortSettings children, so every
        /// written entry is read back.
        /// </summary>
        public static string ToXml(InterfaceSettings settings)
        {
            if (settings == null)
                return String.Empty;

            using (TextWriter stringWriter = new StringWriter())
            {
                // Without indentation no whitespace nodes appear between elements, so the reader's
                // extra Reads in the code 3 case land on the child element and the closing tag as
                // expected.
                XmlWriterSettings writterSetting = new XmlWriterSettings { Indent = false, OmitXmlDeclaration = true };
                using (var rd = XmlWriter.Create(stringWriter, writterSetting))
                {

                    rd.WriteStartElement(CONST_roottag);
                    rd.WriteAttributeString(CONST_versionCompatibility, InterfaceSettings.VersionCompatibility);

                    rd.WriteStartElement(CONST_interface);

                    LANAdapterInterface lANAdapter = settings.InterfaceType as LANAdapterInterface;
                    SerialInterface internative = settings.InterfaceType as SerialInterface;
                    ModbusTcpIpInterface modbusTcpIpInterface = settings.InterfaceType as ModbusTcpIpInterface;
                    VirtualLANAdapterInterface vLANloudInterface = settings.InterfaceType as VirtualLANAdapterInterface;
                    // The code is looked up by the interface's TypeId; a TypeId that is not among
                    // the dictionary keys throws a KeyNotFoundException before any interface
                    // attributes are written.
                    var typeName = c_mappingOldInterfaceTypeToNew[settings.InterfaceType.TypeId].ToString();
                    SMInterface aSMInterface = settings.InterfaceType as SMInterface;

                    rd.WriteAttributeString(CONST_type, typeName);


                    // Only one branch writes attributes, and they are checked in this order; an
                    // interface that passes no check gets only its type code.
                    if (lANAdapter != null)
                    {
                        rd.WriteAttributeString(CONST_ipAddress, lANAdapter.UDPSettings.IpAddress.ToString());
                        rd.WriteAttributeString(CONST_televisPort, lANAdapter.UDPSettings.TelevisPort.ToString());
                        rd.WriteAttributeString(CONST_transparentPort, lANAdapter.UDPSettings.TransparentPort.ToString());
                    }
                    else if (internative != null)
                    {
                        rd.WriteAttributeString(CONST_comName, internative.ComName);
                        // SM interfaces get their address and nested port settings only inside the
                        // serial branch, so this applies when the instance also passes the
                        // SerialInterface check. The nested element is named SerialInterface,
                        // which the current and legacy parsers reach through their extra Reads.
                        if (aSMInterface != null)
                        {
                            rd.WriteAttributeString(CONST_interfaceAddress, Convert.ToString(aSMInterface.InterfaceAddress));
                            rd.WriteStartElement(CONST_SerialInterface);
                            createPortSettingsAttributsFromSettings(rd, ((SerialWithPortsSettingsInterface)aSMInterface).PortSettings);
                            rd.WriteEndElement();
                        }
                    }
                    else if (modbusTcpIpInterface != null)
                    {
                        rd.WriteAttributeString(CONST_ipAddress, modbusTcpIpInterface.EndPoint.Address.ToString());
                        rd.WriteAttributeString(CONST_modbusTcpPort, modbusTcpIpInterface.EndPoint.Port.ToString());

                    }
                    else if (vLANloudInterface != null)
                    {
                        rd.WriteAttributeString(CONST_ipAddress, vLANloudInterface.EndPoint.Address.ToString());
                        rd.WriteAttributeString(CONST_port, vLANloudInterface.EndPoint.Port.ToString());

                    }

                    rd.WriteEndElement();

                    // Always written, even with no entries, so the reader creates an empty list
                    // instead of leaving it null.
                    rd.WriteStartElement(CONST_listOfSerialSettings);

                    foreach (KeyValuePair<NetworkProtocol, SerialPortSettings> portSetting in settings.ListOfSerialSettings)
                    {
                        rd.WriteStartElement(CONST_PortSettings);

                        // The protocol is stored as its integer value; the parsers cast it back to
                        // NetworkProtocol the same way.
                        rd.WriteAttributeString(CONST_protocolType, ((int)portSetting.Key).ToString());

                        createPortSettingsAttributsFromSettings(rd, portSetting.Value);

                        rd.WriteEndElement();

                    }
                    rd.WriteEndElement();

                    // Stores the active protocol separately from the per-protocol list.
                    rd.WriteStartElement(CONST_serialSettings);
                    rd.WriteAttributeString(CONST_protocolType, ((int)settings.NetworkProtocol).ToString());

                    rd.WriteEndElement();

                    rd.WriteEndElement();
                }

                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Writes port settings as attributes on the element that is currently open; null settings
        /// add nothing, and the reader then returns null for the missing type.
        /// </summary>
        private static void createPortSettingsAttributsFromSettings(XmlWriter rd, SerialPortSettings portSettings)
        {
            if (portSettings == null)
                return;
            BasicSerialPortSettings baseSettings = portSettings as BasicSerialPortSettings;
            FullSerialPortSettings fullSettings = portSettings as FullSerialPortSettings;
            // Full settings are checked first, so they get code "1" and everything else gets "0",
            // matching the cases the reading helper accepts.
            rd.WriteAttributeString(CONST_type, fullSettings != null ? CONST_fullPortSettingsType : CONST_basicPortSettingsType);
            // When the settings are not basic settings the baud rate is written as an empty
            // string.
            rd.WriteAttributeString(CONST_baudRate, baseSettings?.BaudRate.ToString("") ?? "");

            if (fullSettings != null)
            {
                // Parity and stop bits are written as integers, the inverse of the casts in the
                // reading helper; for example Parity.Even becomes "2".
                rd.WriteAttributeString(CONST_dataBits, fullSettings.DataBits.ToString());
                rd.WriteAttributeString(CONST_parity, ((int)fullSettings.Parity).ToString());
                rd.WriteAttributeString(CONST_stopBits, ((int)fullSettings.StopBits).ToString());

            }
        }
    }
}
