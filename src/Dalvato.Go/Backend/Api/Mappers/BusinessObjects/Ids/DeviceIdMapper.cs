using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Backend.Api.Mappers.BusinessObjects.Ids
{
    /// <summary>
    /// Turns a device id into its text form for the API.
    /// </summary>
    public class DeviceIdMapper
    {
        public DeviceIdDto MapToDto(DeviceId x)
        {
            return new DeviceIdDto
            {
                IdString = x.ToString()
            };
        }
    }
}
