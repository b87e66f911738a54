/*
 * Implements the data-exchange service contract by forwarding each operation either to a static
 * service class or straight to a fault. Supported operations pass the wrapped request object
 * unchanged to AlarmServices, ContainerItemServices, GetDataServices, SubscriptionServices or
 * InformationServices and return that method's response, so the class keeps no state between
 * calls. Unsupported operations throw the OPERATION_NOT_SUPPORTED fault from FaultCodes, so
 * callers receive a FaultException rather than an empty response.
 */
using Dalvato.Go.Ews.Models.Ews;
using Dalvato.Go.Ews.Services;

namespace Dalvato.Go.Ews
{
    public class DataExchange : IDataExchange
    {
        public AcknowledgeAlarmEventsResponse1 AcknowledgeAlarmEvents(AcknowledgeAlarmEventsRequest1 request) => AlarmServices.AcknowledgeAlarmEvents(request);

        /// <summary>
        /// Throwing keeps the operation in the contract, but every call ends in the
        /// OPERATION_NOT_SUPPORTED fault built by Fault.ToFaultException, with its default message.
        /// </summary>
        public ForceValuesResponse1 ForceValues(ForceValuesRequest1 request) => throw FaultCodes.OperationNotSupported.ToFaultException();

        public GetAlarmEventsResponse1 GetAlarmEvents(GetAlarmEventsRequest1 request) => AlarmServices.GetAlarmEvents(request);

        public GetAlarmEventTypesResponse1 GetAlarmEventTypes(GetAlarmEventTypesRequest1 request) => throw FaultCodes.OperationNotSupported.ToFaultException();

        public GetAlarmHistoryResponse1 GetAlarmHistory(GetAlarmHistoryRequest1 request) => throw FaultCodes.OperationNotSupported.ToFaultException();

        public GetContainerItemsResponse1 GetContainerItems(GetContainerItemsRequest1 request) => ContainerItemServices.GetContainerItems(request);

        public GetEnumsResponse1 GetEnums(GetEnumsRequest1 request) => GetDataServices.GetEnums(request);

        public GetHierarchicalInformationResponse1 GetHierarchicalInformation(GetHierarchicalInformationRequest1 request) => throw FaultCodes.OperationNotSupported.ToFaultException();

        public GetHistoricalDataAggregationResponse1 GetHistoricalDataAggregation(GetHistoricalDataAggregationRequest1 request) => throw FaultCodes.OperationNotSupported.ToFaultException();

        public GetHistoryResponse1 GetHistory(GetHistoryRequest1 request) => GetDataServices.GetHistory(request);

        public GetItemsResponse1 GetItems(GetItemsRequest1 request) => ContainerItemServices.GetItems(request);

        public GetNotificationResponse1 GetNotification(GetNotificationRequest1 request) => SubscriptionServices.GetNotification(request);

        public GetSystemEventsResponse1 GetSystemEvents(GetSystemEventsRequest1 request) => throw FaultCodes.OperationNotSupported.ToFaultException();

        public GetSystemEventTypesResponse1 GetSystemEventTypes(GetSystemEventTypesRequest1 request) => throw FaultCodes.OperationNotSupported.ToFaultException();

        public GetUpdatedAlarmEventsResponse1 GetUpdatedAlarmEvents(GetUpdatedAlarmEventsRequest1 request) => AlarmServices.GetUpdatedAlarmEvents(request);

        /// <summary>
        /// Global.Application_BeginRequest rewrites a GetValuesIn action to
        /// GetWebServiceInformationIn when the content type contains ";;", so such requests carry
        /// the GetWebServiceInformation action instead of reaching this operation.
        /// </summary>
        public GetValuesResponse1 GetValues(GetValuesRequest1 request) => throw FaultCodes.OperationNotSupported.ToFaultException();

        public GetWebServiceInformationResponse1 GetWebServiceInformation(GetWebServiceInformationRequest1 request) => InformationServices.GetWebServiceInformation(request);

        public RenewResponse1 Renew(RenewRequest request) => SubscriptionServices.Renew(request);

        /// <summary>
        /// Only SetValues is routed here; reading values through GetValues is refused above.
        /// </summary>
        public SetValuesResponse1 SetValues(SetValuesRequest1 request) => GetDataServices.SetValues(request);

        public SubscribeResponse1 Subscribe(SubscribeRequest request) => SubscriptionServices.Subscribe(request);

        public UnforceValuesResponse1 UnforceValues(UnforceValuesRequest1 request) => throw FaultCodes.OperationNotSupported.ToFaultException();

        /// <summary>
        /// When the request body contains "Unsubscribe", Global.Application_BeginRequest changes a
        /// SubscribeIn action in the content type and SOAPAction header to UnsubscribeIn before the
        /// request is dispatched.
        /// </summary>
        public UnsubscribeResponse1 Unsubscribe(UnsubscribeRequest request) => SubscriptionServices.Unsubscribe(request);
    }
}
