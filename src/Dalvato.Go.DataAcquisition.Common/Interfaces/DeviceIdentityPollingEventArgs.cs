/*
 * Device event arguments that add two optional values, Mask and Poly, carried alongside the device
 * and its network coordinates.
 */
namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    public class DeviceIdentityPollingEventArgs : DeviceEventArgs
    {
        public DeviceIdentityPollingEventArgs(IDaDevice device, uint networkCoordinates, uint? mask, uint? poly)
            : base(device, networkCoordinates)
        {
            Mask = mask;
            Poly = poly;
        }

        public uint? Mask { get; set; }
        public uint? Poly { get; set; }
    }
}
