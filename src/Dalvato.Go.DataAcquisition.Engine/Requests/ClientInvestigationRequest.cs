using System;
using System.Collections.Generic;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.DataAcquisition.Common.NewInterfaces;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
    /// <summary>
    /// Finds which resources and network commands a registered device really has: its detection
    /// addresses are read and the driver's existence conditions solved on them. The token gets
    /// the resources (with their unit and decimals) and the commands, and is then complete.
    /// </summary>
    internal class ClientInvestigationRequest : ClientDetectionRequest<DeviceNewWay>
    {
        private readonly ResourceIdentificationToken _token;

        public ClientInvestigationRequest(DeviceNewWay device, ResourceIdentificationToken token)
            : base(device)
        {
            _token = token;
        }

        protected override DamReply ManageMemoryMap(MemoryMap memoryMap)
        {
            EWorkspace workspace = ParentDevice.GlobalWorkspace;
            workspace.MemoryMap = memoryMap;

            var resources = new Dictionary<ResourceId, ResourceIdentificationInfo>();
            bool resourcesOk = ParentDevice.Driver.ExtractResources(out DataModelCollection resourceModels, workspace);
            foreach (IdCoreModel model in resourceModels.Values)
            {
                if (model is ResourceDataModel resource && resource.ResourceId != null && !resources.ContainsKey(resource.ResourceId))
                {
                    resources.Add(resource.ResourceId, new ResourceIdentificationInfo(resource.MeasurementUnit, resource.DecimalPosition));
                }
            }

            var commands = new HashSet<ResourceId>();
            bool commandsOk = ParentDevice.Driver.ExtractNetworkCommands(out DataModelCollection commandModels, workspace);
            foreach (IdCoreModel model in commandModels.Values)
            {
                if (model.ResourceId != null)
                {
                    commands.Add(model.ResourceId);
                }
            }

            _token.Resources = resources;
            _token.NetworkCommands = commands;
            _token.HasErrors = ReadingFailed || !resourcesOk || !commandsOk;
            _token.CompletionTime = DateTime.Now;
            _token.IsComplete = true;
            return new EmptyDamReply(ParentNetworkInterface);
        }
    }
}
