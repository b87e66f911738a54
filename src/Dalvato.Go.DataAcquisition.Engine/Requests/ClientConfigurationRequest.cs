/*
 * Reads a device's client-detection memory and applies the resulting memory map to that device's
 * configuration. Once the map has been applied, it answers with a ConfigurationAppliedReply that
 * names the device.
 */
using System;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;

namespace Dalvato.Go.DataAcquisition.Engine.Requests {
  public class ClientConfigurationRequest : ClientDetectionRequest<DeviceOldWay> {
    public ClientConfigurationRequest(DeviceOldWay device)
      : base(device) {
    }
    protected override string OperationDescription {
      get {
        return (Conversion.EmbeddedStringTable.ReadString(4954));
      }
    }
    protected override Dalvato.Go.DataAcquisition.Engine.Requests.Replies.DamReply ManageMemoryMap(MemoryMap memoryMap) {
      // The map is applied before the reply is built, so whoever receives the reply sees a device
      // that is already configured.
      ParentDevice.ApplyMemoryMap(memoryMap);
      return (new Conversion.ConfigurationAppliedReply(this.ParentNetworkInterface, ParentDevice));
    }
    protected override System.String ExtraToString() {
      return (Conversion.EmbeddedStringTable.ReadString(4016) + OperationDescription);
    }
  }
}
