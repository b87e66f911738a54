/*
 * Offline scan results, ordered from device not found to all enabled resources matched.
 */
namespace Dalvato.Go.Constants.Enums
{
    public enum DeviceStateAfterOfflineScan
    {
        DeviceNotFound = 0,
        DeviceFoundAndNoneOfEnabledResourcesMatched = 1,
        DeviceFoundAndSomeOfEnabledResourceMatched = 2,
        DeviceFoundAndAllOfEnabledResourcesMatched = 3
    }
}
