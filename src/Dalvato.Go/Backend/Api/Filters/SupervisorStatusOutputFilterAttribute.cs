/*
 * After an action, attaches a snapshot of supervisor state to any BaseDto response in
 * ObjectContent: acquisition and alarm status as integers, the restart and network-detection
 * flags, the restart acquisition time and the open session counts. Nothing is added when the
 * content is not a BaseDto or when no supervisor instance exists.
 */
using System.Web.Http;
using System.Web.Http.Filters;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Backend.Api.Filters
{
    public class SupervisorStatusOutputFilterAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuted(HttpActionExecutedContext context)
        {
            var content = context.Response?.Content as System.Net.Http.ObjectContent;
            if (!(content?.Value is BaseDto dto))
                return;

            var so = TheSupervisor.Instance;
            if (so == null)
            {
                return;
            }

            // Zero counts are encoded differently: OpenedSessionCount becomes null, while
            // OpenedServiceSessionCount becomes an empty string; with 3 sessions each becomes "3".
            dto.SupervisorStatus = new SupervisorStatusDto
            {
                DataAcquisitionStatus = (int) so.LeanDataAcquisitionStatus,
                AlarmStatus = (int) so.AlarmStatus,
                RestartNeeded = TheSupervisor.RestartNeeded,
                RestartAcquisitionTime = TheSupervisor.Instance.GetRestartAcquisitionTime(),
                NetworkDetectionNeeded = TheSupervisor.NetworkDetectionNeeded,
                OpenedSessionCount = Sessioneer.Instance.OpenedNonServiceSessions > 0 ? Sessioneer.Instance.OpenedNonServiceSessions.ToString() : null,
                OpenedServiceSessionCount = Sessioneer.Instance.OpenedServiceSessions > 0 ? Sessioneer.Instance.OpenedServiceSessions.ToString() : "",
            };
        }
    }
}
