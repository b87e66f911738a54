/*
 * Pairs device and interface coordinate strings, serialized by Newtonsoft.Json under the short
 * keys devCoords and ifCoords.
 */
using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Ids
{
    public class DeviceCoordinatesDto
    {
        [JsonProperty("devCoords")] public string DeviceCoordinatesString { get; set; }
        [JsonProperty("ifCoords")] public string InterfaceCoordinatesString { get; set; }
    }
}
