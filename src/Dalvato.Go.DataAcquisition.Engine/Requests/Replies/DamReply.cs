namespace Dalvato.Go.DataAcquisition.Engine.Requests.Replies
{
    /// <summary>
    /// What a request hands back to its interface's engine; the engine applies it (Apply) on its
    /// own thread. IsExecutionComplete false keeps the request on the engine for more replies.
    /// </summary>
    public abstract class DamReply : Dalvato.Go.DataAcquisition.Common.Interfaces.ICompletable
    {
        protected DamReply(NetworkInterface parentNetworkInterface)
        {
            ParentNetworkInterface = parentNetworkInterface;
        }

        public NetworkInterface ParentNetworkInterface { get; }

        public virtual bool IsExecutionComplete => true;

        public abstract void Apply();
    }

    /// <summary>
    /// A reply that only ends its request.
    /// </summary>
    public class EmptyDamReply : DamReply
    {
        public EmptyDamReply(NetworkInterface parentNetworkInterface) : base(parentNetworkInterface)
        {
        }

        public override void Apply()
        {
        }
    }

    /// <summary>
    /// A reply about one device of the interface.
    /// </summary>
    public abstract class DeviceDamReply : DamReply
    {
        protected DeviceDamReply(NetworkInterface parentNetworkInterface, Device parentDevice) : base(parentNetworkInterface)
        {
            ParentDevice = parentDevice;
        }

        public Device ParentDevice { get; }
    }
}
