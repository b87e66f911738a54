/*
 * Feeds the scheduler page with scheduled actions, a site grid, and command, profile and under
 * sampling choices as string id and name pairs. It also carries the data for the filter popup.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.ScheduledActions;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class SchedulerActionsDto
    {
        public List<ScheduledActionDto> ScheduledActions { get; set; }
        public NetworkGridSiteDto Site { get; set; }
        public List<IdNameDto<string, string>> Commands { get; set; }
        public List<IdNameDto<string, string>> Profiles { get; set; }
        public List<IdNameDto<string, string>> UnderSamplingList { get; set; }
        public SubsidiaryAndAdaptiveFilterPopupDto FilterPopup { get; set; }
    }
}
