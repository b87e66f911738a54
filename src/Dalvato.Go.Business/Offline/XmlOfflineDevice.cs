/*
 * Describes one device for DataContract XML serialization, with its identity, names and online
 * flag plus the XmlOfflineResource entries that belong to it; XmlOfflineInterface holds a list of
 * these, and the resource list is non-null both after construction and after deserialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dalvato.Go.Business.Offline
{
    [DataContract]
    public class XmlOfflineDevice
    {
        public XmlOfflineDevice()
        {
            XmlOfflineResourceList = new List<XmlOfflineResource>();
        }

        [DataMember]
        public int OfflineDeviceIndex { get; set; }

        [DataMember]
        public int Family { get; set; }

        [DataMember]
        public int LowAddress { get; set; }

        [DataMember]
        public string DriverName { get; set; }

        [DataMember]
        public string ModelName { get; set; }

        [DataMember]
        public string LongName { get; set; }

        [DataMember]
        public string UserDefinedShortName { get; set; }

        [DataMember]
        public string UserDefinedLongName { get; set; }

        [DataMember]
        public bool IsOnline { get; set; }

        [DataMember]
        public List<XmlOfflineResource> XmlOfflineResourceList { get; set; }

        /// <summary>
        /// DataContractSerializer builds objects without running the constructor, so when the XML
        /// lacks the resource list element it would stay null here without this callback.
        /// </summary>
        [OnDeserialized]
        public void OnDeserialized(StreamingContext context)
        {
            if (XmlOfflineResourceList == null)
            {
                XmlOfflineResourceList = new List<XmlOfflineResource>();
            }
        }
    }
}
