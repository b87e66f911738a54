using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.NetworkGrid
{
    /// <summary>
    /// The parameter groups of one device's parameter session, with the group selected first.
    /// </summary>
    public class NetworkFilterSingleDeviceCommandsDto
    {
        public List<IdNameDto<string, string>> GroupIdAndNames { get; set; }
        public string SelectedGroupId { get; set; }
    }
}
