using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Backend.Api.Mappers.Lean
{
    /// <summary>
    /// Helper class to map primitive values.
    /// </summary>
    static internal class LeanPrimitiveMapper
    {        
        /// <summary>
        /// Maps the device identification status to a lean string.
        /// </summary>
        /// <param name="status">The device identification status.</param>
        /// <returns>String representation.</returns>
        public static string Map(this DeviceIdentificationStatus status)
        {
            // Any status not listed, including values outside the enum, maps to "none".
            switch (status)
            {
                case Constants.Enums.DeviceIdentificationStatus.NoLink:
                    return "noLink";

                case Constants.Enums.DeviceIdentificationStatus.Match:
                    return "match";

                case Constants.Enums.DeviceIdentificationStatus.Mismatch:
                    return "mismatch";

                case Constants.Enums.DeviceIdentificationStatus.PartialMatch:
                    return "partialMatch";

                case Constants.Enums.DeviceIdentificationStatus.Idle:
                    return "idle";

                default:
                    return "none";
            }
        }
        
    }
}
