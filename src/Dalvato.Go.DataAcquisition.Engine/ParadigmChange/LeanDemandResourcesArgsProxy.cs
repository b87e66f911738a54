using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.DataAcquisition.Common.NewInterfaces;

namespace Dalvato.Go.DataAcquisition.Engine.ParadigmChange
{
    /// <summary>
    /// The acquisition a lean template asks for: its resources and its commands.
    /// </summary>
    internal class LeanDemandResourcesArgsProxy : INewDaDemandDeviceAutoAcquisition
    {
        public LeanDemandResourcesArgsProxy(INewDaDriverToLeanDeviceTemplateInfo theTemplateInfo)
        {
            Resources = (theTemplateInfo.Resources ?? Enumerable.Empty<INewDaDriverToLeanResourceTemplateInfo>()).Select(resource => resource.Id).ToList();
            Commands = (theTemplateInfo.Commands ?? Enumerable.Empty<INewDaDriverToLeanCommandTemplateInfo>()).Select(command => command.Id).ToList();
        }

        public IReadOnlyCollection<ResourceId> Resources { get; }

        public IReadOnlyCollection<ResourceId> Commands { get; }
    }

    /// <summary>
    /// A driver file of the driver folder with the model it serves, and whether it collides with
    /// another driver of the model or serves no model.
    /// </summary>
    internal class ModelToDriverStatus : INewDaModelToDriverStatus
    {
        public ModelToDriverStatus(string fileName, INewDaModelIdentification model, bool withCollision, bool withoutModel)
        {
            FileName = fileName;
            Model = model;
            IsColliding = withCollision;
            IsAbandoned = withoutModel;
        }

        public string FileName { get; }

        public INewDaModelIdentification Model { get; }

        public bool IsColliding { get; }

        public bool IsAbandoned { get; }
    }
}
