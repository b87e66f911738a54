/*
 * Relay contact at rest: NormallyClosed is 0 and NormallyOpened is 1.
 */
namespace Dalvato.Go.Constants.Enums
{
    public enum RelayBehavior
    {
        NormallyClosed,
        NormallyOpened
    }
}
