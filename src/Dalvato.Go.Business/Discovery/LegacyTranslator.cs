using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Business.Discovery
{
    /// <summary>
    /// Translates a discovery comparison status into the states the network grid shows for networks and devices.
    /// </summary>
    public static class LegacyTranslator
    {
        public static PhysicalNetworkStatus GetPhysicalNetworkStatus(ComparisonStatus status, IGeneralNetwork network)
        {
            switch (status)
            {
                case ComparisonStatus.None:
                    return PhysicalNetworkStatus.None;
                case ComparisonStatus.New:
                    return PhysicalNetworkStatus.New;
                case ComparisonStatus.NotDetected:
                    return PhysicalNetworkStatus.NoLink;
                default:
                    // A network found again is available while its interface and fieldbus are up.
                    return (network.NetworkInterfaceStatus & NetworkInterfaceStatus.SystemOK) == NetworkInterfaceStatus.SystemOK ? PhysicalNetworkStatus.Available : PhysicalNetworkStatus.NoLink;
            }
        }

        public static DeviceState GetDeviceState(ComparisonStatus status, PhysicalDevice device)
        {
            switch (status)
            {
                case ComparisonStatus.None:
                    return DeviceState.None;
                case ComparisonStatus.NotDetected:
                    return DeviceState.NotDetected;
                case ComparisonStatus.DiscoConflict:
                    return DeviceState.Unknown;
            }
            // A detected device without a driver is not supported by the configuration.
            if (device.HasNoDriver)
                return DeviceState.NotSupported;
            return status == ComparisonStatus.New ? DeviceState.New : status == ComparisonStatus.Changed ? DeviceState.Replaced : DeviceState.Unchanged;
        }
    }
}
