/*
 * Wraps interface coordinates as a single string, with no JSON key mapping.
 */
namespace Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Ids
{
    public class InterfaceCoordinatesDto
    {
        public string InterfaceCoordinatesString { get; set; }
    }
}
