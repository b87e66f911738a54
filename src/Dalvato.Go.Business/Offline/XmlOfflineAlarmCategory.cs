using System.Runtime.Serialization;

namespace Dalvato.Go.Business.Offline
{
    /// <summary>
    /// An offline alarm category as written to the site file: the fields of
    /// <see cref="OfflineAlarmCategory"/>, with its lists kept as comma-separated text, as
    /// <see cref="XmlOfflineAction"/> keeps its arguments. Device coordinates start with the
    /// interface id ("3.12.5"), which the manager rewrites when interfaces are renumbered.
    /// </summary>
    [DataContract]
    public class XmlOfflineAlarmCategory
    {
        [DataMember]
        public int OfflineAlarmCategoryId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool IsEnabled { get; set; }

        [DataMember]
        public bool Escalate { get; set; }

        [DataMember]
        public int LevelNumeric { get; set; }

        [DataMember]
        public bool AppliesToAllAlarms { get; set; }

        [DataMember]
        public bool AppliesToAllDevices { get; set; }

        [DataMember]
        public string DeviceCoordinatesCsv { get; set; }

        [DataMember]
        public string AlarmResourceIdsCsv { get; set; }

        [DataMember]
        public string OfflineActionNamesCsv { get; set; }

        [DataMember]
        public string OfflineTimeframeNamesCsv { get; set; }
    }
}
