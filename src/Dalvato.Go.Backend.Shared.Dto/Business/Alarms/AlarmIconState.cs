/*
 * Names four alarm icon states; None, value 0, is the default.
 */
namespace Dalvato.Go.Backend.Shared.Dto.Business.Alarms
{
    public enum AlarmIconState
    {
        None,
        Active,
        Suppressed,
        Ended
    }
}
