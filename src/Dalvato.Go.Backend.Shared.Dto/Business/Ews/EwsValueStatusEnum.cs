/*
 * Five value statuses numbered from 0; Good is the default and Error is 4.
 */
namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    public enum EwsValueStatusEnum
    {
        Good,
        Uncertain,
        Forced,
        Offline,
        Error
    }
}
