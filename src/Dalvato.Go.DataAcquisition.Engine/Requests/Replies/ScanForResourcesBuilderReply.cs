/*
 * Once the resource scan has finished, tells the network interface that the scan is over.
 */
using Dalvato.Go.DataAcquisition.Common;

namespace Dalvato.Go.DataAcquisition.Engine.Requests.Replies
{
    internal class ScanForResourcesBuilderReply : DamReply
    {
        public ScanForResourcesBuilderReply(NetworkInterface parentNetworkInterface) : base(parentNetworkInterface)
        {
        }

        #region Overrides
        public override void Apply()
        {
            ParentNetworkInterface.OnScanForResourcesTerminated();
        }
        #endregion
    }
}
