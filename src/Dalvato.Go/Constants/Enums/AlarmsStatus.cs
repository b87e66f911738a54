/*
 * Alarm states; None and Sleeping are negative, and Ended is zero, the default.
 */
namespace Dalvato.Go.Constants.Enums
{
    public enum AlarmsStatus
    {
        None = -2,
        Sleeping = -1,
        Ended = 0,
        Confirmed = 1,
        Active = 2
    }
}
