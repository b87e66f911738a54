/*
 * Wraps a list of XmlOfflineSite entries so a group of sites fits in one DataContract XML
 * document, with the list non-null after construction and after deserialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dalvato.Go.Business.Offline
{
    [DataContract]
    internal class XmlOfflineSiteGroupForImportExport
    {
        //Tag inside xml to detect the offline site group config file
        public static string TAG_TO_DETECT_GROUP_FILE = "XmlOfflineSiteList";

        public XmlOfflineSiteGroupForImportExport()
        {
            XmlOfflineSiteList = new List<XmlOfflineSite>();
        }

        /// <summary>
        /// With no Name given to DataMember, the element is named after the property, which matches
        /// the detection tag value above.
        /// </summary>
        [DataMember]
        public List<XmlOfflineSite> XmlOfflineSiteList
        {
            get;
            set;
        }

        [OnDeserialized]
        public void OnDeserialized(StreamingContext context)
        {
            if (XmlOfflineSiteList == null)
            {
                XmlOfflineSiteList = new List<XmlOfflineSite>();
            }
        }
    
    }
}
