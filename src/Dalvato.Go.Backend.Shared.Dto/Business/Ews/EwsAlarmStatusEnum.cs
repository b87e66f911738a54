/*
 * Five alarm statuses numbered from 0, so Normal is the default.
 */
namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    public enum EwsAlarmStatusEnum
    {
        Normal,
        Active,
        Acknowledged,
        Reset,
        Disabled
    }
}
