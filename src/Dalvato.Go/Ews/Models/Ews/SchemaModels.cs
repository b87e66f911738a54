/*
 * Holds the XML-serializable message classes exchanged with EWS clients: requests such as alarm
 * acknowledge, subscribe, renew, unsubscribe and get-notification, with their responses and event
 * payloads. Most properties are plain get/set over a private field with no checks, so any value,
 * null included, passes through unchanged. Mapper fills the result, alarm, trend and event types
 * from backend DTOs, and CoordinateSetModel supplies their ids. Attributes from
 * System.Xml.Serialization set the element names, including cases where the name follows a value's
 * runtime type or a parallel array of names. ArrayOfAlarmEventType keeps a single metadata entry
 * behind an array property, and Filter derives FilterIdsSpecified from Ids.
 */
namespace Dalvato.Go.Ews.Models.Ews
{
    public partial class AlarmEventAcknowledge
    {

        /// <summary>
        /// Id of the alarm the client asks to acknowledge, stored exactly as given; no format check
        /// happens in this type.
        /// </summary>
        private string idField;

        /// <remarks/>
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
    }

    public partial class AlarmEventAcknowledgeResponse
    {

        /// <summary>
        /// Single result for the acknowledge call; Mapper.MapAlarmEventAcknowledgeResult fills it
        /// with the id, the backend success flag and a message that stays empty unless the backend
        /// flagged an already acknowledged alarm or an invalid id.
        /// </summary>
        private ResultType resultField;

        /// <remarks/>
        public ResultType Result
        {
            get
            {
                return this.resultField;
            }
            set
            {
                this.resultField = value;
            }
        }
    }

    public partial class ResultType
    {

        /// <summary>
        /// Identifies the item this result refers to, so that entries in a list of results such as
        /// SubscribeResponse.Results can be matched one by one.
        /// </summary>
        private string idField;

        /// <summary>
        /// A bool defaults to false, so a result built without setting Success reports failure.
        /// </summary>
        private bool successField;

        /// <summary>
        /// Mapper sets this to an empty string rather than null when there is nothing to report;
        /// the serializer writes an empty string as an empty element but leaves out a null string
        /// entirely.
        /// </summary>
        private string messageField;

        /// <remarks/>
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <remarks/>
        public bool Success
        {
            get
            {
                return this.successField;
            }
            set
            {
                this.successField = value;
            }
        }

        /// <remarks/>
        public string Message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
            }
        }
    }

    public partial class DeviceContainer
    {

        /// <summary>
        /// Container id held as plain text; this type does not parse it.
        /// </summary>
        private string idField;

        /// <remarks/>
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
    }

    public partial class DeviceContainerResponse
    {
        /// <remarks/>
        public ContainerItemType Containeritem { get; set; }
    }

    public partial class GetNotification
    {

        /// <summary>
        /// Both ids are kept as raw strings; nothing here checks that they name an existing
        /// subscription or notification.
        /// </summary>
        private string subscriptionIdField;

        private string notificationIdField;

        /// <remarks/>
        public string SubscriptionId
        {
            get
            {
                return this.subscriptionIdField;
            }
            set
            {
                this.subscriptionIdField = value;
            }
        }

        /// <remarks/>
        public string NotificationId
        {
            get
            {
                return this.notificationIdField;
            }
            set
            {
                this.notificationIdField = value;
            }
        }
    }

    // GetNotificationResponse: built from GetNotificationResponse.cs, the fuller copy of the same class.

    public partial class ItemChangedEvents
    {

        /// <summary>
        /// Unlike the other event lists this is a wrapper object rather than an array, because it
        /// carries metadata beside the alarm events; Mapper sets it to a wrapper with empty lists,
        /// not to null.
        /// </summary>
        private ArrayOfAlarmEventType alarmEventsField;

        /// <summary>
        /// Mapper assigns an empty array here, so the element is written but holds no events; a
        /// null value would leave it out instead.
        /// </summary>
        private HierarchyChangedEventType[] hierarchyChangedEventsField;

        private SystemEventsType[] systemEventsField;

        /// <summary>
        /// The only event list Mapper fills with content: one entry per backend value change, kept
        /// in the backend's order by Select.
        /// </summary>
        private ValueChangedEventType[] valueChangedEventsField;

        /// <remarks/>
        public ArrayOfAlarmEventType AlarmEvents
        {
            get
            {
                return this.alarmEventsField;
            }
            set
            {
                this.alarmEventsField = value;
            }
        }

        
        /// <remarks/>
        public HierarchyChangedEventType[] HierarchyChangedEvents
        {
            get
            {
                return this.hierarchyChangedEventsField;
            }
            set
            {
                this.hierarchyChangedEventsField = value;
            }
        }

        /// <remarks/>
        public SystemEventsType[] SystemEvents
        {
            get
            {
                return this.systemEventsField;
            }
            set
            {
                this.systemEventsField = value;
            }
        }

        /// <remarks/>
        public ValueChangedEventType[] ValueChangedEvents
        {
            get
            {
                return this.valueChangedEventsField;
            }
            set
            {
                this.valueChangedEventsField = value;
            }
        }
    }

    public partial class ArrayOfAlarmEventType
    {

        /// <summary>
        /// Only one metadata entry is stored; the array property exposes it as an array of one
        /// element.
        /// </summary>
        private MetaModelType metadataField;

        /// <summary>
        /// Written as an AlarmEvent wrapper element with one AlarmEvent child per entry, as set by
        /// the XmlArrayItem attribute on the property.
        /// </summary>
        private AlarmEventsType[] itemsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("AlarmEvent", IsNullable = false)]
        public AlarmEventsType[] AlarmEvent
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
        
        /// <remarks/>
        public MetaModelType[] Metadata
        {
            // A new one-element array is built on each read, so writing into the returned array
            // does not change the stored entry; assign the property instead.
            get
            {
                // A null field is returned as null, not as an empty array.
                return this.metadataField is null ? null : new[] {metadataField};
            }
            // For example, setting an array of two entries keeps only the first; the Array.Empty
            // value that Mapper assigns stores null, so the getter then returns null and no
            // Metadata element is written.
            set
            {
                // Extra entries are dropped and an empty array clears the value.
                this.metadataField = value != null && value.Length > 0 ? value[0] : null;
            }
        }
    }

    public partial class MetaModelType
    {

        /// <summary>
        /// Name/value pairs written inside a Data element as NameValue children, in the order they
        /// appear in the array.
        /// </summary>
        private NameValueType[] dataField;

        private string serialNumberField;

        private string uniqueIdField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("NameValue", IsNullable = false)]
        public NameValueType[] Data
        {
            get
            {
                return this.dataField;
            }
            set
            {
                this.dataField = value;
            }
        }

        /// <remarks/>
        public string SerialNumber
        {
            get
            {
                return this.serialNumberField;
            }
            set
            {
                this.serialNumberField = value;
            }
        }

        /// <remarks/>
        public string UniqueId
        {
            get
            {
                return this.uniqueIdField;
            }
            set
            {
                this.uniqueIdField = value;
            }
        }
    }

    public partial class NameValueType
    {

        /// <summary>
        /// NameValueType is also one of the choices in HierarchyChangedEventType.Items, where an
        /// entry of this type is written as a NameValue element.
        /// </summary>
        private string nameField;

        private string valueField;

        /// <remarks/>
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    public partial class AlarmEventsType
    {

        /// <summary>
        /// Mapper sets this true only when the backend flag is the exact string "1"; any other
        /// text, "true" included, gives false.
        /// </summary>
        private bool acknowledgeableField;

        private string idField;

        private string messageField;

        /// <summary>
        /// Priority and the source fields are kept as text exactly as the backend supplies them.
        /// </summary>
        private string priorityField;

        private string sourceIDField;

        private string sourceNameField;

        private string typeField;

        /// <summary>
        /// Numeric state as text, made by casting the backend enum to int; an enum member whose
        /// value is 2 becomes "2".
        /// </summary>
        private string stateField;

        /// <summary>
        /// Mapper stores UTC here, converted from the backend's local time; with no Specified
        /// partner the value is always written, as DateTime.MinValue when never set.
        /// </summary>
        private System.DateTime timeStampTransitionField;

        private System.DateTime timeStampOccurrenceField;

        /// <remarks/>
        public bool Acknowledgeable
        {
            get
            {
                return this.acknowledgeableField;
            }
            set
            {
                this.acknowledgeableField = value;
            }
        }

        /// <remarks/>
        public string ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <remarks/>
        public string Message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
            }
        }

        /// <remarks/>
        public string Priority
        {
            get
            {
                return this.priorityField;
            }
            set
            {
                this.priorityField = value;
            }
        }

        /// <remarks/>
        public string SourceID
        {
            get
            {
                return this.sourceIDField;
            }
            set
            {
                this.sourceIDField = value;
            }
        }

        /// <remarks/>
        public string SourceName
        {
            get
            {
                return this.sourceNameField;
            }
            set
            {
                this.sourceNameField = value;
            }
        }

        /// <remarks/>
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        /// <remarks/>
        public string State
        {
            get
            {
                return this.stateField;
            }
            set
            {
                this.stateField = value;
            }
        }

        /// <remarks/>
        public System.DateTime TimeStampTransition
        {
            get
            {
                return this.timeStampTransitionField;
            }
            set
            {
                this.timeStampTransitionField = value;
            }
        }

        /// <remarks/>
        public System.DateTime TimeStampOccurrence
        {
            get
            {
                return this.timeStampOccurrenceField;
            }
            set
            {
                this.timeStampOccurrenceField = value;
            }
        }
    }

    public partial class HierarchyChangedEventType
    {

        private string idField;

        private string stateField;

        /// <summary>
        /// Has no Specified partner either, so it is written even when never set.
        /// </summary>
        private System.DateTime timeStampField;

        /// <summary>
        /// Mixed entries whose element name cannot be told from the type alone: five choices are
        /// strings (StateCode, StateExtention, StateText, Value, WarningState), so the serializer
        /// takes the name from ItemsElementName at the same index.
        /// </summary>
        private object[] itemsField;

        /// <summary>
        /// Gives the element name for each entry of Items at the same index; the two arrays must
        /// stay the same length.
        /// </summary>
        private ItemElementName[] itemsElementNameField;

        /// <summary>
        /// Setting this property does not add a Value entry to Items; a value meant for the XML
        /// must go into Items together with its matching name in ItemsElementName.
        /// </summary>
        private string valueField;

        /// <remarks/>
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <remarks/>
        public string State
        {
            get
            {
                return this.stateField;
            }
            set
            {
                this.stateField = value;
            }
        }

        /// <remarks/>
        public System.DateTime TimeStamp
        {
            get
            {
                return this.timeStampField;
            }
            set
            {
                this.timeStampField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        [System.Xml.Serialization.XmlElementAttribute("AddedState", typeof(HierarchyAddedStateType))]
        [System.Xml.Serialization.XmlElementAttribute("DeletedState", typeof(HierarchyDeletedStateType))]
        [System.Xml.Serialization.XmlElementAttribute("NameValue", typeof(NameValueType))]
        [System.Xml.Serialization.XmlElementAttribute("NameValueChangedState", typeof(HierarchyNameValueChangedStateType))]
        [System.Xml.Serialization.XmlElementAttribute("OrderedIndexChangedState", typeof(HierarchyOrderedIndexChangedStateType))]
        [System.Xml.Serialization.XmlElementAttribute("ParentChangedState", typeof(HierarchyParentChangedStateType))]
        [System.Xml.Serialization.XmlElementAttribute("StateCode", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("StateExtention", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("StateText", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("TimestampState", typeof(HierarchyTimestampStateType))]
        [System.Xml.Serialization.XmlElementAttribute("Value", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("WarningState", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public object[] Items
        {
            get
            {
                return this.itemsField;
            }
            // Setting Items alone leaves ItemsElementName untouched; when entries are added or
            // removed both arrays must be assigned together, or names and entries stop lining up.
            set
            {
                this.itemsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemElementName[] ItemsElementName
        {
            // XmlIgnore keeps this array itself out of the XML; the serializer only reads it to
            // name the Items entries.
            get
            {
                return this.itemsElementNameField;
            }
            set
            {
                this.itemsElementNameField = value;
            }
        }

        
        // On the wire "Value" is one of the Items choices; this property stays off it.
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    public partial class SystemEventsType
    {

        private string stateField;

        /// <summary>
        /// Written as a plain element, DateTime.MinValue when unset, since there is no Specified
        /// flag.
        /// </summary>
        private System.DateTime timeStampField;

        /// <remarks/>
        public string State
        {
            get
            {
                return this.stateField;
            }
            set
            {
                this.stateField = value;
            }
        }

        /// <remarks/>
        public System.DateTime TimeStamp
        {
            get
            {
                return this.timeStampField;
            }
            set
            {
                this.timeStampField = value;
            }
        }
    }

    public partial class ValueChangedEventType
    {

        /// <summary>
        /// Built by CoordinateSetModel.ToSubscriptionPointId, which returns null when the backend
        /// id does not parse; a null Id is then left out of the written XML.
        /// </summary>
        private string idField;

        /// <summary>
        /// Numeric state text, made by casting the backend enum to int.
        /// </summary>
        private string stateField;

        /// <summary>
        /// Holds a boxed value whose runtime type picks the element name from the list on the
        /// property: a double is written as DoubleValue, an int as IntegerValue and a long as
        /// LongValue, so the CLR type must match the intended kind.
        /// </summary>
        private object valueField;

        /// <summary>
        /// Written only when TimeStampSpecified is true, by the serializer's Specified naming
        /// convention; Mapper copies that flag from the backend event.
        /// </summary>
        private System.DateTime timeStampField;

        private bool timeStampFieldSpecified;

        /// <remarks/>
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <remarks/>
        // The value's element names by its type (they stood on Id, where they do not apply).
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        [System.Xml.Serialization.XmlElementAttribute("BooleanValue", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("DateTimeValue", typeof(System.DateTime))]
        [System.Xml.Serialization.XmlElementAttribute("DoubleValue", typeof(double))]
        [System.Xml.Serialization.XmlElementAttribute("IntegerValue", typeof(int))]
        [System.Xml.Serialization.XmlElementAttribute("LongValue", typeof(long))]
        [System.Xml.Serialization.XmlElementAttribute("StringValue", typeof(string))]
        public object Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

        /// <remarks/>
        public System.DateTime TimeStamp
        {
            get
            {
                return this.timeStampField;
            }
            set
            {
                this.timeStampField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeStampSpecified
        {
            // XmlIgnore keeps the flag itself off the wire; it only gates whether TimeStamp is
            // written.
            get
            {
                return this.timeStampFieldSpecified;
            }
            set
            {
                this.timeStampFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string State
        {
            get
            {
                return this.stateField;
            }
            set
            {
                this.stateField = value;
            }
        }
    }

    public partial class Renew
    {

        private string subscriptionIdField;

        /// <summary>
        /// Expiry is kept as the text the client sent; this type does no time parsing or range
        /// check.
        /// </summary>
        private string expiresField;

        /// <remarks/>
        public string SubscriptionId
        {
            get
            {
                return this.subscriptionIdField;
            }
            set
            {
                this.subscriptionIdField = value;
            }
        }

        /// <remarks/>
        public string Expires
        {
            get
            {
                return this.expiresField;
            }
            set
            {
                this.expiresField = value;
            }
        }
    }

    public partial class RenewResponse
    {

        private string subscriptionIdField;

        private string expiresField;

        /// <remarks/>
        public string SubscriptionId
        {
            get
            {
                return this.subscriptionIdField;
            }
            set
            {
                this.subscriptionIdField = value;
            }
        }

        /// <remarks/>
        public string Expires
        {
            get
            {
                return this.expiresField;
            }
            set
            {
                this.expiresField = value;
            }
        }
    }

    public partial class Subscribe
    {

        /// <summary>
        /// Null when the request has no Filter element, since the serializer creates the object
        /// only when the element appears.
        /// </summary>
        private Filter filterField;

        /// <summary>
        /// Mode is taken as sent; no set of allowed values is enforced here.
        /// </summary>
        private string modeField;

        private string expiresField;

        /// <remarks/>
        public Filter Filter
        {
            get
            {
                return this.filterField;
            }
            set
            {
                this.filterField = value;
            }
        }

        /// <remarks/>
        public string Mode
        {
            get
            {
                return this.modeField;
            }
            set
            {
                this.modeField = value;
            }
        }

        /// <remarks/>
        public string Expires
        {
            get
            {
                return this.expiresField;
            }
            set
            {
                this.expiresField = value;
            }
        }
    }

    public partial class Filter
    {

        private string rootField;

        /// <summary>
        /// FilterIdsSpecified below is true only when this holds at least one id: with Ids null or
        /// its Id array null the null-conditional chain yields null and null &gt; 0 is false, and
        /// an empty array gives 0 &gt; 0, also false.
        /// </summary>
        private Ids idsField;

        private ItemClasses itemClassesField;

        /// <remarks/>
        public string Root
        {
            get
            {
                return this.rootField;
            }
            set
            {
                this.rootField = value;
            }
        }

        /// <remarks/>
        public Ids Ids
        {
            get
            {
                return this.idsField;
            }
            set
            {
                this.idsField = value;
            }
        }

        /// <remarks/>
        public ItemClasses ItemClasses
        {
            get
            {
                return this.itemClassesField;
            }
            set
            {
                this.itemClassesField = value;
            }
        }

        /// <remarks/>
        public bool FilterIdsSpecified => Ids?.Id?.Length > 0;
    }

    public partial class Ids
    {

        /// <summary>
        /// XmlElement("Id") writes each id as a sibling Id element with no wrapper, so repeated Id
        /// elements in a request gather into this array in document order.
        /// </summary>
        private string[] idField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Id")]
        public string[] Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
    }

    public partial class ItemClasses
    {

        /// <summary>
        /// As with Ids, each ItemClass element becomes one array entry, with no wrapper element
        /// around them.
        /// </summary>
        private string[] itemClassField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ItemClass")]
        public string[] ItemClass
        {
            get
            {
                return this.itemClassField;
            }
            set
            {
                this.itemClassField = value;
            }
        }
    }

    public partial class SubscribeResponse
    {

        /// <summary>
        /// Written inside a Results element, with one Result child per entry.
        /// </summary>
        private ResultType[] resultsField;

        private string expiresField;

        private string subscriptionIdField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Result", IsNullable = false)]
        public ResultType[] Results
        {
            get
            {
                return this.resultsField;
            }
            set
            {
                this.resultsField = value;
            }
        }

        /// <remarks/>
        public string Expires
        {
            get
            {
                return this.expiresField;
            }
            set
            {
                this.expiresField = value;
            }
        }

        /// <remarks/>
        public string SubscriptionId
        {
            get
            {
                return this.subscriptionIdField;
            }
            set
            {
                this.subscriptionIdField = value;
            }
        }
    }

    public partial class Unsubscribe
    {

        private string subscriptionIdField;

        /// <remarks/>
        public string SubscriptionId
        {
            get
            {
                return this.subscriptionIdField;
            }
            set
            {
                this.subscriptionIdField = value;
            }
        }
    }

    public partial class UnsubscribeResponse
    {

        private string subscriptionIdField;

        /// <remarks/>
        public string SubscriptionId
        {
            get
            {
                return this.subscriptionIdField;
            }
            set
            {
                this.subscriptionIdField = value;
            }
        }
    }

    public partial class Websrvc_GetParamLists
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Namespace = "urn:xmlns/tws/ry2sr/0.1/GetParamList/request", IsNullable = false)]
        public wsrvc_GetParamLists_DeviceIdentifier DeviceIdentifier { get; set; }

    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:xmlns/tws/ry2sr/0.1/GetParamList/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:xmlns/tws/ry2sr/0.1/GetParamList/request", IsNullable = false)]
    public partial class wsrvc_GetParamLists_DeviceIdentifier
    {

        /// <summary>
        /// All four identifier parts are plain strings copied from the request with no validation
        /// here.
        /// </summary>
        private string addressField;

        private string nameField;

        private string ctApplField;

        private string configModelField;

        /// <remarks/>
        public string Address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                this.addressField = value;
            }
        }

        /// <remarks/>
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        public string CtAppl
        {
            get
            {
                return this.ctApplField;
            }
            set
            {
                this.ctApplField = value;
            }
        }

        /// <remarks/>
        public string ConfigModel
        {
            get
            {
                return this.configModelField;
            }
            set
            {
                this.configModelField = value;
            }
        }
    }


    public partial class AlarmItemType
    {

        /// <summary>
        /// Id of the value item behind this alarm; Mapper builds it with ToValueId from the same
        /// coordinates and point id as the alarm id, so for 12.3:4 and ABC00001 the alarm is
        /// 12.3:4/alm-ABC00001 and this is 12.3:4/ABC00001.
        /// </summary>
        private string valueItemIdField;

        /// <remarks/>
        public string ValueItemId
        {
            get
            {
                return this.valueItemIdField;
            }
            set
            {
                this.valueItemIdField = value;
            }
        }

        /// <summary>
        /// Holds the numeric alarm state as text: 0, 1 or 2.
        /// </summary>
        public string State { get; set; }
    }

    public partial class HistoryItemType
    {

        /// <summary>
        /// Points back at the value item of the same point: for 12.3:4 and ABC00001 the trend id is
        /// 12.3:4/hst-ABC00001 and this holds 12.3:4/ABC00001.
        /// </summary>
        private string valueItemIdField;

        /// <remarks/>
        public string ValueItemId
        {
            get
            {
                return this.valueItemIdField;
            }
            set
            {
                this.valueItemIdField = value;
            }
        }
    }
}
