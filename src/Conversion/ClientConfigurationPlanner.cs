/*
 * Builds one client-configuration request per device in the list it is given, and reports
 * detection as finished once all of them have completed. GeneratePlannedRequests makes sure each
 * device's driver has its client-detection parts loaded before it creates the request for that
 * device. FinalizeAndGetReply returns null while any planned request is still pending. When every
 * request is done, it returns a DetectionCompleteReply for the parent network interface.
 */
using Dalvato.Go.DataAcquisition.Engine.Requests;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;
using System.Collections.Generic;
using Dalvato.Go.DataAcquisition.Engine;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using System;

namespace Conversion {
  class ClientConfigurationPlanner : Dalvato.Go.DataAcquisition.Engine.Requests.PlannerRequest {
    private DeviceOldWayList _devicesToBeScanned;
    public ClientConfigurationPlanner(Dalvato.Go.DataAcquisition.Engine.NetworkInterface networkInterface, DeviceOldWayList devices)
      : base(networkInterface) {
      DevicesToBeScanned = devices;
    }
    protected override System.Collections.Generic.List<Dalvato.Go.DataAcquisition.Engine.Requests.DamRequest> GeneratePlannedRequests() {
      System.Collections.Generic.List<Dalvato.Go.DataAcquisition.Engine.Requests.DamRequest> requests = new System.Collections.Generic.List<Dalvato.Go.DataAcquisition.Engine.Requests.DamRequest>();
      foreach (Dalvato.Go.DataAcquisition.Engine.DeviceOldWay device in DevicesToBeScanned) {
        // Loading happens only when the parts are not already loaded, so two devices that share a
        // driver trigger a single load.
        if (!(device.Driver.AreClientDetectionBodiesLoaded))    {
          device.Driver.LoadBinaryDriverParts(Dalvato.Go.DataAcquisition.Engine.Drivers.DriverParts.ClientDetection);
        }
        Dalvato.Go.DataAcquisition.Engine.Requests.ClientConfigurationRequest request = new Dalvato.Go.DataAcquisition.Engine.Requests.ClientConfigurationRequest(device);
        requests.Add(request);
      }
      return (requests);
    }
    protected override Dalvato.Go.DataAcquisition.Engine.Requests.Replies.DamReply FinalizeAndGetReply() {
      if (!(this.ArePlannedRequestsCompleted()))    {
        return (null);
      }
      return (new DetectionCompleteReply(this.ParentNetworkInterface));
    }
    private DeviceOldWayList DevicesToBeScanned    {
      get      {
        return (_devicesToBeScanned);
      }
      set      {
        _devicesToBeScanned = value;
      }
    }
    protected override System.String ExtraToString() {
      // A null device list is shown as a count of 0 rather than throwing.
      return (EmbeddedStringTable.ReadString(5074) + (DevicesToBeScanned == null ? 0 : DevicesToBeScanned.Count).ToString() + EmbeddedStringTable.ReadString(5099));
    }
  }
}
