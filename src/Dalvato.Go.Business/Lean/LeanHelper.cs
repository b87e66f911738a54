/*
 * Converts between network and device protocol values; DirectSerial is the only value mapped
 * across, and every other value becomes None.
 */
using System.Collections.Concurrent;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Business.Lean
{
    public static class LeanHelper
    {
        public static DeviceProtocol ToDevice(this NetworkProtocol network)
        { 
            switch (network)
            {
                case NetworkProtocol.DirectSerial:
                    return DeviceProtocol.DirectSerial;
                default:
                    return DeviceProtocol.None;
            }
        }

        public static NetworkProtocol ToNetwork(this DeviceProtocol device)
        { 
            switch (device)
            {
                case DeviceProtocol.DirectSerial:
                    return NetworkProtocol.DirectSerial;
                default:
                    return NetworkProtocol.None;
            }
        }
    }
}
