/*
 * Reads a device's resource memory and turns it into a blackboard update. The resources handler is
 * taken from the device when the request is built. That handler supplies the addresses to read and
 * later converts the returned memory map into resource values. The finalizer then wraps those
 * values in an UpdateBlackboardReply for the device. Priority defaults to InstantAction unless a
 * level is passed in.
 */
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.Operations;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;

namespace Dalvato.Go.DataAcquisition.Engine.Requests {
  public class ReadResourcesRequest : MultiAddressRequest<Device> {
    private readonly Dalvato.Go.DataAcquisition.Engine.Operations.ResourcesHandler _resourcesHandler;
    public ReadResourcesRequest(Device device)
      : base(device, Dalvato.Go.DataAcquisition.Common.PriorityQueueLevel.InstantAction) {
      // The handler is captured once here, so later reads and the conversion use the handler the
      // device had at construction.
      _resourcesHandler = device.ResourcesHandler;
    }
    public ReadResourcesRequest(Device device, Dalvato.Go.DataAcquisition.Common.PriorityQueueLevel priorityQueueLevel)
      : base(device, priorityQueueLevel) {
      _resourcesHandler = device.ResourcesHandler;
    }
    protected override string OperationDescription {
      get {
        return (Conversion.EmbeddedStringTable.ReadString(4927));
      }
    }
    protected override Dalvato.Go.DataAcquisition.Engine.Requests.Replies.DamReply MultiAddressRequestFinalizer(MemoryMap map) {
      Dalvato.Go.DataAcquisition.Engine.DataModels.ResourceDataValueList list = _resourcesHandler.GetResourceValues(map);
      return (new Dalvato.Go.DataAcquisition.Engine.Requests.Replies.UpdateBlackboardReply(this.ParentNetworkInterface, ParentDevice, list));
    }
    protected override Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryAddressCollection ProvideAddresses(Dalvato.Go.DataAcquisition.Engine.Drivers.Driver driver) {
      // The addresses come from the captured handler, whatever driver is passed in.
      return (_resourcesHandler.MemoryAddresses);
    }
  }
}
