/*
 * Converts InterfaceSettings to and from a compact XML string. Serialize writes the current layout
 * and tags the root with InterfaceSettings.VersionCompatibility. Deserialize reads the root's
 * versionCompatibility attribute, where a missing attribute means "1.2 or older". It then passes
 * the same forward-only XmlReader to one of four version readers, which fill the object created at
 * the root as they walk the remaining nodes. DeserializeSerialSettings and SerializeSerialSettings
 * are the shared pair for port settings, marked "0" for basic and "1" for full. The element and
 * attribute names in the constants are the stored format, so renaming one stops existing XML from
 * being read.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;

using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Constants.Enums;

using InterfaceType = Dalvato.Go.Constants.Enums.InterfaceType;

namespace Dalvato.Go.Persistence.Sql
{
  /// <summary>
  /// Holds no state: each call builds its own reader or writer over a string, so calls don't depend
  /// on one another.
  /// </summary>
  internal static class InterfaceSettingsSerializer
  {
    #region Private properties

    /// <summary>
    /// Value of the type attribute on a serial-settings element meaning baud rate only, while
    /// FULL_SETTINGS marks the four-field form; both the writer and DeserializeSerialSettings
    /// switch on these exact strings.
    /// </summary>
    private const string BASIC_SETTINGS = "0";

    private const string BAUD_RATE = "baudRate";

    private const string COM_NAME = "comName";

    private const string DATA_BITS = "dataBits";

    private const string FULL_SETTINGS = "1";

    private const string INTERFACE = "Interface";

    private const string INTERFACE_ADDRESS = "interfaceAddress";

    private const string INTERFACE_SETTINGS = "InterfaceSettings";

    private const string IP_ADDRESS = "ipAddress";

    private const string MODBUS_TCP_PORT = "modbusTcpPort";

    private const string LIST_OF_SERIAL_SETTINGS = "listOfSerialSettings";

    private const string NETWORK_PROTOCOL_TYPE = "NetworkProtocolType";

    private const string PARITY = "parity";

    private const string PORT_SETTINGS = "PortSettings";

    private const string PROTOCOL_TYPE = "protocolType";

    private const string SERIAL_INTERFACE = "SerialInterface";

    private const string SERIAL_SETTINGS = "serialSettings";

    private const string SMART_ADAPTER_SETTINGS = "SmartAdapterSettings";

    private const string STOP_BITS = "stopBits";

    private const string TELEVIS_PORT = "televisPort";

    private const string TRANSPARENT_PORT = "transparentPort";

    /// <summary>
    /// Shared by two elements: on Interface it carries the interface type number, on serialSettings
    /// and PortSettings it carries BASIC_SETTINGS or FULL_SETTINGS.
    /// </summary>
    private const string TYPE = "type";

    /// <summary>
    /// Attribute on the root element that selects the reader in Deserialize; its absence selects
    /// the 1.2 layout.
    /// </summary>
    private const string VERSION_COMPATIBILITY = "versionCompatibility";

    #endregion

    /// <summary>
    /// Returns null when the first node read is not the InterfaceSettings start tag. A null string,
    /// malformed XML, or attribute text that Convert or IPAddress.Parse rejects throws instead,
    /// while a missing numeric attribute reads as 0 because Convert maps a null string to 0.
    /// </summary>
    public static InterfaceSettings Deserialize(string xml)
    {
      InterfaceSettings interfaceSettings = null;

      using (var stringReader = new StringReader(xml))
      {
        // Clearing XmlResolver keeps the reader from resolving external DTDs or entities
        // referenced by the input.
        using (XmlReader xmlReader = new XmlTextReader(stringReader) { XmlResolver = null })
        {
          string interfaceVersion = null;

          // Read <InterfaceSettings> element
          if (xmlReader.Read() == true &&
              xmlReader.Name == INTERFACE_SETTINGS &&
              xmlReader.IsStartElement() == true)
          {
            // Reached only when the very first node is the root start tag; an XML declaration or
            // leading whitespace would be read first and leave the result null, and Serialize
            // writes neither.
            interfaceSettings = new InterfaceSettings();
            // A root without versionCompatibility is treated as the oldest layout.
            interfaceVersion = xmlReader.GetAttribute(VERSION_COMPATIBILITY) ?? "1.2 or older";
          }

          // A null version, meaning the root was not found, matches no case and null is returned.
          // A version not listed here, such as "7.0", also matches nothing, so the caller gets the
          // InterfaceSettings created above with none of its fields read. Each reader carries on
          // from the root node already consumed.
          switch (interfaceVersion)
          {
            case "1.2 or older": // Must NOT be changed: XML compatibility must be kept for this specific version
              // 1.2 layout: the interface plus SerialInterface and SmartAdapterSettings elements,
              // stored in the legacy properties, with no list of serial settings.
              DeserializeVersion12OrOlder(interfaceSettings, xmlReader);
              break;
            case "1.3": // Must NOT be changed: XML compatibility must be kept for this specific version
              // 1.3 replaces those legacy elements with listOfSerialSettings holding one
              // serialSettings element per protocol.
              DeserializeVersion13OrNewer(interfaceSettings, xmlReader);
              break;
            case "5.0": // Must NOT be changed: XML compatibility must be kept for this specific version
              // 5.0 adds the smart module interface with its nested PortSettings element.
              DeserializeVersion50OrNewer(interfaceSettings, xmlReader);
              break;
            case "6.1":
              // 6.1 adds the Modbus TCP/IP interface, making it the only reader that handles every
              // interface kind Serialize writes.
              DeserializeVersion61OrNewer(interfaceSettings, xmlReader);
              break;
          }
        }
      }

      return interfaceSettings;
    }

    /// <summary>
    /// A null argument gives an empty string rather than XML. Output is one unindented line with no
    /// declaration: root, one Interface element, listOfSerialSettings, then NetworkProtocolType.
    /// The list start tag comes before its serialSettings children, which the readers need because
    /// they add entries only once the list exists.
    /// </summary>
    public static string Serialize(InterfaceSettings interfaceSettings)
    {
      if (interfaceSettings == null)
      {
        return string.Empty;
      }

      using (TextWriter stream = new StringWriter())
      {
        var xmlWriterSettings = new XmlWriterSettings
        {
          Indent = false,
          OmitXmlDeclaration = true
        };

        using (XmlWriter xmlWriter = XmlWriter.Create(stream, xmlWriterSettings))
        {
          // Start InterfaceSettings Tag
          xmlWriter.WriteStartElement(INTERFACE_SETTINGS);
          // Tags the output with the current layout version so Deserialize dispatches it to the
          // matching reader.
          xmlWriter.WriteAttributeString(VERSION_COMPATIBILITY, InterfaceSettings.VersionCompatibility);

          // Start Interface Tag
          xmlWriter.WriteStartElement(INTERFACE);

          // The casts are tried in order LAN, serial, Modbus TCP/IP, and an object matching none
          // gets only the type attribute. SMInterface details are written only inside the serial
          // branch, so they appear only when the object also casts to SerialInterface.
          LANAdapterInterface lanAdapterInterface = interfaceSettings.InterfaceType as LANAdapterInterface;
          SerialInterface serialInterface = interfaceSettings.InterfaceType as SerialInterface;
          ModbusTcpIpInterface modbusTcpIpInterface = interfaceSettings.InterfaceType as ModbusTcpIpInterface;
          // Throws NullReferenceException when no interface object is set.
          string interfaceType = interfaceSettings.InterfaceType.TypeId.ToString();
          SMInterface smInterface = interfaceSettings.InterfaceType as SMInterface;
          xmlWriter.WriteAttributeString(TYPE, interfaceType);

          if (lanAdapterInterface != null)
          {
            // Written with IPAddress.ToString and read back with IPAddress.Parse; the two ports
            // are read back with Convert.ToUInt16.
            xmlWriter.WriteAttributeString(IP_ADDRESS, lanAdapterInterface.UDPSettings.IpAddress.ToString());
            xmlWriter.WriteAttributeString(TELEVIS_PORT, lanAdapterInterface.UDPSettings.TelevisPort.ToString());
            xmlWriter.WriteAttributeString(TRANSPARENT_PORT, lanAdapterInterface.UDPSettings.TransparentPort.ToString());
          }
          else if (serialInterface != null)
          {
            xmlWriter.WriteAttributeString(COM_NAME, serialInterface.ComName);

            if (smInterface != null)
            {
              // Read back with Convert.ToByte, so only values 0 to 255 round-trip.
              xmlWriter.WriteAttributeString(INTERFACE_ADDRESS, Convert.ToString(smInterface.InterfaceAddress));

              // Start PortSettings tag
              xmlWriter.WriteStartElement(PORT_SETTINGS);

              // The smart module's port settings go as attributes on a PortSettings child, the
              // only child Interface ever gets; the 5.0 and 6.1 readers expect it as the node
              // right after the Interface start tag.
              SerializeSerialSettings(xmlWriter, smInterface.PortSettings);

              // End PortSettings tag
              xmlWriter.WriteEndElement();
            }
          }
          else if (modbusTcpIpInterface != null)
          {
            // Only the endpoint's address and port are stored; the 6.1 reader rebuilds the
            // IPEndPoint from them.
            xmlWriter.WriteAttributeString(IP_ADDRESS, modbusTcpIpInterface.EndPoint.Address.ToString());
            xmlWriter.WriteAttributeString(MODBUS_TCP_PORT, modbusTcpIpInterface.EndPoint.Port.ToString());
          }

          // End Interface tag
          xmlWriter.WriteEndElement();

          // Start ListOfSerialSettings tag
          xmlWriter.WriteStartElement(LIST_OF_SERIAL_SETTINGS);

          // The list element is written even when it has no entries, so the readers still create
          // an empty list. A null ListOfSerialSettings throws here.
          foreach (var entry in interfaceSettings.ListOfSerialSettings)
          {
            // Start SerialSettings tag
            xmlWriter.WriteStartElement(SERIAL_SETTINGS);

            // The dictionary key is stored as its integer value and cast back to NetworkProtocol
            // on read; the port settings follow as attributes on this same element.
            xmlWriter.WriteAttributeString(PROTOCOL_TYPE, ((int)entry.Key).ToString());

            SerializeSerialSettings(xmlWriter, entry.Value);

            // End SerialSettings tag
            xmlWriter.WriteEndElement();
          }

          // End ListOfSerialSettings tag
          xmlWriter.WriteEndElement();

          // Start NetworkProtocolType tag
          xmlWriter.WriteStartElement(NETWORK_PROTOCOL_TYPE);

          xmlWriter.WriteAttributeString(PROTOCOL_TYPE, ((int)interfaceSettings.NetworkProtocol).ToString());

          // End NetworkProtocolType tag
          xmlWriter.WriteEndElement();

          // End InterfaceSettings tag
          xmlWriter.WriteEndElement();

          // Flushes the XmlWriter so its buffered output reaches the StringWriter before ToString;
          // without it the returned string could be cut short.
          xmlWriter.Flush();

          stream.Flush();

          return stream.ToString();
        }
      }
    }

    #region Private methods

    /// <summary>
    /// Reads the serial attributes from the current node. Type "0" yields the baud rate only and
    /// "1" all four fields, and any other or missing type returns null. Missing numbers become 0,
    /// and the Parity and StopBits casts accept any integer without checking its range.
    /// </summary>
    private static SerialPortSettings DeserializeSerialSettings(XmlReader xmlReader)
    {
      switch (xmlReader.GetAttribute(TYPE))
      {
        case BASIC_SETTINGS:
          return new BasicSerialPortSettings
          {
            BaudRate = Convert.ToInt32(xmlReader.GetAttribute(BAUD_RATE))
          };
        case FULL_SETTINGS:
          return new FullSerialPortSettings
          {
            BaudRate = Convert.ToInt32(xmlReader.GetAttribute(BAUD_RATE)),
            DataBits = Convert.ToInt32(xmlReader.GetAttribute(DATA_BITS)),
            Parity = (System.IO.Ports.Parity)Convert.ToInt32(xmlReader.GetAttribute(PARITY)),
            StopBits = (System.IO.Ports.StopBits)Convert.ToInt32(xmlReader.GetAttribute(STOP_BITS))
          };
      }
      return null;
    }

    /// <summary>
    /// Walks every remaining node matching on Name alone, so an end tag with a matched name is
    /// handled like a start tag, with all its attributes read as null.
    /// </summary>
    private static void DeserializeVersion12OrOlder(InterfaceSettings interfaceSettings, XmlReader xmlReader)
    {
      // Go on at the daughter
      while (xmlReader.Read() == true)
      {
        switch (xmlReader.Name)
        {
          // Interface
          case INTERFACE:
            if (interfaceSettings == null)
              continue;

            // An unknown type number leaves InterfaceType as it was, and a missing type attribute
            // reads as 0.
            switch (Convert.ToInt32(xmlReader.GetAttribute(TYPE)))
            {
              // LAN Adapter
              case (int)InterfaceType.LanAdapter:
                {
                  var udpSettings = new UDPSettings
                  {
                    IpAddress = IPAddress.Parse(xmlReader.GetAttribute(IP_ADDRESS)),
                    TelevisPort = Convert.ToUInt16(xmlReader.GetAttribute(TELEVIS_PORT)),
                    TransparentPort = Convert.ToUInt16(xmlReader.GetAttribute(TRANSPARENT_PORT))
                  };
                  var lanAdapterInterface = new LANAdapterInterface
                  {
                    UDPSettings = udpSettings
                  };

                  interfaceSettings.InterfaceType = lanAdapterInterface;
                  break;
                }
              // Native
              case (int)InterfaceType.SerialInterface:
                {
                  var nativeInterface = new NativeInterface
                  {
                    ComName = xmlReader.GetAttribute(COM_NAME)
                  };

                  interfaceSettings.InterfaceType = nativeInterface;
                  break;
                }
              // PC Modbus
              case (int)InterfaceType.PCInterface:
                {
                  var pcModbusInterface = new PCInterface
                  {
                    ComName = xmlReader.GetAttribute(COM_NAME)
                  };

                  interfaceSettings.InterfaceType = pcModbusInterface;
                  break;
                }
            }
            continue;
          // SerialInterface
          case SERIAL_INTERFACE:
            if (interfaceSettings == null)
              continue;

            // The attributes of the SerialInterface element describe one port, kept in the legacy
            // 1.2 property.
            interfaceSettings.SerialPortSettingsLegacy12 = DeserializeSerialSettings(xmlReader);
            continue;
          // SmartAdapterSettings
          case SMART_ADAPTER_SETTINGS:
            if (interfaceSettings == null)
              continue;

            // The protocol and the serial port fields sit as attributes on the same element.
            var smartAdapterSettings = new SmartAdapterSettings();
            smartAdapterSettings.Protocol = (NetworkProtocol)Convert.ToInt32(xmlReader.GetAttribute(PROTOCOL_TYPE));
            SerialPortSettings serialPortSettings = DeserializeSerialSettings(xmlReader);
            smartAdapterSettings.SerialPortSetting = serialPortSettings;

            interfaceSettings.SmartAdapterSettingsLegacy12 = smartAdapterSettings;
            continue;
          // NetworkProtocolType
          case NETWORK_PROTOCOL_TYPE:
            if (interfaceSettings == null)
              continue;

            interfaceSettings.NetworkProtocol = (NetworkProtocol)Convert.ToInt32(xmlReader.GetAttribute(PROTOCOL_TYPE));
            continue;
        }
      }
    }

    /// <summary>
    /// Same walk as the 1.2 reader, but serial settings now come as a list keyed by protocol. The
    /// smart module and Modbus TCP/IP types are not recognized here and leave InterfaceType
    /// unchanged.
    /// </summary>
    private static void DeserializeVersion13OrNewer(InterfaceSettings interfaceSettings, XmlReader xmlReader)
    {
      // Go on at the daughter
      while (xmlReader.Read() == true)
      {
        switch (xmlReader.Name)
        {
          // Interface
          case INTERFACE:
            if (interfaceSettings == null)
              continue;

            switch (Convert.ToInt32(xmlReader.GetAttribute(TYPE)))
            {
              // LAN Adapter
              case (int)InterfaceType.LanAdapter:
                {
                  var udpSettings = new UDPSettings
                  {
                    IpAddress = IPAddress.Parse(xmlReader.GetAttribute(IP_ADDRESS)),
                    TelevisPort = Convert.ToUInt16(xmlReader.GetAttribute(TELEVIS_PORT)),
                    TransparentPort = Convert.ToUInt16(xmlReader.GetAttribute(TRANSPARENT_PORT))
                  };
                  var lanAdapterInterface = new LANAdapterInterface
                  {
                    UDPSettings = udpSettings
                  };

                  interfaceSettings.InterfaceType = lanAdapterInterface;
                  break;
                }
              // Native
              case (int)InterfaceType.SerialInterface:
                {
                  var nativeInterface = new NativeInterface()
                  {
                    ComName = xmlReader.GetAttribute(COM_NAME)
                  };

                  interfaceSettings.InterfaceType = nativeInterface;
                  break;
                }
              // PC Modbus
              case (int)InterfaceType.PCInterface:
                {
                  var pcModbusInterface = new PCInterface
                  {
                    ComName = xmlReader.GetAttribute(COM_NAME)
                  };

                  interfaceSettings.InterfaceType = pcModbusInterface;
                  break;
                }
            }
            continue;
          case LIST_OF_SERIAL_SETTINGS:
            if (interfaceSettings == null)
              continue;

            // Created on the list's start tag; its end tag also matches this case but finds the
            // list already present.
            if (interfaceSettings.ListOfSerialSettings == null)
              interfaceSettings.ListOfSerialSettings = new ListOfPortSettings();

            continue;
          // SerialSettings
          case SERIAL_SETTINGS:
            if (interfaceSettings == null)
            {
              // A serialSettings element met before any list exists is skipped; this break ends
              // only the switch, so the loop goes on as with continue.
              break;
            }
            else
            {
              ListOfPortSettings serialSettings = interfaceSettings.ListOfSerialSettings;

              if (serialSettings == null)
                break;

              NetworkProtocol protocol = (NetworkProtocol)Convert.ToInt32(xmlReader.GetAttribute(PROTOCOL_TYPE));
              SerialPortSettings settings = DeserializeSerialSettings(xmlReader);

              // Duplicate protocols keep the first entry: of two serialSettings with the same
              // protocolType, only the earlier one is added.
              if (serialSettings.ContainsKey(protocol) == false)
                serialSettings.Add(protocol, settings);
            }
            continue;
          // NetworkProtocolType
          case NETWORK_PROTOCOL_TYPE:
            if (interfaceSettings == null)
              continue;

            interfaceSettings.NetworkProtocol = (NetworkProtocol)Convert.ToInt32(xmlReader.GetAttribute(PROTOCOL_TYPE));
            continue;
        }
      }
    }

    /// <summary>
    /// The 1.3 layout plus the smart module interface; all other elements are read exactly as in
    /// the 1.3 reader.
    /// </summary>
    private static void DeserializeVersion50OrNewer(InterfaceSettings interfaceSettings, XmlReader xmlReader)
    {
      // Go on at the daughter
      while (xmlReader.Read() == true)
      {
        switch (xmlReader.Name)
        {
          // Interface
          case INTERFACE:
            if (interfaceSettings == null)
              continue;

            switch (Convert.ToInt32(xmlReader.GetAttribute(TYPE)))
            {
              // LAN Adapter
              case (int)InterfaceType.LanAdapter:
                {
                  var udpSettings = new UDPSettings
                  {
                    IpAddress = IPAddress.Parse(xmlReader.GetAttribute(IP_ADDRESS)),
                    TelevisPort = Convert.ToUInt16(xmlReader.GetAttribute(TELEVIS_PORT)),
                    TransparentPort = Convert.ToUInt16(xmlReader.GetAttribute(TRANSPARENT_PORT))
                  };
                  var lanAdapterInterface = new LANAdapterInterface
                  {
                    UDPSettings = udpSettings
                  };

                  interfaceSettings.InterfaceType = lanAdapterInterface;
                  break;
                }
              // Native
              case (int)InterfaceType.SerialInterface:
                {
                  var nativeInterface = new NativeInterface()
                  {
                    ComName = xmlReader.GetAttribute(COM_NAME)
                  };

                  interfaceSettings.InterfaceType = nativeInterface;
                  break;
                }
              // PC Modbus
              case (int)InterfaceType.PCInterface:
                {
                  var pcModbusInterface = new PCInterface
                  {
                    ComName = xmlReader.GetAttribute(COM_NAME)
                  };

                  interfaceSettings.InterfaceType = pcModbusInterface;
                  break;
                }
              // Smart Module
              case (int)InterfaceType.SMInterface:
                {
                  var smInterface = new SMInterface
                  {
                    ComName = xmlReader.GetAttribute(COM_NAME),
                    InterfaceAddress = Convert.ToByte(xmlReader.GetAttribute(INTERFACE_ADDRESS))
                  };

                  // Go to child. Should be PortSettings tag
                  xmlReader.Read();
                  // The reader now stands on PortSettings. A type of "0" there makes this cast
                  // throw InvalidCastException, while an unknown or missing type gives null port
                  // settings.
                  smInterface.PortSettings = (FullSerialPortSettings)DeserializeSerialSettings(xmlReader);

                  interfaceSettings.InterfaceType = smInterface;

                  // Moves onto the closing Interface tag so the loop's next Read steps past it.
                  // Left unread, that end tag would reach the INTERFACE case again as a second
                  // Interface with its type read as 0.
                  xmlReader.Read();
                }
                break;
            }
            continue;
          case LIST_OF_SERIAL_SETTINGS:
            if (interfaceSettings == null)
              continue;

            if (interfaceSettings.ListOfSerialSettings == null)
              interfaceSettings.ListOfSerialSettings = new ListOfPortSettings();

            continue;
          // SerialSettings
          case SERIAL_SETTINGS:
            if (interfaceSettings == null || interfaceSettings.ListOfSerialSettings == null)
            {
              break;
            }
            else
            {
              NetworkProtocol protocol = (NetworkProtocol)Convert.ToInt32(xmlReader.GetAttribute(PROTOCOL_TYPE));
              SerialPortSettings settings = DeserializeSerialSettings(xmlReader);

              // As in the 1.3 reader, a repeated protocol keeps its first settings.
              if (interfaceSettings.ListOfSerialSettings.ContainsKey(protocol) == false)
                interfaceSettings.ListOfSerialSettings.Add(protocol, settings);
            }
            continue;
          // NetworkProtocolType
          case NETWORK_PROTOCOL_TYPE:
            if (interfaceSettings == null)
              continue;

            interfaceSettings.NetworkProtocol = (NetworkProtocol)Convert.ToInt32(xmlReader.GetAttribute(PROTOCOL_TYPE));
            continue;
        }
      }
    }

    /// <summary>
    /// The newest layout: the 5.0 handling plus the Modbus TCP/IP interface.
    /// </summary>
    private static void DeserializeVersion61OrNewer(InterfaceSettings interfaceSettings, XmlReader xmlReader)
    {
      // Go on at the daughter
      while (xmlReader.Read() == true)
      {
        switch (xmlReader.Name)
        {
          // Interface
          case INTERFACE:
            if (interfaceSettings == null)
              continue;

            switch (Convert.ToInt32(xmlReader.GetAttribute(TYPE)))
            {
              // LAN Adapter
              case (int)InterfaceType.LanAdapter:
                {
                  var udpSettings = new UDPSettings
                  {
                    IpAddress = IPAddress.Parse(xmlReader.GetAttribute(IP_ADDRESS)),
                    TelevisPort = Convert.ToUInt16(xmlReader.GetAttribute(TELEVIS_PORT)),
                    TransparentPort = Convert.ToUInt16(xmlReader.GetAttribute(TRANSPARENT_PORT))
                  };
                  var lanAdapterInterface = new LANAdapterInterface
                  {
                    UDPSettings = udpSettings
                  };

                  interfaceSettings.InterfaceType = lanAdapterInterface;
                  break;
                }
              // Native
              case (int)InterfaceType.SerialInterface:
                {
                  var nativeInterface = new NativeInterface()
                  {
                    ComName = xmlReader.GetAttribute(COM_NAME)
                  };

                  interfaceSettings.InterfaceType = nativeInterface;
                  break;
                }
              // PC Modbus
              case (int)InterfaceType.PCInterface:
                {
                  var pcModbusInterface = new PCInterface
                  {
                    ComName = xmlReader.GetAttribute(COM_NAME)
                  };

                  interfaceSettings.InterfaceType = pcModbusInterface;
                  break;
                }
              // Smart Module
              case (int)InterfaceType.SMInterface:
                {
                  var smInterface = new SMInterface
                  {
                    ComName = xmlReader.GetAttribute(COM_NAME),
                    InterfaceAddress = Convert.ToByte(xmlReader.GetAttribute(INTERFACE_ADDRESS))
                  };

                  // Go to child. Should be PortSettings tag
                  xmlReader.Read();
                  smInterface.PortSettings = (FullSerialPortSettings)DeserializeSerialSettings(xmlReader);

                  interfaceSettings.InterfaceType = smInterface;

                  // As in the 5.0 reader, consumes the closing Interface tag so it is not handled
                  // as another Interface element.
                  xmlReader.Read();
                }
                break;

              // Modbus TCP-IP
              case (int)InterfaceType.ModbusTcpIpInterface:
                {
                  // Convert.ToUInt16 limits the port to 0 to 65535 and throws OverflowException
                  // above that; a missing ipAddress makes IPAddress.Parse throw.
                  var ep = new IPEndPoint(IPAddress.Parse(xmlReader.GetAttribute(IP_ADDRESS)), Convert.ToUInt16(xmlReader.GetAttribute(MODBUS_TCP_PORT)));
                  var modbusTcpIpInterface = new ModbusTcpIpInterface(ep);

                  interfaceSettings.InterfaceType = modbusTcpIpInterface;

                  break;
                }
            }
            continue;

          case LIST_OF_SERIAL_SETTINGS:
            if (interfaceSettings == null)
              continue;

            if (interfaceSettings.ListOfSerialSettings == null)
              interfaceSettings.ListOfSerialSettings = new ListOfPortSettings();

            continue;
          // SerialSettings
          case SERIAL_SETTINGS:
            if (interfaceSettings == null || interfaceSettings.ListOfSerialSettings == null)
            {
              break;
            }
            else
            {
              NetworkProtocol protocol = (NetworkProtocol)Convert.ToInt32(xmlReader.GetAttribute(PROTOCOL_TYPE));
              SerialPortSettings settings = DeserializeSerialSettings(xmlReader);

              if (interfaceSettings.ListOfSerialSettings.ContainsKey(protocol) == false)
                interfaceSettings.ListOfSerialSettings.Add(protocol, settings);
            }
            continue;
          // NetworkProtocolType
          case NETWORK_PROTOCOL_TYPE:
            if (interfaceSettings == null)
              continue;

            interfaceSettings.NetworkProtocol = (NetworkProtocol)Convert.ToInt32(xmlReader.GetAttribute(PROTOCOL_TYPE));
            continue;
        }
      }
    }

    /// <summary>
    /// Writes the settings as attributes on the element the caller has open; null writes nothing,
    /// which the reader turns back into null settings. For example, full settings with 9600 baud, 8
    /// data bits, Parity.None and StopBits.One give type="1" baudRate="9600" dataBits="8"
    /// parity="0" stopBits="1", while basic settings give only type="0" and baudRate.
    /// </summary>
    private static void SerializeSerialSettings(XmlWriter xmlWriter, SerialPortSettings settings)
    {
      if (settings == null)
      {
        return;
      }

      var basicSerialSettings = settings as BasicSerialPortSettings;
      var fullSerialSettings = settings as FullSerialPortSettings;

      // Write type
      xmlWriter.WriteAttributeString(TYPE, (fullSerialSettings != null) ? FULL_SETTINGS : BASIC_SETTINGS);

      // Write basic properties
      xmlWriter.WriteAttributeString(BAUD_RATE, basicSerialSettings.BaudRate.ToString());

      // Write extended properties
      if (fullSerialSettings != null)
      {
        xmlWriter.WriteAttributeString(DATA_BITS, fullSerialSettings.DataBits.ToString());
        // Enum values are stored as integers, matching the integer casts in
        // DeserializeSerialSettings.
        xmlWriter.WriteAttributeString(PARITY, ((int)fullSerialSettings.Parity).ToString());
        xmlWriter.WriteAttributeString(STOP_BITS, ((int)fullSerialSettings.StopBits).ToString());
      }
    }

    #endregion Private methods
  }
}
