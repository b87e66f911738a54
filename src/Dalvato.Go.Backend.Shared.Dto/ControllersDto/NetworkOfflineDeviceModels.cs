/*
 * Lists offline interfaces as id and name pairs, together with the device models and tooltips
 * offered for them.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.Offline;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class NetworkOfflineDeviceModels
    {
        public List<IdNameDto<int, string>> InterfaceList { get; set; }
        public List<DeviceModelDto> DeviceModelList { get; set; }
        public List<string> TooltipList { get; set; }
    }
}
