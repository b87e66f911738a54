/*
 * Declares a WCF service contract of 22 request-reply SOAP operations. Each operation takes one
 * request object and returns one response object, with both types coming from the imported
 * Dalvato.Go.Ews.Models.Ews namespace. Every operation is serialized with XmlSerializer and is
 * dispatched by an action built from the contract namespace and the operation name plus In. Its
 * reply carries the same name plus Out, and it lists the SOAP faults it may return, all with a
 * string detail. The interface holds no state or logic, so behaviour and any call order belong to
 * the code that implements or calls it.
 */
using Dalvato.Go.Ews.Models.Ews;
using System.ServiceModel;

namespace Dalvato.Go.Ews
{
    /// <summary>
    /// Marks the interface as a WCF service contract. The Namespace set here is the namespace under
    /// which the contract is published in the service description, and because no Name is given the
    /// contract takes the interface name. Every Action, ReplyAction and fault Action below starts
    /// with this namespace string. Every FaultContract also shares one detail namespace, formed
    /// from it plus /DataExchangeInterface/Fault. WCF matches actions as exact strings, so a change
    /// of even one character or letter case in any of them stops that message lining up with a peer
    /// built from the published description.
    /// </summary>
    [ServiceContract(Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05")]
    public interface IDataExchange
    {
        /// <summary>
        /// GetWebServiceInformation declares only the four faults that every operation in this
        /// contract lists first: Fault_Operation_Not_Supported, Fault_Permission_Denied,
        /// Fault_TimeOut and Fault_InvalidRequest. Each FaultContract pairs the detail type string
        /// with an Action of its own and a Name under which the fault is published. Since every
        /// detail is a string, a catch on FaultException&lt;string&gt; cannot tell these faults
        /// apart by type. The handler has to inspect the exception's Action instead, which for a
        /// timeout here ends in GetWebServiceInformationFault_TimeOut. Requests travel under the
        /// action ending GetWebServiceInformationIn and replies under GetWebServiceInformationOut.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetWebServiceInformationFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetWebServiceInformationFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetWebServiceInformationFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetWebServiceInformationFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetWebServiceInformationIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetWebServiceInformationOut")]
        GetWebServiceInformationResponse1 GetWebServiceInformation(GetWebServiceInformationRequest1 request);

        /// <summary>
        /// GetContainerItems adds three faults to the common four, seven in all:
        /// Fault_Missing_Id_List, Fault_Invalid_Reference and Fault_Metadata_Not_Supported.
        /// [XmlSerializerFormat] is used without arguments on every operation, which selects
        /// XmlSerializer with document style and literal use. The XML shape of
        /// GetContainerItemsRequest1 and GetContainerItemsResponse1 therefore follows their public
        /// members and any XmlSerializer attributes on them, not data contract rules. SupportFaults
        /// stays at its default of false, so the string fault details are still written by the data
        /// contract serializer. Removing a FaultContract entry drops that fault from the published
        /// description.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetContainerItemsFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetContainerItemsFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetContainerItemsFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetContainerItemsFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetContainerItemsFault_Missing_Id_List", Name = "Fault_Missing_Id_List", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetContainerItemsFault_Invalid_Reference", Name = "Fault_Invalid_Reference", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetContainerItemsFault_Metadata_not_Supported", Name = "Fault_Metadata_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetContainerItemsIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetContainerItemsOut")]
        GetContainerItemsResponse1 GetContainerItems(GetContainerItemsRequest1 request);

        /// <summary>
        /// GetItems declares six faults: the common four plus Fault_Missing_Id_List and
        /// Fault_Metadata_Not_Supported, which is the GetContainerItems set without
        /// Fault_Invalid_Reference. The method returns GetItemsResponse1 and is not marked
        /// IsOneWay, so like every operation here it is request-reply. A caller on a channel built
        /// from this interface waits until either a reply under the action ending GetItemsOut or a
        /// fault arrives. No Task-returning or Begin/End form is declared for this or any other
        /// operation, so any asynchronous use has to be arranged by the caller around these
        /// blocking signatures.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetItemsFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetItemsFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetItemsFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetItemsFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetItemsFault_Missing_Id_List", Name = "Fault_Missing_Id_List", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetItemsFault_Metadata_not_Supported", Name = "Fault_Metadata_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetItemsIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetItemsOut")]
        GetItemsResponse1 GetItems(GetItemsRequest1 request);

        /// <summary>
        /// GetValues declares five faults: the common four plus Fault_Missing_Id_List, the same set
        /// that UnforceValues, AcknowledgeAlarmEvents and GetEnums declare. Fault Names repeat from
        /// operation to operation; Fault_TimeOut, for example, is published on all 22 operations.
        /// Each copy still has its own Action, which here ends in GetValuesFault_TimeOut and on
        /// GetItems ends in GetItemsFault_TimeOut. A handler that reads the Action therefore learns
        /// which operation failed as well as which fault it was. The request goes out as
        /// GetValuesRequest1 under the action ending GetValuesIn.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetValuesFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetValuesFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetValuesFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetValuesFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetValuesFault_Missing_Id_List", Name = "Fault_Missing_Id_List", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetValuesIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetValuesOut")]
        GetValuesResponse1 GetValues(GetValuesRequest1 request);

        /// <summary>
        /// SetValues declares seven faults: the common four plus Fault_Missing_Valueitem_List,
        /// Fault_Invalid_Value and Fault_Invalid_Id. ForceValues publishes the same seven Names,
        /// but each Action differs between the two because each begins with its own operation name.
        /// Fault handling shared by both operations therefore has to recognise both sets of Action
        /// strings. Unlike the read operations above, SetValues declares no Fault_Missing_Id_List;
        /// its list fault is Fault_Missing_Valueitem_List instead. The reply comes back as
        /// SetValuesResponse1 under the action ending SetValuesOut.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SetValuesFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SetValuesFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SetValuesFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SetValuesFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SetValuesFault_Missing_Valueitem_Lists", Name = "Fault_Missing_Valueitem_List", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SetValuesFault_Invalid_Value", Name = "Fault_Invalid_Value", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SetValuesFault_Invalid_Id", Name = "Fault_Invalid_Id", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SetValuesIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/SetValuesOut")]
        SetValuesResponse1 SetValues(SetValuesRequest1 request);

        /// <summary>
        /// GetHierarchicalInformation declares five faults: the common four plus Fault_Invalid_Id.
        /// It is the only operation whose single extra fault is Fault_Invalid_Id; SetValues,
        /// ForceValues, GetHistory, GetHistoricalDataAggregation and GetAlarmHistory each pair that
        /// fault with others. It declares neither Fault_Missing_Id_List nor
        /// Fault_Invalid_Reference. XmlSerializer can only create objects through a public
        /// parameterless constructor, so GetHierarchicalInformationResponse1, like every type it
        /// reads here, needs one. The actions for this call end GetHierarchicalInformationIn and
        /// GetHierarchicalInformationOut.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHierarchicalInformationFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHierarchicalInformationFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHierarchicalInformationFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHierarchicalInformationFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHierarchicalInformationFault_Invalid_Id", Name = "Fault_Invalid_Id", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHierarchicalInformationIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHierarchicalInformationOut")]
        GetHierarchicalInformationResponse1 GetHierarchicalInformation(GetHierarchicalInformationRequest1 request);

        /// <summary>
        /// ForceValues declares seven faults with the same Names as SetValues: the common four plus
        /// Fault_Missing_Valueitem_List, Fault_Invalid_Value and Fault_Invalid_Id. Every Action is
        /// written out in full rather than derived from anything shared. The strings here and on
        /// SetValues are therefore independent, and editing one operation's fault Actions leaves
        /// the other's as they were. UnforceValues, declared next, takes its own
        /// UnforceValuesRequest1 and declares a smaller fault set. The request is
        /// ForceValuesRequest1 under the action ending ForceValuesIn, and the reply is
        /// ForceValuesResponse1 under ForceValuesOut.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/ForceValuesFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/ForceValuesFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/ForceValuesFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/ForceValuesFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/ForceValuesFault_Valueitem_List", Name = "Fault_Missing_Valueitem_List", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/ForceValuesFault_Invalid_Value", Name = "Fault_Invalid_Value", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/ForceValuesFault_Invalid_Id", Name = "Fault_Invalid_Id", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/ForceValuesIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/ForceValuesOut")]
        ForceValuesResponse1 ForceValues(ForceValuesRequest1 request);

        /// <summary>
        /// UnforceValues declares five faults: the common four plus Fault_Missing_Id_List. This
        /// matches GetValues rather than ForceValues, with no Fault_Invalid_Value, no
        /// Fault_Invalid_Id and no value-item list fault. Its actions end UnforceValuesIn and
        /// UnforceValuesOut, and its types are UnforceValuesRequest1 and UnforceValuesResponse1. A
        /// change to what the call sends or returns belongs in those model classes, not in this
        /// declaration, unless the action strings or the fault list change too.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/UnforceValuesFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/UnforceValuesFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/UnforceValuesFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/UnforceValuesFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/UnforceValuesFault_Missing_Id_List", Name = "Fault_Missing_Id_List", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/UnforceValuesIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/UnforceValuesOut")]
        UnforceValuesResponse1 UnforceValues(UnforceValuesRequest1 request);

        /// <summary>
        /// GetHistory declares eight faults: the common four plus Fault_Invalid_Reference,
        /// Fault_Invalid_Id, Fault_Invalid_Time and Fault_Metadata_Not_Supported. It is one of five
        /// operations that declare Fault_Invalid_Time, along with GetHistoricalDataAggregation,
        /// GetAlarmHistory, Subscribe and Renew. It is also one of three that declare
        /// Fault_Metadata_Not_Supported, along with GetContainerItems and GetItems. The request is
        /// GetHistoryRequest1 under the action ending GetHistoryIn, and the reply is
        /// GetHistoryResponse1 under GetHistoryOut.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoryFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoryFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoryFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoryFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoryFault_Invalid_Reference", Name = "Fault_Invalid_Reference", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoryFault_Invalid_Id", Name = "Fault_Invalid_Id", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoryFault_Invalid_Time", Name = "Fault_Invalid_Time", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoryFault_Metadata_not_Supported", Name = "Fault_Metadata_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoryIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoryOut")]
        GetHistoryResponse1 GetHistory(GetHistoryRequest1 request);

        /// <summary>
        /// GetHistoricalDataAggregation declares nine faults, a count matched by GetAlarmHistory
        /// and exceeded only by Subscribe. They are the common four plus Fault_Invalid_Id,
        /// Fault_Invalid_Reference, Fault_Invalid_Time, Fault_Invalid_Group and Fault_Invalid_Type.
        /// Fault_Invalid_Group is declared by this operation alone. Unlike GetHistory, it declares
        /// no Fault_Metadata_Not_Supported. Its reply type GetHistoricalDataAggregationResponse1 is
        /// separate from GetHistoryResponse1, so the two calls do not share a response shape at the
        /// contract level. The actions end GetHistoricalDataAggregationIn and
        /// GetHistoricalDataAggregationOut.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoricalDataAggregationFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoricalDataAggregationFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoricalDataAggregationFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoricalDataAggregationFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoricalDataAggregationFault_Invalid_Id", Name = "Fault_Invalid_Id", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoricalDataAggregationFault_Invalid_Reference", Name = "Fault_Invalid_Reference", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoricalDataAggregationFault_Invalid_Time", Name = "Fault_Invalid_Time", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoricalDataAggregationFault_InvalidGroup", Name = "Fault_Invalid_Group", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoricalDataAggregationFault_Invalid_Type", Name = "Fault_Invalid_Type", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoricalDataAggregationIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetHistoricalDataAggregationOut")]
        GetHistoricalDataAggregationResponse1 GetHistoricalDataAggregation(GetHistoricalDataAggregationRequest1 request);

        /// <summary>
        /// GetAlarmHistory declares nine faults: the common four plus Fault_Invalid_Id,
        /// Fault_Invalid_Reference, Fault_Invalid_Time, Fault_Invalid_Priority and
        /// Fault_Invalid_Type. Its set differs from GetHistoricalDataAggregation only by having
        /// Fault_Invalid_Priority where that operation has Fault_Invalid_Group. Compared with
        /// GetAlarmEvents below, it adds Fault_Invalid_Id and Fault_Invalid_Time. The request is
        /// GetAlarmHistoryRequest1 under the action ending GetAlarmHistoryIn, and the reply is
        /// GetAlarmHistoryResponse1 under GetAlarmHistoryOut.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmHistoryFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmHistoryFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmHistoryFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmHistoryFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmHistoryFault_Invalid_Id", Name = "Fault_Invalid_Id", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmHistoryFault_Invalid_Reference", Name = "Fault_Invalid_Reference", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmHistoryFault_Invalid_Time", Name = "Fault_Invalid_Time", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmHistoryFault_Invalid_Priority", Name = "Fault_Invalid_Priority", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmHistoryFault_Invalid_Type", Name = "Fault_Invalid_Type", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmHistoryIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmHistoryOut")]
        GetAlarmHistoryResponse1 GetAlarmHistory(GetAlarmHistoryRequest1 request);

        /// <summary>
        /// GetAlarmEvents declares seven faults: the common four plus Fault_Invalid_Reference,
        /// Fault_Invalid_Priority and Fault_Invalid_Type. GetUpdatedAlarmEvents and GetSystemEvents
        /// declare exactly the same Names. The three can share handling keyed on the fault's
        /// meaning, but not on Action, because every Action here begins with GetAlarmEventsFault_.
        /// No Fault_Invalid_Id, Fault_Invalid_Time or Fault_Missing_Id_List is declared for this
        /// operation. The request is GetAlarmEventsRequest1 under the action ending
        /// GetAlarmEventsIn.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmEventsFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmEventsFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmEventsFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmEventsFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmEventsFault_Invalid_Reference", Name = "Fault_Invalid_Reference", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmEventsFault_Invalid_Priority", Name = "Fault_Invalid_Priority", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmEventsFault_Invalid_Type", Name = "Fault_Invalid_Type", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmEventsIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmEventsOut")]
        GetAlarmEventsResponse1 GetAlarmEvents(GetAlarmEventsRequest1 request);

        /// <summary>
        /// GetUpdatedAlarmEvents declares the same seven fault Names as GetAlarmEvents: the common
        /// four plus Fault_Invalid_Reference, Fault_Invalid_Priority and Fault_Invalid_Type. It
        /// still has its own request and response types, GetUpdatedAlarmEventsRequest1 and
        /// GetUpdatedAlarmEventsResponse1. No two operations in this contract share a request or
        /// response type, so changing one model class affects only its own operation. Its actions
        /// end GetUpdatedAlarmEventsIn and GetUpdatedAlarmEventsOut, and its fault Actions begin
        /// with GetUpdatedAlarmEventsFault_.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetUpdatedAlarmEventsFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetUpdatedAlarmEventsFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetUpdatedAlarmEventsFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetUpdatedAlarmEventsFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetUpdatedAlarmEventsFault_Invalid_Reference", Name = "Fault_Invalid_Reference", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetUpdatedAlarmEventsFault_Invalid_Priority", Name = "Fault_Invalid_Priority", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetUpdatedAlarmEventsFault_Invalid_Type", Name = "Fault_Invalid_Type", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetUpdatedAlarmEventsIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetUpdatedAlarmEventsOut")]
        GetUpdatedAlarmEventsResponse1 GetUpdatedAlarmEvents(GetUpdatedAlarmEventsRequest1 request);

        /// <summary>
        /// AcknowledgeAlarmEvents declares five faults: the common four plus Fault_Missing_Id_List.
        /// It is the only alarm operation that declares that fault, and it declares none of the
        /// reference, priority or type faults the other alarm event operations list. The request is
        /// AcknowledgeAlarmEventsRequest1 under the action ending AcknowledgeAlarmEventsIn. The
        /// reply is AcknowledgeAlarmEventsResponse1 under AcknowledgeAlarmEventsOut.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/AcknowledgeAlarmEventsFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/AcknowledgeAlarmEventsFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/AcknowledgeAlarmEventsFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/AcknowledgeAlarmEventsFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/AcknowledgeAlarmEventsFault_Missing_Id_List", Name = "Fault_Missing_Id_List", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/AcknowledgeAlarmEventsIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/AcknowledgeAlarmEventsOut")]
        AcknowledgeAlarmEventsResponse1 AcknowledgeAlarmEvents(AcknowledgeAlarmEventsRequest1 request);

        /// <summary>
        /// GetAlarmEventTypes declares only the common four faults. It is one of exactly three such
        /// operations, with GetWebServiceInformation and GetSystemEventTypes. A caller catching
        /// declared faults here only has to recognise the four Actions beginning
        /// GetAlarmEventTypesFault_: Operation_Not_Supported, Permission_Denied, TimeOut and
        /// InvalidRequest. The request is GetAlarmEventTypesRequest1 under the action ending
        /// GetAlarmEventTypesIn, and the reply is GetAlarmEventTypesResponse1 under
        /// GetAlarmEventTypesOut.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmEventTypesFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmEventTypesFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmEventTypesFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmEventTypesFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmEventTypesIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetAlarmEventTypesOut")]
        GetAlarmEventTypesResponse1 GetAlarmEventTypes(GetAlarmEventTypesRequest1 request);

        /// <summary>
        /// GetSystemEvents declares seven faults with the same Names as GetAlarmEvents and
        /// GetUpdatedAlarmEvents: the common four plus Fault_Invalid_Reference,
        /// Fault_Invalid_Priority and Fault_Invalid_Type. Its Actions begin with
        /// GetSystemEventsFault_, so they never collide with the alarm operations' Actions even
        /// though the Names match. The request is GetSystemEventsRequest1 under the action ending
        /// GetSystemEventsIn, and the reply is GetSystemEventsResponse1 under GetSystemEventsOut.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetSystemEventsFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetSystemEventsFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetSystemEventsFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetSystemEventsFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetSystemEventsFault_Invalid_Reference", Name = "Fault_Invalid_Reference", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetSystemEventsFault_Invalid_Priority", Name = "Fault_Invalid_Priority", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetSystemEventsFault_Invalid_Type", Name = "Fault_Invalid_Type", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetSystemEventsIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetSystemEventsOut")]
        GetSystemEventsResponse1 GetSystemEvents(GetSystemEventsRequest1 request);

        /// <summary>
        /// GetSystemEventTypes declares only the common four faults, matching GetAlarmEventTypes.
        /// It still uses its own types, GetSystemEventTypesRequest1 and
        /// GetSystemEventTypesResponse1, and its own actions ending GetSystemEventTypesIn and
        /// GetSystemEventTypesOut. Changing the alarm type call therefore leaves this one untouched
        /// on the wire.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetSystemEventTypesFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetSystemEventTypesFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetSystemEventTypesFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetSystemEventTypesFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetSystemEventTypesIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetSystemEventTypesOut")]
        GetSystemEventTypesResponse1 GetSystemEventTypes(GetSystemEventTypesRequest1 request);

        /// <summary>
        /// GetEnums declares five faults: the common four plus Fault_Missing_Id_List, the same set
        /// as GetValues, UnforceValues and AcknowledgeAlarmEvents. Its actions end GetEnumsIn and
        /// GetEnumsOut, and its fault Actions begin with GetEnumsFault_. The request is
        /// GetEnumsRequest1 and the reply is GetEnumsResponse1, both serialized by XmlSerializer as
        /// on every operation here.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetEnumsFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetEnumsFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetEnumsFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetEnumsFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetEnumsFault_Missing_Id_List", Name = "Fault_Missing_Id_List", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetEnumsIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetEnumsOut")]
        GetEnumsResponse1 GetEnums(GetEnumsRequest1 request);

        /// <summary>
        /// Subscribe declares twelve faults, the most of any operation. They are the common four
        /// plus Fault_Operation_Failed, Fault_Invalid_Time, Fault_Missing_Id_List,
        /// Fault_Invalid_EventMode, Fault_Invalid_EventType, Fault_Invalid_Priority,
        /// Fault_Invalid_Type and Fault_Invalid_Alarmfilter. Fault_Invalid_EventMode,
        /// Fault_Invalid_EventType and Fault_Invalid_Alarmfilter appear on no other operation.
        /// Fault_Operation_Failed is shared only with Unsubscribe and Renew. Its parameter is
        /// SubscribeRequest, not a Request1 type, while its return is SubscribeResponse1;
        /// Unsubscribe and Renew follow the same pattern.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SubscribeFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SubscribeFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SubscribeFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SubscribeFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SubscribeFault_Operation_Failed", Name = "Fault_Operation_Failed", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SubscribeFault_Invalid_Time", Name = "Fault_Invalid_Time", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SubscribeFault_Missing_Id_List", Name = "Fault_Missing_Id_List", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SubscribeFault_Invalid_EventMode", Name = "Fault_Invalid_EventMode", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SubscribeFault_Invalid_EventType", Name = "Fault_Invalid_EventType", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SubscribeFault_Invalid_Priority", Name = "Fault_Invalid_Priority", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SubscribeFault_Invalid_Type", Name = "Fault_Invalid_Type", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SubscribeFault_Invalid_Alarmfilter", Name = "Fault_Invalid_Alarmfilter", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/SubscribeIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/SubscribeOut")]
        SubscribeResponse1 Subscribe(SubscribeRequest request);

        /// <summary>
        /// Unsubscribe declares seven faults: the common four plus Fault_Operation_Failed,
        /// Fault_Invalid_Subscription and Fault_Subscription_Terminated.
        /// Fault_Subscription_Terminated is declared here alone, and Fault_Invalid_Subscription is
        /// shared only with Renew and GetNotification. It takes UnsubscribeRequest and returns
        /// UnsubscribeResponse1. The request is sent under the action ending UnsubscribeIn, and the
        /// reply is tagged with the action ending UnsubscribeOut.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/UnsubscribeFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/UnsubscribeFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/UnsubscribeStatusFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/UnsubscribeFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/UnsubscribeFault_Operation_Failed", Name = "Fault_Operation_Failed", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/UnsubscribeFault_Invalid_Subscription", Name = "Fault_Invalid_Subscription", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/UnsubscribeFault_Subscription_Terminated", Name = "Fault_Subscription_Terminated", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/UnsubscribeIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/UnsubscribeOut")]
        UnsubscribeResponse1 Unsubscribe(UnsubscribeRequest request);

        /// <summary>
        /// Renew declares seven faults: the common four plus Fault_Operation_Failed,
        /// Fault_Invalid_Time and Fault_Invalid_Subscription. It is the only operation that
        /// declares both Fault_Invalid_Time and Fault_Invalid_Subscription, combining a time fault
        /// as on Subscribe with a subscription fault as on Unsubscribe. It takes RenewRequest and
        /// returns RenewResponse1, under the actions ending RenewIn and RenewOut. Its fault Actions
        /// begin with RenewFault_.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/RenewFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/RenewFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/RenewFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/RenewFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/RenewFault_Operation_Failed", Name = "Fault_Operation_Failed", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/RenewFault_Invalid_Time", Name = "Fault_Invalid_Time", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/RenewFault_Invalid_Subscription", Name = "Fault_Invalid_Subscription", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/RenewIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/RenewOut")]
        RenewResponse1 Renew(RenewRequest request);

        /// <summary>
        /// GetNotification declares six faults: the common four plus Fault_Invalid_Subscription and
        /// Fault_Invalid_Notification_Id. Fault_Invalid_Notification_Id appears on no other
        /// operation. Unlike Subscribe, Unsubscribe and Renew, it declares no
        /// Fault_Operation_Failed and uses the Request1 naming, taking GetNotificationRequest1 and
        /// returning GetNotificationResponse1. Its actions end GetNotificationIn and
        /// GetNotificationOut. It is the last of the 22 operations in the contract.
        /// </summary>
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetNotificationFault_Operation_Not_Supported", Name = "Fault_Operation_Not_Supported", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetNotificationFault_Permission_Denied", Name = "Fault_Permission_Denied", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetNotificationFault_TimeOut", Name = "Fault_TimeOut", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetNotificationFault_InvalidRequest", Name = "Fault_InvalidRequest", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetNotificationFault_Invalid_Subscription", Name = "Fault_Invalid_Subscription", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [FaultContract(typeof(string), Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetNotificationFault_Invalid_Notification_Id", Name = "Fault_Invalid_Notification_Id", Namespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault")]
        [XmlSerializerFormat]
        [OperationContract(Action = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetNotificationIn", ReplyAction = "http://www.schneider-electric.com/common/dataexchange/2011/05/GetNotificationOut")]
        GetNotificationResponse1 GetNotification(GetNotificationRequest1 request);
    }
}
