using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Backend.Api.Mappers.BusinessObjects.Ids
{
    /// <summary>
    /// Turns interface coordinates into their text form for the API.
    /// </summary>
    public class InterfaceCoordinatesMapper
    {
        public InterfaceCoordinatesDto MapToDto(InterfaceCoordinates x)
        {
            return new InterfaceCoordinatesDto
            {
                InterfaceCoordinatesString = x.ToString()
            };
        }
    }
}
