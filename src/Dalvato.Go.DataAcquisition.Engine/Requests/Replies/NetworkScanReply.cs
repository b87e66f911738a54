/*
 * Reports progress for one scanned address to the network interface. It announces a found device
 * at the given coordinates only when the flag passed in says so.
 */
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

namespace Dalvato.Go.DataAcquisition.Engine.Requests.Replies
{
    internal class NetworkScanReply : DeviceDamReply
    {
        NetworkCoordinates _networkCoordinates;
        bool _fireEvent;

        public NetworkScanReply(NetworkInterface parentNetworkInterface, Device parentDevice, NetworkCoordinates networkCoordinates, bool fireEvent)
            : base(parentNetworkInterface, parentDevice)
        {
            _networkCoordinates = networkCoordinates;
            _fireEvent = fireEvent;
        }

        #region Overrides
        public override void Apply()
        {
            // Progress is updated for every scanned address, whether or not a device was found.
            ParentNetworkInterface.OnScanProgressUpdate();
            if (_fireEvent)
            {
                ParentNetworkInterface.OnDeviceFound(ParentDevice, _networkCoordinates);
            }
        }
        #endregion
    }
}
