/*
 * Wraps a single NetworkGridSiteDto as the Site of a response.
 */
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
  public class DeviceParamterMultiDeviceWriteRespDto
  {
    public NetworkGridSiteDto Site { get; set; }
  }
}
