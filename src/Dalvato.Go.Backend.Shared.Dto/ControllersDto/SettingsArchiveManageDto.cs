/*
 * Lists archive data control parameters with the archive types on offer, as integer id and name
 * pairs.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class SettingsArchiveManageDto
    {
        public List<SettingsArchiveParameterDto> DataControl { get; set; }
        public List<IdNameDto<int, string>> ArchiveTypes { get; set; }
    }
}
