using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.DataAcquisition.Common.NewInterfaces;

namespace Dalvato.Go.Supervisor
{
    /// <summary>
    /// The resources and commands of a device that the runtime asks data acquisition to acquire
    /// by itself.
    /// </summary>
    internal sealed class DemandDeviceAutoAcquisition : INewDaDemandDeviceAutoAcquisition
    {
        public DemandDeviceAutoAcquisition(IEnumerable<ResourceId> resources, IEnumerable<ResourceId> commands)
        {
            Resources = resources.ToList();
            Commands = commands.ToList();
        }

        public IReadOnlyCollection<ResourceId> Resources { get; }

        public IReadOnlyCollection<ResourceId> Commands { get; }
    }
}
