using Dalvato.Go.DataAcquisition.Engine.DataModels;

namespace Dalvato.Go.DataAcquisition.Engine.Requests.Replies
{
    /// <summary>
    /// Values read from a device, written to the module's blackboard when applied.
    /// </summary>
    public class UpdateBlackboardReply : DeviceDamReply
    {
        public UpdateBlackboardReply(NetworkInterface parentNetworkInterface, Device parentDevice, ResourceDataValueList values)
            : base(parentNetworkInterface, parentDevice)
        {
            Values = values;
        }

        public ResourceDataValueList Values { get; }

        public override void Apply()
        {
            if (Values != null)
            {
                ParentNetworkInterface.UpdateBlackboard(Values);
            }
        }
    }

    /// <summary>
    /// The end of an automatic acquisition loop: the interface counts it and plans the next one.
    /// </summary>
    internal class AutoAcquisitionLoopReply : DamReply
    {
        public AutoAcquisitionLoopReply(NetworkInterface parentNetworkInterface, AutoAcquisitionPlannerRequest planner, uint loopTimeMilliseconds)
            : base(parentNetworkInterface)
        {
            Planner = planner;
            LoopTimeMilliseconds = loopTimeMilliseconds;
        }

        public AutoAcquisitionPlannerRequest Planner { get; }

        public uint LoopTimeMilliseconds { get; }

        public override void Apply()
        {
            ParentNetworkInterface.OnAutoAcquisitionLoopCompleted(Planner, LoopTimeMilliseconds);
        }
    }
}
