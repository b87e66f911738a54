/*
 * Handles start and stop commands for data acquisition and for the scheduler, each requiring
 * permission 103. StartStop returns an empty BaseDto and carries no data of its own. Both commands
 * log the resulting state through UserAction, but they treat a command that matches the current
 * state differently: acquisition reports success, while the scheduler reports an error.
 */
using System;
using System.Web.Http;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Business;
using Dalvato.Go.Business.UserActivityLogging;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Backend.Api.Controllers
{
    [RoutePrefix("api/tools")]
    public class ToolsController : BaseApiController
    {
        [HttpGet, Route("start-stop")]
        [UserPermission(103)]
        [SupervisorStatusOutputFilter]
        [GenericSettingsOutputFilter]
        public IHttpActionResult StartStop()
        {
            return Ok(new BaseDto());
        }

        [HttpPost, Route("start-stop/data-acquisition")]
        [UserPermission(103)]
        [SupervisorStatusOutputFilter]
        [GenericSettingsOutputFilter]
        public IHttpActionResult StartStopAcquisition(DtoReq<ToolsStartStopCommandDto> startStopRequest)
        {
            // A start is taken only while acquisition is not running and a stop only while it runs;
            // a command that matches the current status changes nothing.
            bool isStartCommand = startStopRequest.Data.IsStartCommand;

            // The restart delay comes from the request when given, otherwise from the stored
            // setting, and is written back to the setting before the command runs, even when the
            // command changes nothing. Example: no value sent and a stored 1 h 30 min gives 90,
            // stored again as 90 minutes.
            int acquisitionRestartMinutes;

            if (startStopRequest.Data.AcquisitionRestartMinutes != null)
            {
                acquisitionRestartMinutes = startStopRequest.Data.AcquisitionRestartMinutes.Value;
            }
            else
            {
                // Convert.ToInt32 rounds TotalMinutes to the nearest whole minute, with halves
                // going to the even number, so 2.5 minutes becomes 2.
                acquisitionRestartMinutes = Convert.ToInt32(GenericSettings.RestartAfterTime.Value.TotalMinutes);
            }

            GenericSettings.RestartAfterTime.Value = TimeSpan.FromMinutes(acquisitionRestartMinutes);

            {
                try
                {
                    switch (TheSupervisor.Instance.LeanDataAcquisitionStatus)
                    {
                        // A stop command stops a running acquisition; a start command starts a
                        // stopped one, or one in errors.
                        case DataAcquisitionStatus.Running:
                            if (!isStartCommand)
                                TheSupervisor.Instance.StopAcquisitions();
                            break;
                        case DataAcquisitionStatus.NotRunning:
                        case DataAcquisitionStatus.Errors:
                            if (isStartCommand)
                                TheSupervisor.Instance.StartAcquisitions();
                            break;
                        // Any other status throws, which the catch below turns into an error
                        // reply.
                        default:
                            throw new InvalidOperationException(Translate(DictionaryConstants.UNEXPECTED_SYSTEM_STATUS));
                    }

                    // The status is read after the command, so the log records the new state.
                    UserAction.Instance.Trace(BusinessUser, UserActivityLoggingType.StartStopAcquisitions, "{{{0}}} {1} {{{2}}} {3}",
                                              new StartStopInfo(
                                                  TheSupervisor.Instance.LeanDataAcquisitionStatus.ToString(),
                                                  acquisitionRestartMinutes.ToString()
                                              ));

                    return Ok(new BaseDto { IsError = false });
                }
                catch (Exception e)
                {
                    // The failure is translated for the reply, wrapped with the original exception
                    // and traced with the request URI and both inputs; the endpoint still answers
                    // with Ok and IsError set.
                    var message = Translate((short)1059);
                    var ae = new ApplicationException(message, e);
                    Tracer.Trace((TraceLevel.Error).Scope(TraceScopes.Web), this, Request.RequestUri.ToString(), new object[] { isStartCommand, acquisitionRestartMinutes }, message, ae);
                    return Ok(new BaseDto { IsError = true, Message = message });
                }
            }
        }

        [HttpPost, Route("start-stop/scheduler")]
        [UserPermission(103)]
        [SupervisorStatusOutputFilter]
        [GenericSettingsOutputFilter]
        public IHttpActionResult StartStopScheduler(DtoReq<ToolsStartStopCommandDto> startStopRequest)
        {
            bool isStopCommand = !startStopRequest.Data.IsStartCommand;
            bool isStartCommand = startStopRequest.Data.IsStartCommand;

            bool isSchedulerStatusOk = false;

            // The scheduler is acted on only when the command opposes the stored running flag.
            if (GenericSettings.SchedulerRunning.Value && isStopCommand)
            {
                ScheduledActions.StopScheduler();
                isSchedulerStatusOk = true;
            }
            else if (!GenericSettings.SchedulerRunning.Value && isStartCommand)
            {
                ScheduledActions.StartScheduler();
                isSchedulerStatusOk = true;
            }

            if (!isSchedulerStatusOk)
            {
                // A command matching the current state is answered as an error with no message and
                // is not logged.
                return Ok(new BaseDto { IsError = true });
            }

            // The logged status is read from the setting after the command, in the request
            // culture, with no restart value.
            UserAction.Instance.Trace(
                BusinessUser, UserActivityLoggingType.StartStopScheduler, "{{{0}}} {1}",
                new StartStopInfo(
                    GenericSettings.SchedulerRunning.Value
                        ? DictionaryConstants.RUNNING[Culture]
                        : DictionaryConstants.NOT_RUNNING[Culture],
                    string.Empty
                ));

            return Ok(new BaseDto { IsError = false });
        }
    }
}
