/*
 * Once the device scan has finished, tells the network interface that the scan is over.
 */
using Dalvato.Go.DataAcquisition.Common;

namespace Dalvato.Go.DataAcquisition.Engine.Requests.Replies
{
    internal class NetworkScanBuilderReply : DamReply
    {
        public NetworkScanBuilderReply(NetworkInterface parentNetworkInterface)
            : base(parentNetworkInterface)
        {
        }

        public override void Apply()
        {
            ParentNetworkInterface.OnScanForDevicesTerminated();
        }
    }
}
