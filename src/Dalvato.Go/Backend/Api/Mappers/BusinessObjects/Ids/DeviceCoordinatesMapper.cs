/*
 * Turns a DeviceCoordinates domain object into a DTO holding text forms of the device and its
 * interface coordinates.
 */
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Backend.Api.Mappers.BusinessObjects.Ids
{
    public class DeviceCoordinatesMapper
    {
        #region **** MapToDto() methods *****************************************

        /// <summary>
        /// Both strings come from the domain objects' ToString, so the DTO format follows theirs; a
        /// null argument throws.
        /// </summary>
        public DeviceCoordinatesDto MapToDto(DeviceCoordinates x)
        {
            return new DeviceCoordinatesDto
            {
                DeviceCoordinatesString = x.ToString(),
                InterfaceCoordinatesString = x.InterfaceCoordinates.ToString()
            };
        }

        #endregion **** MapToDTO() methods ***************************************
    }
}
