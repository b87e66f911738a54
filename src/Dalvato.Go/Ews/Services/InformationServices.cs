/*
 * Answers the service-information request with a fixed description of the server: its protocol
 * version and namespace, system name and identifier, and the operations and profiles it
 * advertises. The response is built once when the class is first used and then the same instance
 * is returned to every caller.
 */
using System;
using Dalvato.Go.Backend.Shared.Dto.Business.Lean;
using Dalvato.Go.Ews.Helpers;
using Dalvato.Go.Ews.Models.Ews;

namespace Dalvato.Go.Ews.Services
{
    public static class InformationServices
    {
        /// <summary>
        /// Fills the version, system and capability sections from constants; nothing depends on
        /// configuration or on the request.
        /// </summary>
        private static GetWebServiceInformationResponse1 ComputeResponse()
        {
            var webServiceInformation = new GetWebServiceInformationResponse
            {
                GetWebServiceInformationVersion = new WebServiceInformationType
                {
                    MajorVersion = "1",
                    MinorVersion = "2",
                    UsedNameSpace = "http://www.schneider-electric.com/common/dataexchange/2011/05"
                },
                GetWebServiceInformationSystem = new SystemInformationType
                {
                    Version = "10.1.0",
                    Name = "Dalvato.Go.Ews Server",
                    Id = "urn:uuid:DDE22270-5BC1-41F5-90F7-8965E38AC7E9"
                }
            };
            // These twelve names are the operations announced to clients, and GetContainerItems
            // and GetItems are among them.
            var supportedOperations = new[]
            {
                "GetWebServiceInformation",
                "GetContainerItems",
                "GetItems",
                "GetHistory",
                "SetValues",
                "GetEnums",
                "GetAlarmEvents",
                "GetUpdatedAlarmEvents",
                "Subscribe",
                "Unsubscribe",
                "Renew", 
                "GetNotification",
            };
            // Profiles announce feature groups separately from the individual operations listed
            // above.
            var supportedProfiles = new[]
            {
                "DataExchange",
                "Alarm",
                "History"
            };
            webServiceInformation.GetWebServiceInformationSupportedOperations = supportedOperations;
            webServiceInformation.GetWebServiceInformationSupportedProfiles = supportedProfiles;

            return new GetWebServiceInformationResponse1(webServiceInformation);
        }
        
        /// <summary>
        /// Initialized once when the type is initialized, so ComputeResponse runs a single time;
        /// because the object is shared, any caller that changes it alters the answer for all later
        /// requests.
        /// </summary>
        private static readonly GetWebServiceInformationResponse1 CachedWebServiceInformationResponse = ComputeResponse();
        
        /// <summary>
        /// The request argument is ignored; every call gets the same cached response instance.
        /// </summary>
        public static GetWebServiceInformationResponse1 GetWebServiceInformation(GetWebServiceInformationRequest1 request)
        {
            return CachedWebServiceInformationResponse;
        }
    }
}
