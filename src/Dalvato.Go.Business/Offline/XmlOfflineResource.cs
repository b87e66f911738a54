/*
 * Describes one resource of a device for DataContract XML serialization, with its type codes and
 * the user's settings for name, online state, alarm delay, colour and alarm thresholds;
 * XmlOfflineDevice holds a list of these.
 */
using System.Runtime.Serialization;


namespace Dalvato.Go.Business.Offline
{
    [DataContract]
    public class XmlOfflineResource
    {
        [DataMember]
        public int OfflineResourceIndex { get; set; }

        [DataMember]
        public string ResourceTypeCode { get; set; }
        
        /// <summary>
        /// Nullable members, this one and the two thresholds, stay null when the XML omits them, so
        /// an absent value is not read back as zero.
        /// </summary>
        [DataMember]
        public int? ResourceTieBreaker { get; set; }

        [DataMember]
        public string ResourceTypeCodeIndex { get; set; }

        [DataMember]
        public bool UserDefinedIsOnline { get; set; }

        [DataMember]
        public string UserDefinedShortName { get; set; }

        [DataMember]
        public string UserDefinedLongName { get; set; }

        [DataMember]
        public int UserDefinedAlarmDelay { get; set; }

        [DataMember]
        public string UserDefinedColor { get; set; }

        [DataMember]
        public decimal? UserDefinedAlarmThresholdLow { get; set; }

        [DataMember]
        public decimal? UserDefinedAlarmThresholdHigh { get; set; }

        [DataMember]
        public int ResourceType { get; set; }

        [DataMember]
        public bool IsUserDefinedAlarm { get; set; }

    }
}
