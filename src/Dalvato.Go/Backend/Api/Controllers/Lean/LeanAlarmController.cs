/*
 * Exposes a POST endpoint that acknowledges a batch of alarm resources in two passes. The first
 * pass parses each coordinate string, looks it up in the supervisor's current hierarchy and checks
 * that it holds an alarm state value. Only after every entry passes does the second pass hand each
 * value, with the request's notes, to the supervisor for acknowledgement.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;

using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Functions;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Lean;
using Dalvato.Go.Backend.Shared.Dto.Business.Lean;
using Dalvato.Go.BusinessObjects.Ids;

using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Backend.Api.Controllers.Lean
{
    /// <summary>
    /// Controller for alarm operations
    /// </summary>
    [RoutePrefix("api/lean/alarms")]
    public class LeanAlarmController : LeanBaseController
    {
        #region Public methods

        /// <summary>
        /// Acknowledges one or more alarms items at the same time.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>HttpResponseMessage.</returns>
        [HttpPost, Route("acknowledge")]
        [BusinessFunction(-1, false)]
        [Culture]
        [SupervisorStatusOutputFilter]
        [GenericSettingsOutputFilter]
        [UserPermission(119)]
        public HttpResponseMessage AcknowledgeAlarms(LeanRequest<LeanAlarmsAcknowledgeRequestDto> request)
        {
            // No business function is passed, so this check returns false with a null response and
            // the request always continues.
            if (IsBusinessFunctionDenied(out HttpResponseMessage httpResponse))
            {
                return httpResponse;
            }

            // verify
            LeanAlarmsAcknowledgeRequestDto data = request?.Data;
            // A missing request, data object or coordinate list is rejected before any lookup. An
            // empty list passes and returns success with nothing acknowledged.
            if (data?.ResourceCoordinates == null)
            {
                return FailureInvalidData();
            }

            // Values are gathered first so that a bad coordinate rejects the whole batch before
            // any alarm is acknowledged.
            List<AlarmStateResourceValue> list = new List<AlarmStateResourceValue>();
            LeanHierarchy hierarchy = TheSupervisor.Instance.GetCurrentHierarchy();
            foreach (string resText in request.Data.ResourceCoordinates)
            {
                ResourceCoordinates coord = ResourceCoordinates.TryParse(resText);
                if (coord == null)
                {
                    // The first unparseable, unknown or non-alarm coordinate ends the request, and
                    // later entries are never examined.
                    return Failure(3, "coordinates parameter has an invalid resource coordinates", resText);
                }

                IGeneralResource res = hierarchy[coord];
                if (res == null)
                {
                    return Failure(11, $"resource with coordinates {coord} does not exist");
                }

                AlarmStateResourceValue vas = res.CurrentValue as AlarmStateResourceValue;
                if (vas == null)
                {
                    return Failure(1, $"resource with coordinates {coord} has not a proper alarm state value");
                }

                list.Add(vas);
            }

            // attempt to acknowledge
            foreach (AlarmStateResourceValue vas in list)
            {
                try
                {
                    // If one acknowledgement throws, the earlier ones in the list have already
                    // been applied and the later ones are skipped. The caller gets only the
                    // generic error.
                    TheSupervisor.Instance.AcknowledgeAlarmState(vas, data.Notes);
                }
                catch (Exception)
                {
                    return ErrorUnexpected("unexpected error");
                }
            }

            return Success();
        }

        #endregion
    }
}
