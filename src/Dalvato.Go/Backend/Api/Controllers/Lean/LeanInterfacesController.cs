/*
 * Serves the list of network interfaces and, for one interface, a vacancy check of device address
 * ranges. The GET action reads the interfaces from the current hierarchy, sorts them by
 * coordinates and returns id and name as strings. The POST action validates the body, turns the
 * protocol text into a DeviceProtocol, and selects the runtime devices whose interface coordinate,
 * cast to int, equals the route id. It answers with per-address vacancy status plus one state per
 * requested range.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Lean;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Backend.Api.Controllers.Lean
{
    [RoutePrefix("api/lean/interfaces")]
    public class LeanInterfacesController : LeanBaseController
    {
        [HttpGet, Route(""), BusinessFunction(-1)]
        [Culture, SupervisorStatusOutputFilter, GenericSettingsOutputFilter]
        public HttpResponseMessage GetLeanInterfaces()
        {
            var leanInterfaceDtos = GetLeanInterfacesDto();

            return Success(new List<LeanInterfaceDto>(leanInterfaceDtos));
        }

        [HttpPost, Route("{interfaceId}/vacancy"), BusinessFunction(-1)]
        [Culture, SupervisorStatusOutputFilter, GenericSettingsOutputFilter]
        public HttpResponseMessage GetLeanInterfaceVacancy(int interfaceId, LeanRequest<LeanInterfaceVacancyRequestDto> request)
        {
            // The null-conditional lets a missing body or missing Data both end in the
            // invalid-data failure instead of an exception.
            var data = request?.Data;
            if (data == null)
                return FailureInvalidData();
            // Protocol and Ranges are checked separately so the failure names the parameter that
            // is missing.
            if (data.Protocol == null)
                return FailureInvalidParameter("protocol");
            if (data.Ranges == null)
                return FailureInvalidParameter("ranges");

            // Any protocol text other than "Micronet" (compared case-insensitively by invariant
            // culture) falls back to Modbus, so misspelled values are not rejected.
            var protocol = data.Protocol.EqualsInvariant("Micronet") ? DeviceProtocol.Micronet : DeviceProtocol.Modbus;
            // Where is lazy, so the device list is only filtered when it is enumerated while the
            // addresses are computed below.
            var devices = TheSupervisor.Instance.Lean.Runtime.Equipment.GetDevices().Where(x => (int)x.Coordinates.InterfaceCoordinates == interfaceId);

            var result = new LeanInterfaceVacancyResponseDto
            {
                Addresses = GetAddressesVacancyStatus(new CompactDevice[] { }, devices, data.Ranges, protocol),
                Ranges = GetFeedbackOnRanges(data.Ranges, protocol)
            };
            return Success(result);
        }

        /// <summary>
        /// Builds one state per input range, in input order, from the addresses left after invalid
        /// ones for the protocol's network are purged. The state is 0 when none remain, 1 when the
        /// only one is the supervisor's own id, and 2 otherwise. For example, a range whose From
        /// and To are both the supervisor id gives 1.
        /// </summary>
        private static List<LeanAddressRangeStateDto> GetFeedbackOnRanges(List<LeanVacancyRequestAddressRangeDto> ranges, DeviceProtocol protocol)
        {
            var rangesState = new List<LeanAddressRangeStateDto>();

            foreach (var range in ranges)
            {
                // State starts at 0 and stays there when the purged range is empty.
                var state = new LeanAddressRangeStateDto { State = 0 };
                rangesState.Add(state);

                // The same network, derived from the protocol, is used both to expand From..To and
                // to purge the addresses.
                var addresses = DeviceId.PurgeInvalidAddressesFrom(
                    DeviceId.GetRange(new DeviceId(range.From), new DeviceId(range.To), LeanHelper.ToNetwork(protocol)),
                    LeanHelper.ToNetwork(protocol));

                if (addresses.Count == 1 && addresses[0] == DeviceId.SupervisorId)
                {
                    // this is itself (the Supervisor?)
                    state.State = 1;
                }
                else if (addresses.Count > 0)
                {
                    state.State = 2;
                }
            }

            return rangesState;
        }

        /// <summary>
        /// Ordering by Coordinates fixes the response order. Both the id and the name are sent as
        /// strings.
        /// </summary>
        private List<LeanInterfaceDto> GetLeanInterfacesDto()
        {
            return TheSupervisor.Instance.GetCurrentHierarchy().Interfaces
                .OrderBy(n => n.Coordinates)
                .Select(n => new LeanInterfaceDto
                {
                    Id = n.Coordinates.Id.ToString(),
                    Name = n.Name.ToString()
                }).ToList();
        }
    }
}
