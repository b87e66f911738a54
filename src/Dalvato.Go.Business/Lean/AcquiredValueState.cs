/*
 * State of an acquired value, from Ok through NoLink to Error.
 */
namespace Dalvato.Go.Business.Lean
{
    public enum AcquiredValueState
    {
        Ok,
        Unknown,
        NoLink,
        Error
    }
}
