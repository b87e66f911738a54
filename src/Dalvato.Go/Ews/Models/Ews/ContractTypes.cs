using System;
using System.Xml.Serialization;

namespace Dalvato.Go.Ews.Models.Ews
{
    // The request and reply bodies of IDataExchange and the schema types they hold, with the members
    // the services read and write. Serialized by XmlSerializer in the contract namespace.
    public static class ModelNamespaces
    {
        public const string DataExchange = "http://www.schneider-electric.com/common/dataexchange/2011/05";
    }

    #region Information

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetWebServiceInformationRequest
    {
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetWebServiceInformationResponse
    {
        [XmlElement(Order = 0)] public WebServiceInformationType GetWebServiceInformationVersion { get; set; }
        [XmlElement(Order = 1)] public SystemInformationType GetWebServiceInformationSystem { get; set; }
        [XmlArray(Order = 2), XmlArrayItem("Operation", IsNullable = false)] public string[] GetWebServiceInformationSupportedOperations { get; set; }
        [XmlArray(Order = 3), XmlArrayItem("Profile", IsNullable = false)] public string[] GetWebServiceInformationSupportedProfiles { get; set; }
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class WebServiceInformationType
    {
        public string MajorVersion { get; set; }
        public string MinorVersion { get; set; }
        public string UsedNameSpace { get; set; }
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class SystemInformationType
    {
        public string Name { get; set; }
        public string Id { get; set; }
        public string Version { get; set; }
    }

    #endregion

    #region Container items and items

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetContainerItemsRequest
    {
        [XmlArrayItem("Id", IsNullable = false)] public string[] GetContainerItemsIds { get; set; }
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetContainerItemsResponse
    {
        [XmlArray(Order = 0), XmlArrayItem("ContainerItem", IsNullable = false)] public ContainerItemType[] GetContainerItemsItems { get; set; }
        [XmlElement(Order = 1)] public SimpleResponseStatusType GetContainerItemsStatus { get; set; }
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetItemsRequest
    {
        [XmlArrayItem("Id", IsNullable = false)] public string[] GetItemsIds { get; set; }
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetItemsResponse
    {
        [XmlElement(Order = 0)] public ItemType GetItemsItems { get; set; }
        [XmlArray(Order = 1), XmlArrayItem("ErrorResult", IsNullable = false)] public ErrorResultType[] GetItemsErrorResults { get; set; }
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class ContainerItemSimpleType
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class ContainerItemType : ContainerItemSimpleType
    {
        public ItemType Items { get; set; }
        [XmlArrayItem("Metadata", IsNullable = false)] public MetaModelType[] Metadata { get; set; }
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class ItemType
    {
        [XmlArrayItem("ContainerItem", IsNullable = false)] public ContainerItemSimpleType[] ContainerItems { get; set; }
        [XmlArrayItem("ValueItem", IsNullable = false)] public ValueItemTypeBase[] ValueItems { get; set; }
        [XmlArrayItem("HistoryItem", IsNullable = false)] public HistoryItemType[] HistoryItems { get; set; }
        [XmlArrayItem("AlarmItem", IsNullable = false)] public AlarmItemType[] AlarmItems { get; set; }
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    [XmlInclude(typeof(ValueItemType))]
    public class ValueItemTypeBase
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        public string Writeable { get; set; }
        public string Forceable { get; set; }
        public string Unit { get; set; }
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class ValueItemType : ValueItemTypeBase
    {
        public string Value { get; set; }
        public string State { get; set; }
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public partial class HistoryItemType
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        public string Unit { get; set; }
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public partial class AlarmItemType
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class ErrorResultType
    {
        public string Id { get; set; }
        public string Message { get; set; }
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class SimpleResponseStatusType
    {
        public bool MoreDataAvailable { get; set; }
    }

    #endregion

    #region Values

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class SetValuesRequest
    {
        [XmlArrayItem("ValueItem", IsNullable = false)] public ValueTypeStateless[] SetValuesItems { get; set; }
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class SetValuesResponse
    {
        [XmlArrayItem("Result", IsNullable = false)] public ResultType[] SetValuesResults { get; set; }
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class ValueTypeStateless
    {
        public string Id { get; set; }
        public string Value { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetEnumsRequest
    {
        [XmlArrayItem("Id", IsNullable = false)] public string[] GetEnumIds { get; set; }
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetEnumsResponse
    {
        [XmlArray(Order = 0), XmlArrayItem("Enum", IsNullable = false)] public EnumsType[] GetEnumsEnums { get; set; }
        [XmlArray(Order = 1), XmlArrayItem("ErrorResult", IsNullable = false)] public ErrorResultType[] GetEnumsErrorResults { get; set; }
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class EnumsType
    {
        public string Id { get; set; }
        public string Name { get; set; }
        [XmlArrayItem("EnumValue", IsNullable = false)] public EnumType[] EnumValues { get; set; }
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class EnumType
    {
        public string Value { get; set; }
        public string Text { get; set; }
    }

    #endregion

    #region History

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetHistoryRequest
    {
        [XmlElement(Order = 0)] public GetHistoryRequestGetHistoryParameter GetHistoryParameter { get; set; }
        [XmlElement(Order = 1)] public GetHistoryRequestGetHistoryFilter GetHistoryFilter { get; set; }
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetHistoryRequestGetHistoryParameter
    {
        public string Id { get; set; }
        public string MoreDataRef { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetHistoryRequestGetHistoryFilter
    {
        public DateTime TimeFrom { get; set; }
        public DateTime TimeTo { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetHistoryResponse
    {
        [XmlElement(Order = 0)] public HistoryRecordsType GetHistoryHistoryRecords { get; set; }
        [XmlElement(Order = 1)] public HistoryResponseStatusType GetHistoryResponseStatus { get; set; }
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class HistoryRecordsType
    {
        public string ValueItemId { get; set; }
        [XmlArrayItem("HistoryRecord", IsNullable = false)] public HistoryRecordType[] List { get; set; }
        public string Unit { get; set; }
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class HistoryRecordType
    {
        public string Value { get; set; }
        public string State { get; set; }
        public DateTime TimeStamp { get; set; }
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class HistoryResponseStatusType
    {
        public bool MoreDataAvailable { get; set; }
        public DateTime TimeFrom { get; set; }
        public DateTime TimeTo { get; set; }
    }

    #endregion

    #region Alarms

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetAlarmEventsRequest
    {
        [XmlElement(Order = 0)] public AlarmEventsFilterType GetAlarmEventsFilter { get; set; }
        [XmlElement(Order = 1)] public AlarmEventsParameterType GetAlarmEventsParameter { get; set; }
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetAlarmEventsResponse
    {
        [XmlElement(Order = 0)] public ArrayOfAlarmEventType GetAlarmEventsAlarmEvents { get; set; }
        [XmlElement(Order = 1)] public AlarmResponseStatusType GetAlarmEventsResponseStatus { get; set; }
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetUpdatedAlarmEventsRequest
    {
        [XmlElement(Order = 0)] public AlarmEventsFilterType GetUpdatedAlarmEventsFilter { get; set; }
        [XmlElement(Order = 1)] public AlarmEventsParameterType GetUpdatedAlarmEventsParameter { get; set; }
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetUpdatedAlarmEventsResponse
    {
        [XmlElement(Order = 0)] public ArrayOfAlarmEventType GetUpdatedAlarmEventsAlarmEvents { get; set; }
        [XmlElement(Order = 1)] public AlarmResponseStatusType GetUpdatedAlarmEventsResponseStatus { get; set; }
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class AlarmEventsFilterType
    {
        public string PriorityFrom { get; set; }
        public string PriorityTo { get; set; }
        [XmlArrayItem("Type", IsNullable = false)] public string[] Types { get; set; }
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class AlarmEventsParameterType
    {
        public string LastUpdate { get; set; }
        public string MoreDataRef { get; set; }
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class AlarmResponseStatusType
    {
        public bool MoreDataAvailable { get; set; }
        public string LastUpdate { get; set; }
        public bool NeedsRefresh { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class AcknowledgeAlarmEventsRequest
    {
        [XmlArrayItem("Id", IsNullable = false)] public string[] AcknowledgeAlarmEventsIds { get; set; }
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class AcknowledgeAlarmEventsResponse
    {
        [XmlArrayItem("Result", IsNullable = false)] public ResultType[] AcknowledgeAlarmEventsResults { get; set; }
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    #endregion

    #region Subscriptions

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetNotificationRequest
    {
        public string SubscriptionId { get; set; }
        public string NotificationId { get; set; }
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    public partial class Subscribe
    {
        public SubscribeDelivery Delivery { get; set; }
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class SubscribeDelivery
    {
        public SubscribeDeliveryNotifyTo NotifyTo { get; set; }
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class SubscribeDeliveryNotifyTo
    {
        public string Address { get; set; }
    }

    public partial class Filter
    {
        public AlarmEventsFilterType EventFilter { get; set; }
    }

    #endregion

    #region Hierarchy events

    [XmlType(Namespace = ModelNamespaces.DataExchange, IncludeInSchema = false)]
    public enum ItemElementName
    {
        [XmlEnum("##any:")] Item,
        AddedState,
        DeletedState,
        NameValue,
        NameValueChangedState,
        OrderedIndexChangedState,
        ParentChangedState,
        StateCode,
        StateExtention,
        StateText,
        TimestampState,
        Value,
        WarningState,
    }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class HierarchyAddedStateType { }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class HierarchyDeletedStateType { }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class HierarchyNameValueChangedStateType { }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class HierarchyOrderedIndexChangedStateType { }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class HierarchyParentChangedStateType { }

    [XmlType(Namespace = ModelNamespaces.DataExchange)]
    public class HierarchyTimestampStateType { }

    #endregion

    #region Operations this service does not support (their bodies carry nothing it reads)

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetValuesRequest
    {
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetValuesResponse
    {
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetHierarchicalInformationRequest
    {
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetHierarchicalInformationResponse
    {
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetHistoricalDataAggregationRequest
    {
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetHistoricalDataAggregationResponse
    {
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class ForceValuesRequest
    {
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class ForceValuesResponse
    {
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class UnforceValuesRequest
    {
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class UnforceValuesResponse
    {
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetAlarmHistoryRequest
    {
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetAlarmHistoryResponse
    {
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetAlarmEventTypesRequest
    {
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetAlarmEventTypesResponse
    {
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetSystemEventsRequest
    {
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetSystemEventsResponse
    {
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetSystemEventTypesRequest
    {
        [XmlAttribute] public string version { get; set; } = "1.2";
    }

    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)]
    public class GetSystemEventTypesResponse
    {
        [XmlAttribute] public string version { get; set; } = "1.2";
    }
    #endregion

    #region Namespace of the schema types of SchemaModels.cs

    [XmlType(Namespace = ModelNamespaces.DataExchange)] public partial class ResultType { }
    [XmlType(Namespace = ModelNamespaces.DataExchange)] public partial class ItemChangedEvents { }
    [XmlType(Namespace = ModelNamespaces.DataExchange)] public partial class ArrayOfAlarmEventType { }
    [XmlType(Namespace = ModelNamespaces.DataExchange)] public partial class MetaModelType { }
    [XmlType(Namespace = ModelNamespaces.DataExchange)] public partial class NameValueType { }
    [XmlType(Namespace = ModelNamespaces.DataExchange)] public partial class AlarmEventsType { }
    [XmlType(Namespace = ModelNamespaces.DataExchange)] public partial class HierarchyChangedEventType { }
    [XmlType(Namespace = ModelNamespaces.DataExchange)] public partial class SystemEventsType { }
    [XmlType(Namespace = ModelNamespaces.DataExchange)] public partial class ValueChangedEventType { }
    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)] public partial class Subscribe { }
    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)] public partial class SubscribeResponse { }
    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)] public partial class Renew { }
    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)] public partial class RenewResponse { }
    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)] public partial class Unsubscribe { }
    [XmlType(AnonymousType = true, Namespace = ModelNamespaces.DataExchange)] public partial class UnsubscribeResponse { }
    [XmlType(Namespace = ModelNamespaces.DataExchange)] public partial class Filter { }
    [XmlType(Namespace = ModelNamespaces.DataExchange)] public partial class Ids { }
    [XmlType(Namespace = ModelNamespaces.DataExchange)] public partial class ItemClasses { }

    #endregion
}
