/*
 * Turns ResourceCoordinates into a DTO of strings: the full coordinates, the resource id twice,
 * and the device and interface coordinates.
 */
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Backend.Api.Mappers.BusinessObjects.Ids
{
    public class ResourceCoordinatesMapper
    {
        #region **** MapToDto() methods *****************************************

        public ResourceCoordinatesDto MapToDto(ResourceCoordinates x)
        {
            return new ResourceCoordinatesDto
            {
                ResourceCoordinatesString = x.ToString(),
                ResourceId = x.ResourceId.ToString(),
                ResourceIdForWeb = x.ResourceId.ToString().Replace(':', '_'),
                DeviceCoordinatesString = x.DeviceCoordinates.ToString(),
                InterfaceCoordinatesString = x.InterfaceCoordinates.ToString()
            };
        }

        #endregion **** MapToDto() methods **************************************
    }
}
