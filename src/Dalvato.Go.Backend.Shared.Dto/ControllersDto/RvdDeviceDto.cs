/*
 * Lists compact devices for Rvd and carries the selected device and its description separately.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class RvdDeviceDto
    {
        public List<CompactDeviceDto> Devices { get; set; }
        public CompactDeviceDto SelectedDevice { get; set; }
        public string SelectedDeviceDescription { get; set; }
    }
}
