/*
 * Describes one communication interface for DataContract XML serialization: its type, port name,
 * protocol and two sets of network endpoint settings, plus the XmlOfflineDevice entries attached
 * to it. XmlOfflineSite holds a list of these, and the device list is swapped for an empty one
 * after deserialization when the XML omitted it.
 */
using System.Collections.Generic;
using Dalvato.Go.Constants.Enums;
using System.Runtime.Serialization;

namespace Dalvato.Go.Business.Offline
{
    [DataContract]
    public class XmlOfflineInterface
    {
        public XmlOfflineInterface()
        {
            XmlOfflineDeviceList = new List<XmlOfflineDevice>();
        }

        [DataMember]
        public int OfflineInterfaceId { get; set; }

        [DataMember]
        public int OfflineInterfaceType { get; set; }

        [DataMember]
        public string ComName { get; set; }

        /// <summary>
        /// Stored as a plain int rather than the imported enum type, so the serializer accepts
        /// whatever integer the XML holds with no enum name check on load.
        /// </summary>
        [DataMember]
        public int NetworkProtocol { get; set; }

        /// <summary>
        /// The address is split over four int members numbered 1 to 4 in order; the Modbus TCP
        /// address below uses the same layout with its own port.
        /// </summary>
        [DataMember]
        public int UdpSettingsIpAddress1 { get; set; }

        [DataMember]
        public int UdpSettingsIpAddress2 { get; set; }

        [DataMember]
        public int UdpSettingsIpAddress3 { get; set; }

        [DataMember]
        public int UdpSettingsIpAddress4 { get; set; }

        [DataMember]
        public int TelevisPort { get; set; }

        [DataMember]
        public int TransparentPort { get; set; }

        [DataMember]
        public int ModbusTcpIpAddress1 { get; set; }

        [DataMember]
        public int ModbusTcpIpAddress2 { get; set; }

        [DataMember]
        public int ModbusTcpIpAddress3 { get; set; }

        [DataMember]
        public int ModbusTcpIpAddress4 { get; set; }

        [DataMember]
        public int ModbusTcpPort { get; set; }

        [DataMember]
        public int ScanAdapterProfile { get; set; }

        [DataMember]
        public List<XmlOfflineDevice> XmlOfflineDeviceList { get; set; }

        [OnDeserialized]
        public void OnDeserialized(StreamingContext context)
        {
            if (XmlOfflineDeviceList == null)
            {
                XmlOfflineDeviceList = new List<XmlOfflineDevice>();
            }
        }
    }
}
