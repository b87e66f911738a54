/*
 * Write request listing the target device ids and a string value keyed by label.
 */
using System.Collections.Generic;
namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
  public class DeviceParamterMultiDeviceWriteReqDto
  {
    public List<string> SelectedDeviceIds { get; set; }
    public Dictionary<string, string> LabelAndValueDictionary { get; set; }
  }
}
