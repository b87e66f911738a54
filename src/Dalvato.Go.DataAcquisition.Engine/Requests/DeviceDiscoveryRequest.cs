/*
 * Finishes a device detection by wrapping its result in a NetworkScanReply. The reply's last
 * argument is true only when a device was detected and the parent network interface reports it as
 * new.
 */
using System.Collections.Generic;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;
using Conversion;

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
    public class DeviceDiscoveryRequest : DeviceDetectionRequest
    {
        /////////////////////
        // CONSTRUCTOR WORK

        public DeviceDiscoveryRequest(NetworkInterface parentNetworkInterface, IList<Driver> driversList, NetworkCoordinates networkCoordinates, uint? overruledTimeout) : base(parentNetworkInterface, driversList, networkCoordinates, overruledTimeout)
        {
        }
        
        ////////////
        // METHODS

        protected override DamReply SpecializedFinalize(DeviceOldWay newDetectedDevice)
        {
            // Starts as true, but with no detected device the final expression is still false
            // because of the null check.
            bool isNewDevice = true;

            if (newDetectedDevice != null)
            {
                isNewDevice = this.ParentNetworkInterface.IsNewDevice(newDetectedDevice);
            }

            // Example: a detected device the interface already knows gives false, an unknown one
            // gives true, and no device gives false.
            return new NetworkScanReply(this.ParentNetworkInterface, newDetectedDevice, this.NetworkCoordinates, newDetectedDevice != null && isNewDevice);
        }
    }
}
