/*
 * Wraps a device identifier held as a string.
 */
namespace Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Ids
{
    public class DeviceIdDto
    {
        public string IdString { get; set; }
    }
}
