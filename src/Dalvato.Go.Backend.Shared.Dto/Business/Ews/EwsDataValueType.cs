/*
 * Six value types numbered 0 to 5; Datetime, being 0, is the default.
 */
namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    public enum EwsDataValueType
    {
        Datetime,
        Boolean,
        String,
        Double,
        Long,
        Integer
    }
}
