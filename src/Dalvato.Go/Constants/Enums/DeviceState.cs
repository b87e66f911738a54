/*
 * Device states, from Unchanged to Unknown; None is the zero default.
 */
namespace Dalvato.Go.Constants.Enums
{
    public enum DeviceState
    {
        None = 0,
        Unchanged = 1,
        Replaced = 2,
        New = 3,
        NotDetected = 4,
        NotSupported = 5,
        Unknown = 6
    }
}
