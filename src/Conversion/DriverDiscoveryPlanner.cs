/*
 * Plans a device discovery scan over a list of bus addresses. First it resets the interface's scan
 * progress. It then works out one timeout for Micronet and one for Modbus, starting from the
 * interface's global timeout and raising each to the largest basic timeout declared by any driver
 * that supports that protocol. Under the NetworkWins timing policy both timeouts are tripled. Each
 * address then gets up to two DeviceDiscoveryRequests, one per enabled protocol, and every request
 * carries the full driver list. FinalizeAndGetReply returns null until all of them complete, and
 * then returns a ScanCompleteReply.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.FieldBusManagement;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using Dalvato.Go.DataAcquisition.Engine.Requests;
using Dalvato.Go.DataAcquisition.Engine.Requests.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;
using Dalvato.Go.DataAcquisition.Engine.Trace.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Trace.Records;
using Dalvato.Go.Trace;

namespace Conversion {
  class DriverDiscoveryPlanner : Dalvato.Go.DataAcquisition.Engine.Requests.PlannerRequest {
    private System.Collections.Generic.IList<Dalvato.Go.DataAcquisition.Engine.Drivers.Driver> _drivers;
    private System.Collections.Generic.List<uint> _addresses;
    public DriverDiscoveryPlanner(Dalvato.Go.DataAcquisition.Engine.NetworkInterface networkInterface, System.Collections.Generic.IList<Dalvato.Go.DataAcquisition.Engine.Drivers.Driver> drivers, System.Collections.Generic.List<uint> addresses)
      : base(networkInterface) {
      _drivers = drivers;
      _addresses = addresses;
    }
    protected override Dalvato.Go.DataAcquisition.Engine.Requests.Replies.DamReply FinalizeAndGetReply() {
      if (!(this.ArePlannedRequestsCompleted()))    {
        return (null);
      }
      return (new ScanCompleteReply(this.ParentNetworkInterface));
    }
    protected override System.Collections.Generic.List<Dalvato.Go.DataAcquisition.Engine.Requests.DamRequest> GeneratePlannedRequests() {
      System.Collections.Generic.List<Dalvato.Go.DataAcquisition.Engine.Requests.DamRequest> requests = new System.Collections.Generic.List<Dalvato.Go.DataAcquisition.Engine.Requests.DamRequest>();
      // Progress starts again at (0, 0) for every planning pass, so a new scan does not inherit
      // the counts of the last one.
      this.ParentNetworkInterface.CurrentScanProgress = new Dalvato.Go.DataAcquisition.Engine.ScanProgress(0, 0);
      uint micronetTimeout = this.ParentNetworkInterface.GlobalTimeout;
      uint modbusTimeout = this.ParentNetworkInterface.GlobalTimeout;
      // Example: the global timeout is 500, and two Modbus drivers declare 300 and 800. The Modbus
      // timeout becomes 800. The Micronet timeout stays at 500 if no driver declares Micronet.
      foreach (Dalvato.Go.DataAcquisition.Engine.Drivers.Driver driver in _drivers) {
        UpdateTimeout(ref micronetTimeout, Dalvato.Go.Constants.Enums.NetworkProtocol.Micronet, driver);
        UpdateTimeout(ref modbusTimeout, Dalvato.Go.Constants.Enums.NetworkProtocol.Modbus, driver);
      }
      // This is a flag test, so NetworkWins counts even when other policy bits are set alongside
      // it. With it set, the 800 from the example above becomes 2400.
      if ((this.ParentNetworkInterface.TimingPolicy & Dalvato.Go.DataAcquisition.Engine.TimingPolicy.NetworkWins) == Dalvato.Go.DataAcquisition.Engine.TimingPolicy.NetworkWins)    {
        micronetTimeout *= 3;
        modbusTimeout *= 3;
      }
      // For each address the Micronet request, if any, is added before the Modbus request.
      foreach (uint address in _addresses) {
        if (((int) (this.ParentNetworkInterface.EnabledProtocols & (Dalvato.Go.DataAcquisition.Engine.NetworkInterface.SupportedProtocols.Micronet)) == 1))      {
          // The (byte) cast keeps only the low 8 bits of the address, so 257 would become 1.
          Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.MicronetNetworkCoordinates micronetCoordinates = new Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.MicronetNetworkCoordinates(0xEE, (byte) address);
          Dalvato.Go.DataAcquisition.Engine.Requests.DeviceDetectionRequest micronetRequest = new Dalvato.Go.DataAcquisition.Engine.Requests.DeviceDiscoveryRequest(this.ParentNetworkInterface, _drivers, micronetCoordinates, new System.Nullable<System.UInt32>(micronetTimeout));
          requests.Add(micronetRequest);
        }
        if (((int) (this.ParentNetworkInterface.EnabledProtocols & (Dalvato.Go.DataAcquisition.Engine.NetworkInterface.SupportedProtocols.ModbusRTU)) == 2))      {
          Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.ModbusNetworkCoordinates modbusCoordinates = new Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.ModbusNetworkCoordinates((byte) address);
          Dalvato.Go.DataAcquisition.Engine.Requests.DeviceDetectionRequest modbusRequest = new Dalvato.Go.DataAcquisition.Engine.Requests.DeviceDiscoveryRequest(this.ParentNetworkInterface, _drivers, modbusCoordinates, new System.Nullable<System.UInt32>(modbusTimeout));
          requests.Add(modbusRequest);
        }
      }
      return (requests);
    }
    /// <summary>
    /// The timeout is only ever raised, never lowered. A driver is skipped if its anagraphics are
    /// not loaded, are null, declare no basic timeout, or do not include every bit of the protocol
    /// flag.
    /// </summary>
    private static void UpdateTimeout(ref uint timeout, Dalvato.Go.Constants.Enums.NetworkProtocol protocol, Dalvato.Go.DataAcquisition.Engine.Drivers.Driver driver) {
      if (driver.IsAnagraphicsLoaded)    {
        if (driver.Anagraphics != null)      {
          if (driver.Anagraphics.BasicTimeout.HasValue)        {
            if ((driver.Anagraphics.NetworkProtocol & protocol) == protocol)          {
              uint driverTimeout = driver.Anagraphics.BasicTimeout.Value;
              if (driverTimeout > timeout)            {
                timeout = driverTimeout;
              }
            }
          }
        }
      }
    }
    protected override System.String ExtraToString() {
      return ("");
    }
  }
}
