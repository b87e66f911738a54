using System;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Requests;

namespace Dalvato.Go.DataAcquisition.Engine.Operations
{
    /// <summary>
    /// Reads the resources of a device once, at once: the values go to the blackboard, and
    /// GotReply gives the reply of the reading.
    /// </summary>
    internal class ReadResourcesOperationHandler : OperationHandler, IDeviceReadResourcesOperationHandler
    {
        public ReadResourcesOperationHandler(int userLevel, Device parentDevice)
            : base(0, parentDevice)
        {
            UserLevel = userLevel;
        }

        public int UserLevel { get; }

        public event EventHandler<EventArgs<ICompletable>> GotReply;

        public bool Execute()
        {
            if (ParentDevice?.ParentNetworkInterface == null)
            {
                return false;
            }

            var request = new ReadResourcesRequest(ParentDevice, PriorityQueueLevel.InstantAction);
            request.Completed += (sender, e) => GotReply?.Invoke(this, new EventArgs<ICompletable>(e.Value));
            ParentDevice.AddInstantRequest(request);
            return true;
        }
    }
}
