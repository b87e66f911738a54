/*
 * Lists offline sites as integer id and name pairs.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class NetworkOfflineSitesDto
    {
        public List<IdNameDto<int, string>> SitesIdNameList { get; set; }
    }
}
