/*
 * Physical network states: available, new or no link; None is zero.
 */
namespace Dalvato.Go.Constants.Enums
{
    public enum PhysicalNetworkStatus
    {
        None = 0,
        Available = 1,
        New = 2,
        NoLink = 3
    }
}
