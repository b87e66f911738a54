/*
 * Five resource kinds numbered from 0; None is the default and Status is 4.
 */
namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    public enum EwsResourceKind
    {
        None,
        Alarm,
        Analog,
        Digital,
        Status,
    }
}
