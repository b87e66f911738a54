using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    /// <summary>
    /// Archive settings grouped into control, quick control and data management parameter lists.
    /// </summary>
    public class SettingsArchiveDto
    {
        public List<SettingsArchiveParameterDto> HistoricalDataControl { get; set; }
        public List<SettingsArchiveParameterDto> HistoricalDataQuickControl { get; set; }

        public List<SettingsArchiveParameterDto> DataManage { get; set; }

        /// <summary>
        /// Detect a modification to update the supervisor status parameter
        /// </summary>
        public bool RefreshSupervisorStatus { get; set; }
    }
}
