using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
    /// <summary>
    /// The acquisition of a device whose driver has a pre-acquisition program: first the
    /// addresses the program reads, then the program runs on them, then the resources are read.
    /// </summary>
    internal class TwoStepsReadResourceRequest : DeviceRequest<Device>
    {
        private readonly EProgram _program;
        private ReadMemoryMapRequest _programRead;
        private ReadResourcesRequest _resourcesRead;

        public TwoStepsReadResourceRequest(Device device, EProgram program)
            : base(device)
        {
            _program = program;
        }

        protected override void CustomizedStartProcessing()
        {
            var addresses = new MemoryAddressCollection();
            _program.AddAddresses(addresses);
            _programRead = new ReadMemoryMapRequest(ParentDevice, addresses, new MemoryMap(), PriorityQueueLevel.BackgroundRead);
            _programRead.ReadingComplete += (sender, e) =>
            {
                EWorkspace workspace = ParentDevice.GlobalWorkspace;
                workspace.MemoryMap = e.MemoryMap;
                _program.Run(workspace, AllowFieldAccess.No);
                _resourcesRead = new ReadResourcesRequest(ParentDevice, PriorityQueueLevel.BackgroundRead);
                ParentNetworkInterface.SendDamRequest(_resourcesRead);
            };
            ParentNetworkInterface.SendDamRequest(_programRead);
        }

        protected override DamReply FinalizeAndGetReply()
        {
            return _resourcesRead != null && _resourcesRead.IsExecutionCompleted ? new EmptyDamReply(ParentNetworkInterface) : null;
        }

        protected override void CustomizedKill()
        {
            _programRead?.Kill();
            _resourcesRead?.Kill();
        }
    }
}
