/*
 * Base for requests that read a device's parameters through the multi-address machinery. The
 * addresses come from the parameter collection held in _parameters rather than from the driver
 * that is passed in.
 */
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;

using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;

namespace Dalvato.Go.DataAcquisition.Engine.Requests {
  public abstract class ReadParametersRequest<T> : MultiAddressRequest<T> where T : Device {
    /// <summary>
    /// Nothing in this class assigns this field. Whatever derived code stores here before addresses
    /// are requested decides what gets read.
    /// </summary>
    protected Dalvato.Go.DataAcquisition.Engine.DataModels.DataModelCollection _parameters;
    public ReadParametersRequest(T device,
        Dalvato.Go.DataAcquisition.Common.PriorityQueueLevel priorityLevel)
      : base(device, priorityLevel) {
    }
    protected override Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryAddressCollection ProvideAddresses(Dalvato.Go.DataAcquisition.Engine.Drivers.Driver driver) {
      // The driver argument is ignored, and the static lookup works only from the parameter
      // collection.
      return (Dalvato.Go.DataAcquisition.Engine.Drivers.Driver.GetParameterAddresses(_parameters));
    }
  }
}
