/*
 * Outcome of matching a device to a driver. Each value's Description holds text that explains it,
 * and 0 is the not-available default.
 */
using System.ComponentModel;

namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Driver indentification enumeration
    /// </summary>
    public enum DriverInfo
    {
        [Description("Driver not available - Layout informations are not compatibile with this device driver")]
        NotAvailable = 0,

        [Description("Driver not available - No device driver found for this device")]
        DriverNotFound = 1,

        [Description("Driver OK - Driver has been successfully identifed on device")]
        DriverFound = 2
    }
}
