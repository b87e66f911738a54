/*
 * Identifies a resource by id, web id and coordinate strings for itself, its device and its
 * interface. Its JSON keys are singular (devCoord, ifCoord), unlike the plural devCoords and
 * ifCoords of DeviceCoordinatesDto.
 */
using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Ids
{
    public class ResourceCoordinatesDto
    {
        [JsonProperty("id")] public string ResourceId { get; set; }
        [JsonProperty("webid")] public string ResourceIdForWeb { get; set; }
        [JsonProperty("resCoord")] public string ResourceCoordinatesString { get; set; }
        [JsonProperty("devCoord")] public string DeviceCoordinatesString { get; set; }
        [JsonProperty("ifCoord")] public string InterfaceCoordinatesString { get; set; }
    }
}
