/*
 * Alarm life states stored in a signed byte; Unknown is the zero default.
 */
namespace Dalvato.Go.BusinessObjects
{
    public enum AlarmInternalState : sbyte
    {
        Unknown = 0,
        Sleeping = 1,
        Suppressed = 2,
        Active = 3,
        Confirmed = 4
    }
}
