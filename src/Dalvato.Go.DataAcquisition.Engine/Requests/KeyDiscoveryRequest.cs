using System;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
    /// <summary>
    /// Polls the interface key of an interface. The interfaces driven here (Modbus TCP) carry no
    /// key, so nothing is sent on the bus: the request ends at its first turn and tells so.
    /// </summary>
    internal class KeyDiscoveryRequest : DamRequest
    {
        public KeyDiscoveryRequest(NetworkInterface parentNetworkInterface)
            : base(parentNetworkInterface)
        {
        }

        public event EventHandler DiscoveryComplete;

        protected override DamReply FinalizeAndGetReply()
        {
            DiscoveryComplete?.Invoke(this, EventArgs.Empty);
            return new EmptyDamReply(ParentNetworkInterface);
        }

        protected override void CustomizedKill()
        {
        }
    }
}
