using Dalvato.Go.DataAcquisition.Engine;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;

namespace Conversion
{
    /// <summary>
    /// The resources of a detected device have been read: the interface tells it is found with
    /// its resources.
    /// </summary>
    internal class ConfigurationAppliedReply : DeviceDamReply
    {
        public ConfigurationAppliedReply(NetworkInterface parentNetworkInterface, Device parentDevice)
            : base(parentNetworkInterface, parentDevice)
        {
        }

        public override void Apply()
        {
            ParentNetworkInterface.OnResourcesFound(ParentDevice);
        }
    }
}
