/*
 * Defines the top of the offline configuration tree for DataContract XML serialization: a site
 * carries its interfaces, which carry devices and then resources, alongside four site-level lists
 * of alarm categories, time frames, actions and scheduled actions. The small classes below are the
 * element types of three of those lists. Every list starts empty from the constructor and is
 * replaced by an empty list after deserialization when its element was missing, so readers can
 * enumerate without null checks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dalvato.Go.Business.Offline
{
    [DataContract]
    public class XmlOfflineSite
    {
        /// <summary>
        /// Creating all five lists up front means a site built in code serializes with empty list
        /// elements rather than nil ones.
        /// </summary>
        public XmlOfflineSite()
        {
            XmlOfflineInterfaceList = new List<XmlOfflineInterface>();
            XmlOfflinelarmCategoryList = new List<XmlOfflineAlarmCategory>();
            XmlOfflineTimeFrameList = new List<XmlOfflineTimeFrame>();
            XmlOfflineActionList = new List<XmlOfflineAction>();
            XmlOfflineScheduledActionList = new List<XmlOfflineScheduledAction>();
        }

        [DataMember]
        public int OfflineSiteIndex { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string OfflineSiteName { get; set; }

        [DataMember]
        public List<XmlOfflineInterface> XmlOfflineInterfaceList { get; set; }

        [DataMember]
        public List<XmlOfflineAlarmCategory> XmlOfflinelarmCategoryList { get; set; }

        [DataMember]
        public List<XmlOfflineTimeFrame> XmlOfflineTimeFrameList { get; set; }

        [DataMember]
        public List<XmlOfflineAction> XmlOfflineActionList { get; set; }

        [DataMember]
        public List<XmlOfflineScheduledAction> XmlOfflineScheduledActionList { get; set; }

        /// <summary>
        /// Runs after the serializer has filled the members; since the constructor was skipped, any
        /// list absent from the XML arrives null here, and each list is checked on its own so one
        /// missing list does not affect the others.
        /// </summary>
        [OnDeserialized]
        public void OnDeserialized(StreamingContext context)
        {
            if (XmlOfflineInterfaceList == null)
            {
                XmlOfflineInterfaceList = new List<XmlOfflineInterface>();
            }
            if (XmlOfflinelarmCategoryList == null)
            {
                XmlOfflinelarmCategoryList = new List<XmlOfflineAlarmCategory>();
            }
            if (XmlOfflineTimeFrameList == null)
            {
                XmlOfflineTimeFrameList = new List<XmlOfflineTimeFrame>();
            }
            if (XmlOfflineActionList == null)
            {
                XmlOfflineActionList = new List<XmlOfflineAction>();
            }
            if (XmlOfflineScheduledActionList == null)
            {
                XmlOfflineScheduledActionList = new List<XmlOfflineScheduledAction>();
            }
        }

    }

    /// <summary>
    /// Keeps a scheduled action as an id, an int type and one string that this class passes through
    /// without reading.
    /// </summary>
    [DataContract]
    public class XmlOfflineScheduledAction
    {

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Type { get; set; }

        [DataMember]
        public string ScheduledActionSerialized { get; set; }
    }

    [DataContract]
    public class XmlOfflineTimeFrame
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int IsContinuous { get; set; }

        [DataMember]
        public int FromDayWeek { get; set; }

        [DataMember]
        public int ToDayWeek { get; set; }

        [DataMember]
        public int FromDayMonth { get; set; }

        [DataMember]
        public int ToDayMonth { get; set; }

        /// <summary>
        /// The from and to times are kept as separate hour and minute strings, so no time parsing
        /// or range check happens when the file is loaded.
        /// </summary>
        [DataMember]
        public string FromTimeH { get; set; }

        [DataMember]
        public string FromTimeM { get; set; }

        [DataMember]
        public string ToTimeH { get; set; }

        [DataMember]
        public string ToTimeM { get; set; }

        [DataMember]
        public int Type { get; set; }
    }

    /// <summary>
    /// Each action stores three address and port pairs as strings, so no number or format check
    /// happens on load; Relay1 and Relay2 are plain flags.
    /// </summary>
    [DataContract]
    public class XmlOfflineAction
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public int ActionType { get; set; }

        [DataMember]
        public string Address1 { get; set; }

        [DataMember]
        public string Address2 { get; set; }

        [DataMember]
        public string Address3 { get; set; }

        [DataMember]
        public string Port1 { get; set; }

        [DataMember]
        public string Port2 { get; set; }

        [DataMember]
        public string Port3 { get; set; }

        [DataMember]
        public string TwinSms { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Coordinates { get; set; }

        /// <summary>
        /// The arguments for the active and inactive states are each a single string rather than a
        /// list member, and each state has its own command id string.
        /// </summary>
        [DataMember]
        public string ArgsOnActiveListCsv { get; set; }

        [DataMember]
        public string ArgsOnInactiveListCsv { get; set; }

        [DataMember]
        public string CommandIdOnActive { get; set; }

        [DataMember]
        public string CommandIdOnInactive { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public bool Relay1 { get; set; }

        [DataMember]
        public bool Relay2 { get; set; }


    }
}
