using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Dalvato.Go.Business.Network
{
    /// <summary>
    /// A naming snapshot: per device address its names, and per resource code its names, colour,
    /// thresholds and alarm delay, all as text (empty means "keep"). XmlUserDataApplier applies it.
    /// </summary>
    [XmlRoot("networkNamingSnapshot", Namespace = "", IsNullable = false)]
    public sealed class NetworkNamingSnapshotNetwork
    {
        [XmlElement("device")]
        public List<NetworkNamingSnapshotDevice> Devices { get; set; } = new List<NetworkNamingSnapshotDevice>();

        /// <summary>
        /// Reads a snapshot file; a file that is missing or of another kind gives null.
        /// </summary>
        public static NetworkNamingSnapshotNetwork LoadTemplate(string filePath)
        {
            try
            {
                using (var reader = File.OpenRead(filePath))
                    return (NetworkNamingSnapshotNetwork)new XmlSerializer(typeof(NetworkNamingSnapshotNetwork)).Deserialize(reader);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    [XmlType(AnonymousType = true)]
    public sealed class NetworkNamingSnapshotDevice
    {
        [XmlAttribute("address")] public string Address { get; set; }
        [XmlAttribute("longName")] public string LongName { get; set; }
        [XmlAttribute("shortName")] public string ShortName { get; set; }

        [XmlElement("resource")]
        public List<NetworkNamingSnapshotResource> Resources { get; set; } = new List<NetworkNamingSnapshotResource>();
    }

    [XmlType(AnonymousType = true)]
    public sealed class NetworkNamingSnapshotResource
    {
        [XmlAttribute("code")] public string Code { get; set; }
        [XmlAttribute("longName")] public string LongName { get; set; }
        [XmlAttribute("shortName")] public string ShortName { get; set; }
        [XmlAttribute("color")] public string Color { get; set; }
        [XmlAttribute("lowThreshold")] public string LowThreshold { get; set; }
        [XmlAttribute("highThreshold")] public string HighThreshold { get; set; }
        [XmlAttribute("alarmDelay")] public string AlarmDelay { get; set; }
    }
}
