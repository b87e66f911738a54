/*
 * Extension method that turns NewDaAPIResultDetails values into lowercase readable phrases.
 */
namespace Dalvato.Go.DataAcquisition.Common.NewInterfaces
{
    public static class NewDaApiResultDetailsHelper
    {
        /// <summary>
        /// Each listed value maps to a fixed phrase; any other value, such as one cast from an
        /// unlisted integer, falls to the default branch and is reported with its numeric value, so
        /// a value of 42 yields "&lt;undefined #42&gt;". An enum member added later shows up that
        /// way until it gets its own case here.
        /// </summary>
        public static string GetName(this NewDaAPIResultDetails detail)
        {
            switch(detail)
            {
                case NewDaAPIResultDetails.Ok: return "ok";
                case NewDaAPIResultDetails.NullArgumentNotAllowed: return "null argument not allowed";
                case NewDaAPIResultDetails.DriverNotFoundForThisModel: return "driver not found for this model";
                case NewDaAPIResultDetails.NetworkAddressOutOfRange: return "network address out of range";
                case NewDaAPIResultDetails.DriverIssue: return "driver issue";
                case NewDaAPIResultDetails.ForbiddenMixedUseOfOldAndNewDevices: return "forbidden mixed use of old and new devices";
                case NewDaAPIResultDetails.ResourceIdWasFoundInBothResourcesAndParameters: return "resource ID was found both in resources and parameters";
                case NewDaAPIResultDetails.ResourceIdNotFound: return "resource ID not found";
                case NewDaAPIResultDetails.DeviceNotFound: return "device not found";
                case NewDaAPIResultDetails.DeviceAlreadyInUse: return "device already in use";
                case NewDaAPIResultDetails.IncompatibleProtocol: return "incompatible protocol";
                default: return $"<undefined #{(int)detail}>";
            }
        }
    }
}
