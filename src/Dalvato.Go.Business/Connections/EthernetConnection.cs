namespace Dalvato.Go.Business.Connections
{
    /// <summary>
    /// Always-on link: connecting and status are constant, and disconnecting only releases routes.
    /// </summary>
    public class EthernetConnection : ConnectionCore
    {
        public override bool Connect()
        {
            // TCP no etherent needed, finto connesso, sempre connesso :|
            return true;
        }

        public override bool Disconnect(bool isDelayed)
        {
            // Routes are still released so addresses do not stay locked to the adapter after a
            // disconnect.
            DeRouteAll();
            // TCP you can't disconnect from the ether... i'll do nothing
            return true;
        }

        protected override bool GetConnectionStatus()
        {
            // Clearly the ether is always there
            return true;
        }

        protected override int SpecializedProbeFieldStrength()
        {
            return 0;
        }
    }
}
