using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Supervisor.LogicalParts
{
    /// <summary>
    /// Gives the runtime the producer of a virtual resource's values.
    /// </summary>
    public interface ILogicalProducerProvider
    {
        /// <summary>
        /// The producer of the resource's values; null when none applies.
        /// </summary>
        LogicalValueProducer GetLogicalValueProducer(DeviceCoordinates deviceCoordinates, LeanResourceDescriptor resource);
    }
}
