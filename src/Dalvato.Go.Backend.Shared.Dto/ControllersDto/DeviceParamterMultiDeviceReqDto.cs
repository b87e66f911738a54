/*
 * Asks for device parameters over several devices. LabelsToUpdate may be null.
 */
using System.Collections.Generic;
namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
  public class DeviceParameterMultiDeviceReqDto
  {
    public bool All { get; set; }

    public string DeviceCoordinates { get; set; }

    public List<string>? LabelsToUpdate { get; set; }
  }
}
