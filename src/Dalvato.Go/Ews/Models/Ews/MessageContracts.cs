using System.ServiceModel;

namespace Dalvato.Go.Ews.Models.Ews
{
    // The message contracts of IDataExchange: each wraps one body element (unwrapped, XmlSerializer),
    // named as the contract's request or reply element.
    [MessageContract(IsWrapped = false)]
    public class GetWebServiceInformationRequest1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetWebServiceInformationRequest GetWebServiceInformationRequest;

        public GetWebServiceInformationRequest1() { }

        public GetWebServiceInformationRequest1(GetWebServiceInformationRequest GetWebServiceInformationRequest) { this.GetWebServiceInformationRequest = GetWebServiceInformationRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetWebServiceInformationResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetWebServiceInformationResponse GetWebServiceInformationResponse;

        public GetWebServiceInformationResponse1() { }

        public GetWebServiceInformationResponse1(GetWebServiceInformationResponse GetWebServiceInformationResponse) { this.GetWebServiceInformationResponse = GetWebServiceInformationResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetContainerItemsRequest1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetContainerItemsRequest GetContainerItemsRequest;

        public GetContainerItemsRequest1() { }

        public GetContainerItemsRequest1(GetContainerItemsRequest GetContainerItemsRequest) { this.GetContainerItemsRequest = GetContainerItemsRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetContainerItemsResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetContainerItemsResponse GetContainerItemsResponse;

        public GetContainerItemsResponse1() { }

        public GetContainerItemsResponse1(GetContainerItemsResponse GetContainerItemsResponse) { this.GetContainerItemsResponse = GetContainerItemsResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetItemsRequest1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetItemsRequest GetItemsRequest;

        public GetItemsRequest1() { }

        public GetItemsRequest1(GetItemsRequest GetItemsRequest) { this.GetItemsRequest = GetItemsRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetItemsResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetItemsResponse GetItemsResponse;

        public GetItemsResponse1() { }

        public GetItemsResponse1(GetItemsResponse GetItemsResponse) { this.GetItemsResponse = GetItemsResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public class SetValuesRequest1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public SetValuesRequest SetValuesRequest;

        public SetValuesRequest1() { }

        public SetValuesRequest1(SetValuesRequest SetValuesRequest) { this.SetValuesRequest = SetValuesRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public class SetValuesResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public SetValuesResponse SetValuesResponse;

        public SetValuesResponse1() { }

        public SetValuesResponse1(SetValuesResponse SetValuesResponse) { this.SetValuesResponse = SetValuesResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetHistoryRequest1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetHistoryRequest GetHistoryRequest;

        public GetHistoryRequest1() { }

        public GetHistoryRequest1(GetHistoryRequest GetHistoryRequest) { this.GetHistoryRequest = GetHistoryRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetHistoryResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetHistoryResponse GetHistoryResponse;

        public GetHistoryResponse1() { }

        public GetHistoryResponse1(GetHistoryResponse GetHistoryResponse) { this.GetHistoryResponse = GetHistoryResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetEnumsRequest1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetEnumsRequest GetEnumsRequest;

        public GetEnumsRequest1() { }

        public GetEnumsRequest1(GetEnumsRequest GetEnumsRequest) { this.GetEnumsRequest = GetEnumsRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetEnumsResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetEnumsResponse GetEnumsResponse;

        public GetEnumsResponse1() { }

        public GetEnumsResponse1(GetEnumsResponse GetEnumsResponse) { this.GetEnumsResponse = GetEnumsResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetAlarmEventsRequest1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetAlarmEventsRequest GetAlarmEventsRequest;

        public GetAlarmEventsRequest1() { }

        public GetAlarmEventsRequest1(GetAlarmEventsRequest GetAlarmEventsRequest) { this.GetAlarmEventsRequest = GetAlarmEventsRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetAlarmEventsResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetAlarmEventsResponse GetAlarmEventsResponse;

        public GetAlarmEventsResponse1() { }

        public GetAlarmEventsResponse1(GetAlarmEventsResponse GetAlarmEventsResponse) { this.GetAlarmEventsResponse = GetAlarmEventsResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetUpdatedAlarmEventsRequest1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetUpdatedAlarmEventsRequest GetUpdatedAlarmEventsRequest;

        public GetUpdatedAlarmEventsRequest1() { }

        public GetUpdatedAlarmEventsRequest1(GetUpdatedAlarmEventsRequest GetUpdatedAlarmEventsRequest) { this.GetUpdatedAlarmEventsRequest = GetUpdatedAlarmEventsRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetUpdatedAlarmEventsResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetUpdatedAlarmEventsResponse GetUpdatedAlarmEventsResponse;

        public GetUpdatedAlarmEventsResponse1() { }

        public GetUpdatedAlarmEventsResponse1(GetUpdatedAlarmEventsResponse GetUpdatedAlarmEventsResponse) { this.GetUpdatedAlarmEventsResponse = GetUpdatedAlarmEventsResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public class AcknowledgeAlarmEventsRequest1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public AcknowledgeAlarmEventsRequest AcknowledgeAlarmEventsRequest;

        public AcknowledgeAlarmEventsRequest1() { }

        public AcknowledgeAlarmEventsRequest1(AcknowledgeAlarmEventsRequest AcknowledgeAlarmEventsRequest) { this.AcknowledgeAlarmEventsRequest = AcknowledgeAlarmEventsRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public class AcknowledgeAlarmEventsResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public AcknowledgeAlarmEventsResponse AcknowledgeAlarmEventsResponse;

        public AcknowledgeAlarmEventsResponse1() { }

        public AcknowledgeAlarmEventsResponse1(AcknowledgeAlarmEventsResponse AcknowledgeAlarmEventsResponse) { this.AcknowledgeAlarmEventsResponse = AcknowledgeAlarmEventsResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetValuesRequest1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetValuesRequest GetValuesRequest;

        public GetValuesRequest1() { }

        public GetValuesRequest1(GetValuesRequest GetValuesRequest) { this.GetValuesRequest = GetValuesRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetValuesResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetValuesResponse GetValuesResponse;

        public GetValuesResponse1() { }

        public GetValuesResponse1(GetValuesResponse GetValuesResponse) { this.GetValuesResponse = GetValuesResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetHierarchicalInformationRequest1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetHierarchicalInformationRequest GetHierarchicalInformationRequest;

        public GetHierarchicalInformationRequest1() { }

        public GetHierarchicalInformationRequest1(GetHierarchicalInformationRequest GetHierarchicalInformationRequest) { this.GetHierarchicalInformationRequest = GetHierarchicalInformationRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetHierarchicalInformationResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetHierarchicalInformationResponse GetHierarchicalInformationResponse;

        public GetHierarchicalInformationResponse1() { }

        public GetHierarchicalInformationResponse1(GetHierarchicalInformationResponse GetHierarchicalInformationResponse) { this.GetHierarchicalInformationResponse = GetHierarchicalInformationResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetHistoricalDataAggregationRequest1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetHistoricalDataAggregationRequest GetHistoricalDataAggregationRequest;

        public GetHistoricalDataAggregationRequest1() { }

        public GetHistoricalDataAggregationRequest1(GetHistoricalDataAggregationRequest GetHistoricalDataAggregationRequest) { this.GetHistoricalDataAggregationRequest = GetHistoricalDataAggregationRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetHistoricalDataAggregationResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetHistoricalDataAggregationResponse GetHistoricalDataAggregationResponse;

        public GetHistoricalDataAggregationResponse1() { }

        public GetHistoricalDataAggregationResponse1(GetHistoricalDataAggregationResponse GetHistoricalDataAggregationResponse) { this.GetHistoricalDataAggregationResponse = GetHistoricalDataAggregationResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public class ForceValuesRequest1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public ForceValuesRequest ForceValuesRequest;

        public ForceValuesRequest1() { }

        public ForceValuesRequest1(ForceValuesRequest ForceValuesRequest) { this.ForceValuesRequest = ForceValuesRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public class ForceValuesResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public ForceValuesResponse ForceValuesResponse;

        public ForceValuesResponse1() { }

        public ForceValuesResponse1(ForceValuesResponse ForceValuesResponse) { this.ForceValuesResponse = ForceValuesResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public class UnforceValuesRequest1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public UnforceValuesRequest UnforceValuesRequest;

        public UnforceValuesRequest1() { }

        public UnforceValuesRequest1(UnforceValuesRequest UnforceValuesRequest) { this.UnforceValuesRequest = UnforceValuesRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public class UnforceValuesResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public UnforceValuesResponse UnforceValuesResponse;

        public UnforceValuesResponse1() { }

        public UnforceValuesResponse1(UnforceValuesResponse UnforceValuesResponse) { this.UnforceValuesResponse = UnforceValuesResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetAlarmHistoryRequest1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetAlarmHistoryRequest GetAlarmHistoryRequest;

        public GetAlarmHistoryRequest1() { }

        public GetAlarmHistoryRequest1(GetAlarmHistoryRequest GetAlarmHistoryRequest) { this.GetAlarmHistoryRequest = GetAlarmHistoryRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetAlarmHistoryResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetAlarmHistoryResponse GetAlarmHistoryResponse;

        public GetAlarmHistoryResponse1() { }

        public GetAlarmHistoryResponse1(GetAlarmHistoryResponse GetAlarmHistoryResponse) { this.GetAlarmHistoryResponse = GetAlarmHistoryResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetAlarmEventTypesRequest1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetAlarmEventTypesRequest GetAlarmEventTypesRequest;

        public GetAlarmEventTypesRequest1() { }

        public GetAlarmEventTypesRequest1(GetAlarmEventTypesRequest GetAlarmEventTypesRequest) { this.GetAlarmEventTypesRequest = GetAlarmEventTypesRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetAlarmEventTypesResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetAlarmEventTypesResponse GetAlarmEventTypesResponse;

        public GetAlarmEventTypesResponse1() { }

        public GetAlarmEventTypesResponse1(GetAlarmEventTypesResponse GetAlarmEventTypesResponse) { this.GetAlarmEventTypesResponse = GetAlarmEventTypesResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetSystemEventsRequest1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetSystemEventsRequest GetSystemEventsRequest;

        public GetSystemEventsRequest1() { }

        public GetSystemEventsRequest1(GetSystemEventsRequest GetSystemEventsRequest) { this.GetSystemEventsRequest = GetSystemEventsRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetSystemEventsResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetSystemEventsResponse GetSystemEventsResponse;

        public GetSystemEventsResponse1() { }

        public GetSystemEventsResponse1(GetSystemEventsResponse GetSystemEventsResponse) { this.GetSystemEventsResponse = GetSystemEventsResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetSystemEventTypesRequest1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetSystemEventTypesRequest GetSystemEventTypesRequest;

        public GetSystemEventTypesRequest1() { }

        public GetSystemEventTypesRequest1(GetSystemEventTypesRequest GetSystemEventTypesRequest) { this.GetSystemEventTypesRequest = GetSystemEventTypesRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public class GetSystemEventTypesResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public GetSystemEventTypesResponse GetSystemEventTypesResponse;

        public GetSystemEventTypesResponse1() { }

        public GetSystemEventTypesResponse1(GetSystemEventTypesResponse GetSystemEventTypesResponse) { this.GetSystemEventTypesResponse = GetSystemEventTypesResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public class SubscribeRequest
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public Subscribe Subscribe;

        public SubscribeRequest() { }

        public SubscribeRequest(Subscribe Subscribe) { this.Subscribe = Subscribe; }
    }

    [MessageContract(IsWrapped = false)]
    public class SubscribeResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public SubscribeResponse SubscribeResponse;

        public SubscribeResponse1() { }

        public SubscribeResponse1(SubscribeResponse SubscribeResponse) { this.SubscribeResponse = SubscribeResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public class UnsubscribeRequest
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public Unsubscribe Unsubscribe;

        public UnsubscribeRequest() { }

        public UnsubscribeRequest(Unsubscribe Unsubscribe) { this.Unsubscribe = Unsubscribe; }
    }

    [MessageContract(IsWrapped = false)]
    public class UnsubscribeResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public UnsubscribeResponse UnsubscribeResponse;

        public UnsubscribeResponse1() { }

        public UnsubscribeResponse1(UnsubscribeResponse UnsubscribeResponse) { this.UnsubscribeResponse = UnsubscribeResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public class RenewRequest
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public Renew Renew;

        public RenewRequest() { }

        public RenewRequest(Renew Renew) { this.Renew = Renew; }
    }

    [MessageContract(IsWrapped = false)]
    public class RenewResponse1
    {
        [MessageBodyMember(Namespace = ModelNamespaces.DataExchange, Order = 0)]
        public RenewResponse RenewResponse;

        public RenewResponse1() { }

        public RenewResponse1(RenewResponse RenewResponse) { this.RenewResponse = RenewResponse; }
    }
}
