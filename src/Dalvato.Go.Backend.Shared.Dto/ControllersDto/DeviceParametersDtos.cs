using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;
using Dalvato.Go.Backend.Shared.Dto.Business.Parameters;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    /// <summary>
    /// Opens (or resumes) the parameter session of a device (tools-parameters/device).
    /// </summary>
    public class DeviceParametersSessionRequestDto
    {
        public DeviceParametersSessionCoordinatesDto SessionCoordinates { get; set; }
    }

    /// <summary>
    /// A device's parameter session: its parameters, the devices that may be chosen instead, the
    /// commands the filter area offers and the filter popups' data.
    /// </summary>
    public class DeviceParametersSessionDto
    {
        public DeviceParametersSessionCoordinatesDto SessionCoordinates { get; set; }

        public List<DeviceParameterAbstractInstanceDto> Parameters { get; set; }

        public CompactDeviceDto SelectedDevice { get; set; }

        public List<CompactDeviceDto> Devices { get; set; }

        public NetworkFilterCommandsDto NetworkFilterCommands { get; set; }

        public NetworkFilterSingleDeviceCommandsDto NetworkFilterSingleDeviceCommands { get; set; }

        public SubsidiaryAndAdaptiveFilterPopupDto FilterPopup { get; set; }
    }

    /// <summary>
    /// Parameter values to write, by parameter index.
    /// </summary>
    public class DeviceParametersWriteDto
    {
        public DeviceParametersSessionCoordinatesDto SessionCoordinates { get; set; }

        public List<IdNameDto<int, string>> ParameterIndexAndValues { get; set; }
    }

    /// <summary>
    /// The parameters after a write, with each one's last write result.
    /// </summary>
    public class DeviceParametersWriteResponseDto
    {
        public List<DeviceParameterAbstractInstanceDto> Parameters { get; set; }
    }

    /// <summary>
    /// The parameters, by index, to export to a map (.dat) file.
    /// </summary>
    public class DeviceParametersExportDatDto
    {
        public DeviceParametersSessionCoordinatesDto SessionCoordinates { get; set; }

        public List<int> ParameterIndexesToExport { get; set; }
    }

    /// <summary>
    /// The values a loaded map (.dat) file gives, by parameter index.
    /// </summary>
    public class DeviceParametersLoadDatRespDto
    {
        public List<IdNameDto<int, string>> ParameterIndexAndUserValueLoaded { get; set; }
    }
}
