/*
 * Plans one client configuration request for each device in the list. Before planning, it loads
 * each device's client detection driver parts if they are not loaded yet. Once every planned
 * request has finished, it yields a reply that reports the end of the resource scan.
 */
using System.Collections.Generic;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;
using System;

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
    internal class ClientDetectionRequestBuilder : PlannerRequest
    {
        private DeviceList DevicesToBeScanned { get; set; }

        public ClientDetectionRequestBuilder(NetworkInterface parentNetworkInterface, DeviceList devicesToBeScanned)
            : base(parentNetworkInterface)
        {
           DevicesToBeScanned = devicesToBeScanned;
        }

        #region overrides
        protected override List<DamRequest> GeneratePlannedRequests()
        {
            List<DamRequest> requests = new List<DamRequest>();
            // Each list item is cast to DeviceOldWay, so an item of another type throws
            // InvalidCastException.
            foreach (DeviceOldWay device in DevicesToBeScanned)
            {
                if (!device.Driver.AreClientDetectionBodiesLoaded)
                {
                    device.Driver.LoadBinaryDriverParts(DriverParts.ClientDetection);
                }
                ClientConfigurationRequest configurationRequest = new ClientConfigurationRequest(device);
                requests.Add(configurationRequest);               
            }
            return requests;
        }

        protected override DamReply FinalizeAndGetReply()
        {
            if (!ArePlannedRequestsCompleted())
            {
                // Null means planned requests are still pending and no reply is ready yet.
                return null;
            }

            return new ScanForResourcesBuilderReply(ParentNetworkInterface);
        }


        protected override string ExtraToString()
        {
            // A null device list is reported as 0 devices.
            return " / Devices: " + (DevicesToBeScanned == null ? 0 : DevicesToBeScanned.Count).ToString() + " devices";
        }
        #endregion
    }
}
