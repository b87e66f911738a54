using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto
{
    /// <summary>
    /// The lists the subsidiary and adaptive filter popups offer: interfaces by id, languages by
    /// culture code.
    /// </summary>
    public class SubsidiaryAndAdaptiveFilterPopupDto
    {
        public List<IdNameDto<int, string>> InterfaceIdAndNameList { get; set; }
        public List<IdNameDto<string, string>> CultureCodeAndNameList { get; set; }
    }
}
