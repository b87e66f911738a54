/*
 * Base for requests that read a device's client-detection memory at configuration-action priority.
 * For any driver, the addresses to read are the union of its resource, network-command and RVD
 * detection addresses. The memory map that comes back is passed unchanged to the subclass's
 * ManageMemoryMap.
 */
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;

namespace Dalvato.Go.DataAcquisition.Engine.Requests {
  public abstract class ClientDetectionRequest<T> : MultiAddressRequest<T> where T : Device {
    protected abstract Dalvato.Go.DataAcquisition.Engine.Requests.Replies.DamReply ManageMemoryMap(MemoryMap memoryMap);
    public ClientDetectionRequest(T device)
      : base(device, Dalvato.Go.DataAcquisition.Common.PriorityQueueLevel.ConfigurationAction) {
    }
    protected override Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryAddressCollection ProvideAddresses(Dalvato.Go.DataAcquisition.Engine.Drivers.Driver driver) {
      Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryAddressCollection addresses = new MemoryAddressCollection();
      // All three getters add into the same collection, so one request covers every detection
      // area.
      driver.GetResourceDetectionAddresses(addresses);
      driver.GetNetworkCommandsDetectionAddresses(addresses);
      driver.GetRVDDetectionAddresses(addresses);
      return (addresses);
    }
    protected override Dalvato.Go.DataAcquisition.Engine.Requests.Replies.DamReply MultiAddressRequestFinalizer(MemoryMap map) {
      return(ManageMemoryMap(map));
    }
  }
}
