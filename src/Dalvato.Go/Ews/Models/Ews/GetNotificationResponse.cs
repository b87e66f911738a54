using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace Dalvato.Go.Ews.Models.Ews
{
    [Serializable]
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05")]
    public class GetNotificationResponse
    {
        private string subscriptionIdField;

        private string notificationIdField;

        private bool moreDataAvailableField;

        private string moreDataRefField;

        private ItemChangedEvents eventsField;

        private string versionField;

        public GetNotificationResponse()
        {
            versionField = "1.2";
        }

        [XmlElement(Order = 0)]
        public string SubscriptionId
        {
            get { return subscriptionIdField; }
            set { subscriptionIdField = value; }
        }

        [XmlElement(Order = 1)]
        public string NotificationId
        {
            get { return notificationIdField; }
            set { notificationIdField = value; }
        }

        [XmlElement(Order = 2)]
        public bool MoreDataAvailable
        {
            get { return moreDataAvailableField; }
            set { moreDataAvailableField = value; }
        }

        [XmlElement(Order = 3)]
        public string MoreDataRef
        {
            get { return moreDataRefField; }
            set { moreDataRefField = value; }
        }

        [XmlElement(Order = 4)]
        public ItemChangedEvents Events
        {
            get { return eventsField; }
            set { eventsField = value; }
        }

        [XmlAttribute]
        public string version
        {
            get { return versionField; }
            set { versionField = value; }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public class GetNotificationRequest1
    {
        [MessageBodyMember(Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05", Order = 0)]
        public GetNotificationRequest GetNotificationRequest;

        public GetNotificationRequest1()
        {
        }

        public GetNotificationRequest1(GetNotificationRequest GetNotificationRequest)
        {
            this.GetNotificationRequest = GetNotificationRequest;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public class GetNotificationResponse1
    {
        [MessageBodyMember(Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05", Order = 0)]
        public GetNotificationResponse GetNotificationResponse;

        public GetNotificationResponse1()
        {
        }

        public GetNotificationResponse1(GetNotificationResponse GetNotificationResponse)
        {
            this.GetNotificationResponse = GetNotificationResponse;
        }
    }
}
