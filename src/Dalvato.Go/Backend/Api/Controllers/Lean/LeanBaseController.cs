/*
 * Shared helpers for the Lean API controllers. They parse and format serial transmission strings
 * such as "8E1", resolve device coordinates to runtime devices and map device templates to DTOs.
 * They also gate requests on business functions or user permissions, each returning a ready HTTP
 * response when access is refused. The address vacancy report starts from a supervisor entry, adds
 * addresses held by compact devices and then by Lean devices, and finally marks the requested
 * ranges as reserved. It flags addresses the network rejects as out of range and sorts the result
 * by address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web.Http;
using System.IO.Ports;

using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Functions;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Lean;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Backend.Shared.Dto.Business.Lean;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.Backend.Api.Controllers.Lean
{
    /// <summary>
    /// Controller for base Lean 
    /// </summary>
    public class LeanBaseController : BaseApiController
    {
        #region Protected fields

        /// <summary>
        /// The mask poly regex
        /// </summary>
        protected static readonly Regex MaskPolyRegex = new Regex(@"^(?<mask>\d{1,5})_(?<poly>\d{1,5})$");


        /// <summary>
        /// The transmission regex
        /// </summary>
        protected static readonly Regex TransmissionRegex = new Regex(@"^(?<data>\d)(?<parity>[NOEMS])(?<stop>0|1|2|1\.5)$");

        #endregion


        #region Internal methods

        /// <summary>
        /// Gets the address vacancy status.
        /// </summary>
        /// <param name="compactDevices">The compact devices.</param>
        /// <param name="leanDevices">The lean devices.</param>
        /// <param name="ranges">The ranges.</param>
        /// <param name="protocol">The protocol.</param>
        /// <returns>List&lt;LeanAddressVacancyStateDto&gt;.</returns>
        internal static List<LeanAddressVacancyStateDto> GetAddressesVacancyStatus(IEnumerable<CompactDevice> compactDevices, IEnumerable<LeanDevice> leanDevices, List<LeanVacancyRequestAddressRangeDto> ranges, DeviceProtocol protocol)
        {
            // The supervisor's address is seeded first, marked out of range and not reserved.
            // Because the later steps skip or only update existing addresses, this entry always
            // keeps its "supervisor" state.
            List<LeanAddressVacancyStateDto> result = new List<LeanAddressVacancyStateDto>
            {
                new LeanAddressVacancyStateDto
                {
                    Address = DeviceId.SupervisorId.Address,
                    State = "supervisor",
                    Description = "Reserved for supervisor",
                    IsReserved = false,
                    IsOutOfRange = true,
                }
            };

            // Order matters, because each add step skips addresses already listed. A compact
            // device and a Lean device at the same address are reported as "occupiedOld". The
            // requested ranges come last so that they only flip IsReserved and IsOutOfRange on
            // entries that already exist.
            AddOldParadigmOccupiedAddresses(result, compactDevices);
            AddNewParadigmOccupiedAddresses(result, leanDevices);
            AddRequestedAddresses(result, ranges, protocol);

            // Entries are appended in discovery order, so the final list is sorted by address.
            result.Sort((x, y) => x.Address.CompareTo(y.Address));

            return result;
        }

        /// <summary>
        /// Parses the transmission.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="dataBits">The data bits.</param>
        /// <param name="parity">The parity.</param>
        /// <param name="stopBits">The stop bits.</param>
        /// <returns><c>true</c> if the text is a valid transmission, <c>false</c> otherwise.</returns>
        internal static bool ParseTransmission(string text, out int dataBits, out Parity parity, out StopBits stopBits)
        {
            // The out values are set before matching so they are defined when the method returns
            // false.
            dataBits = 0;
            parity = Parity.None;
            stopBits = StopBits.None;

            Match m = TransmissionRegex.Match(text);
            if (!m.Success)
            {
                return false;
            }

            // The group is exactly one digit, so int.Parse cannot fail here.
            dataBits = int.Parse(m.Groups[@"data"].Value);

            string rawParity = m.Groups[@"parity"].Value;
            string rawStop = m.Groups[@"stop"].Value;

            // Each letter is the first letter of the matching Parity name, the inverse of
            // GetTransmission.
            switch (rawParity)
            {
                case "N":
                    parity = Parity.None;
                    break;

                case "O":
                    parity = Parity.Odd;
                    break;

                case "E":
                    parity = Parity.Even;
                    break;

                case "M":
                    parity = Parity.Mark;
                    break;

                case "S":
                    parity = Parity.Space;
                    break;

                default:
                    return false;
            }

            // "1.5" must be matched as a string because the regex captures it literally. For
            // "8E1.5" this yields 8, Even and OnePointFive.
            switch (rawStop)
            {
                case "0":
                    stopBits = StopBits.None;
                    break;

                case "1":
                    stopBits = StopBits.One;
                    break;

                case "2":
                    stopBits = StopBits.Two;
                    break;

                case "1.5":
                    stopBits = StopBits.OnePointFive;
                    break;

                default:
                    return false;
            }

            return true;
        }

        #endregion


        #region Protected methods

        /// <summary>
        /// Gets the address range set.
        /// </summary>
        /// <param name="ranges">The ranges.</param>
        /// <param name="protocol">The protocol.</param>
        /// <param name="invalid">The invalid.</param>
        protected static RangeSet<DeviceId> GetAddressRangeSet(List<LeanVacancyRequestAddressRangeDto> ranges, DeviceProtocol protocol, out List<DeviceId> invalid)
        {
            // The set starts empty for the network that the protocol maps to, and each requested
            // From/To pair is added as a range.
            RangeSet<DeviceId> set = DeviceId.Void(protocol.ToNetwork());
            foreach (LeanVacancyRequestAddressRangeDto r in ranges)
            {
                set.AddRange(new DeviceId(r.From), new DeviceId(r.To));
            }

            // Addresses that PurgeInvalidAddressesFrom reports for this network are handed back
            // through invalid, and the set is returned after that call. An empty range list gives
            // an empty set.
            invalid = DeviceId.PurgeInvalidAddressesFrom(set, protocol.ToNetwork());
            return set;
        }

        /// <summary>
        /// Finds the device.
        /// </summary>
        /// <param name="coordinatesAsString">The coordinates as string.</param>
        /// <param name="badResult">The bad result.</param>
        /// <returns>LeanDevice.</returns>
        protected LeanDevice FindDevice(string coordinatesAsString, out HttpResponseMessage badResult)
        {
            // On failure the method returns null and sets badResult. On success badResult is null,
            // so callers test the returned device and return badResult when it is null.
            DeviceCoordinates coordinates = DeviceCoordinates.TryParse(coordinatesAsString);
            if (coordinates == null)
            {
                badResult = FailureInvalidParameter(@"deviceId");
                return null;
            }

            // The parsed coordinates are looked up in the supervisor's Lean runtime equipment. A
            // miss produces a not-found message that names the coordinates in the caller's
            // language.
            LeanDevice device = TheSupervisor.Instance.Lean.Runtime.Equipment[coordinates];
            badResult = device == null ? NotFoundMessage(12, Translate(I18N.Api.NoDeviceFoundAtSpecificSingleCoordinates, coordinates)) : null;
            return device;
        }

        /// <summary>
        /// Gets the lean template dto.
        /// </summary>
        /// <param name="t">The t.</param>
        /// <returns>LeanDeviceTemplateDto.</returns>
        protected LeanDeviceTemplateDto GetLeanTemplateDto(LeanDeviceTemplate t)
        {
            // A template without communication settings is described with defaults: Micronet
            // protocol, 9600 baud and "8E1".
            return new LeanDeviceTemplateDto
            {
                Id = t.Id,
                Name = t.ComputedName,
                Protocol = t.Communication == null ? $"{DeviceProtocol.Micronet}" : $"{t.Communication.Protocol}",
                BaudRate = t.Communication?.BaudRate ?? 9600,
                Transmission = t.Communication == null ? GetTransmission(8, Parity.Even, StopBits.One) : GetTransmission(t.Communication.DataBits, t.Communication.Parity, t.Communication.StopBits),
            };
        }

        /// <summary>
        /// Gets the lean templates dto.
        /// </summary>
        /// <param name="mask">The mask.</param>
        /// <param name="poly">The poly.</param>
        /// <returns>List&lt;LeanDeviceTemplateDto&gt;.</returns>
        protected List<LeanDeviceTemplateDto> GetLeanTemplatesDto(ushort mask, ushort poly)
        {
            // The mask and poly pair is wrapped in a ModelIdentification so the supervisor's
            // template library can select matching templates. Each match is converted by
            // GetLeanTemplateDto, and no match gives an empty list.
            ModelIdentification network = new ModelIdentification
            {
                MaskId = mask,
                PolyId = poly
            };
            IEnumerable<LeanDeviceTemplate> templates = TheSupervisor.Instance.Lean.TemplateLibrary.GetTemplatesFor(network);

            return templates.Select(GetLeanTemplateDto).ToList();
        }

        /// <summary>
        /// Determines whether [is business function denied] [the specified response].
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="function">The function.</param>
        /// <returns><c>true</c> if [is business function denied] [the specified response]; otherwise, <c>false</c>.</returns>
        protected bool IsBusinessFunctionDenied(out HttpResponseMessage response, BusinessFunction function = null)
        {
            // A null function means no business-function check is wanted, so access is granted.
            if (function == null)
            {
                response = null;
                return false;
            }

            switch (function.CanBeAccessedBy(BusinessUser))
            {
                // A Locked result is treated as accessible, the same as Success.
                case BusinessFunctionAccessingResult.Success:
                case BusinessFunctionAccessingResult.Locked:
                    response = null;
                    return false;

                case BusinessFunctionAccessingResult.PermissionDenied:
                    // The translated function name is joined with the localized "no permission"
                    // text.
                    response = ForbiddenMessage(16, function.Name.Translate(Culture) + ". " + DictionaryConstants.YOU_DONT_POSSESS_PERMISSION_TO_ACCESS_THIS_PAGE[Culture]);
                    return true;
            }

            // Any other access result is refused with an invalid-data response.
            response = FailureInvalidData();
            return true;
        }

        /// <summary>
        /// Determines whether [is permission denied] [the specified response].
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="permissionId">The permission identifier.</param>
        /// <returns><c>true</c> if [is permission denied] [the specified response]; otherwise, <c>false</c>.</returns>
        protected bool IsPermissionDenied(out HttpResponseMessage response, int? permissionId = null)
        {
            // A request with no business user is unauthorized even when no permission id is given.
            if (BusinessUser == null)
            {
                response = UnauthorizedMessage(null);
                return true;
            }

            if (permissionId == null)
            {
                response = null;
                return false;
            }

            // The id is looked up among user permissions first and license permissions second. An
            // id unknown to both is refused as invalid data.
            Permission permission = UserPermissions.Instance.GetPermission(permissionId.Value) ?? LicensePermissions.Instance.GetPermission(permissionId.Value);
            if (permission == null)
            {
                response = FailureInvalidData();
                return true;
            }

            // Access requires the user group's evaluated level to equal the permission's best
            // level, and any other level is forbidden.
            if (!permission.EvaluateOn(BusinessUser.Group).Equals(permission.BestLevel))
            {
                response = ForbiddenMessage(16, permission.Translator(Culture));
                return true;
            }

            response = null;
            return false;
        }

        /// <summary>
        /// Unescapes the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>A new string whose textual data is determined by text and escaped.</returns>
        protected string UnEscape(string id)
        {
            // "$4" becomes "$" last so its output is never read as another token. For example,
            // "a$46" becomes "a$6" and not "a&".
            return id.Replace(@"$6", @"&").Replace(@"$7", @"/").Replace(@"$'", @"?").Replace(@"$0", @"=").Replace(@"$4", @"$");
        }

        #endregion



        #region Private methods

        /// <summary>
        /// Adds the new paradigm occupied addresses.
        /// </summary>
        /// <param name="vacancy">The vacancy.</param>
        /// <param name="devices">The devices.</param>
        private static void AddNewParadigmOccupiedAddresses(ICollection<LeanAddressVacancyStateDto> vacancy, IEnumerable<LeanDevice> devices)
        {
            // Each Lean device is reduced to its coordinates and its template's computed name,
            // which becomes the entry description.
            foreach ((DeviceCoordinates deviceCoordinates, string displayName) in devices.Select(d => new { d, displayName = d.Template.ComputedName }).Select(a => (a.d.Coordinates, a.displayName)))
            {
                // An address already listed by the supervisor, a compact device or an earlier Lean
                // device keeps its first entry.
                if (vacancy.Any(d => d.Address == deviceCoordinates.DeviceId.Address))
                {
                    continue;
                }

                LeanAddressVacancyStateDto e = new LeanAddressVacancyStateDto
                {
                    Address = deviceCoordinates.DeviceId.Address,
                    Description = displayName,
                    State = @"occupiedLean",
                    IsReserved = false
                };

                vacancy.Add(e);
            }
        }

        /// <summary>
        /// Adds the old paradigm occupied addresses.
        /// </summary>
        /// <param name="vacancy">The vacancy.</param>
        /// <param name="compactDevices">The compact devices.</param>
        private static void AddOldParadigmOccupiedAddresses(ICollection<LeanAddressVacancyStateDto> vacancy, IEnumerable<CompactDevice> compactDevices)
        {
            // The user-defined long name is used when it is set, and the model name otherwise.
            foreach ((DeviceCoordinates coordinates, string displayName) in compactDevices.Select(d => new { d, displayName = string.IsNullOrEmpty(d.UserDefined.LongName) ? d.ModelName : d.UserDefined.LongName }).Select(a => (a.d.Coordinates, a.displayName)))
            {
                // The first device seen at an address wins, and later duplicates are skipped.
                if (vacancy.Any(d => d.Address == coordinates.DeviceId.Address))
                {
                    continue;
                }

                LeanAddressVacancyStateDto e = new LeanAddressVacancyStateDto
                {
                    Address = coordinates.DeviceId.Address,
                    Description = displayName,
                    State = @"occupiedOld",
                    IsReserved = false
                };

                vacancy.Add(e);
            }
        }

        /// <summary>
        /// Adds the requested addresses.
        /// </summary>
        /// <param name="vacancy">The vacancy.</param>
        /// <param name="ranges">The ranges.</param>
        /// <param name="protocol">The protocol.</param>
        private static void AddRequestedAddresses(List<LeanAddressVacancyStateDto> vacancy, List<LeanVacancyRequestAddressRangeDto> ranges, DeviceProtocol protocol)
        {
            // Valid requested addresses and the addresses the network rejected are handled in
            // separate passes.
            RangeSet<DeviceId> set = GetAddressRangeSet(ranges, protocol, out List<DeviceId> invalid);
            foreach (DeviceId deviceId in set)
            {
                LeanAddressVacancyStateDto e = vacancy.FirstOrDefault(d => d.Address == deviceId.Address);
                // An occupied address inside a requested range keeps its occupied state and is
                // only flagged as reserved.
                if (e != null)
                {
                    e.IsReserved = true;
                    continue;
                }

                // A requested address with no device is reported as free and reserved.
                e = new LeanAddressVacancyStateDto
                {
                    Address = deviceId.Address,
                    State = @"free",
                    IsReserved = true
                };

                vacancy.Add(e);
            }

            foreach (DeviceId deviceId in invalid)
            {
                bool isSupervisor = deviceId == DeviceId.SupervisorId;
                LeanAddressVacancyStateDto e = vacancy.FirstOrDefault(d => d.Address == deviceId.Address);
                if (e != null)
                {
                    // An address outside the network's valid range is flagged out of range. It is
                    // reserved unless it is the supervisor's own address, which stays unreserved.
                    e.IsReserved = !isSupervisor;
                    e.IsOutOfRange = true;
                    continue;
                }

                e = new LeanAddressVacancyStateDto
                {
                    Address = deviceId.Address,
                    State = isSupervisor ? @"supervisor" : @"free",
                    IsReserved = !isSupervisor,
                    IsOutOfRange = true
                };

                vacancy.Add(e);
            }
        }

        /// <summary>
        /// Gets the transmission.
        /// </summary>
        /// <param name="dataBits">The data bits.</param>
        /// <param name="parity">The parity.</param>
        /// <param name="stopBits">The stop bits.</param>
        /// <returns>String.</returns>
        private static string GetTransmission(int dataBits, Parity parity, StopBits stopBits)
        {
            // The first letter of the Parity name gives the code: None becomes N, Odd O, Even E,
            // Mark M and Space S.
            char basicParity = parity.ToString()[0];

            string basicStop;
            switch (stopBits)
            {
                case StopBits.None:
                    basicStop = @"0";
                    break;
                case StopBits.One:
                    basicStop = @"1";
                    break;
                case StopBits.Two:
                    basicStop = @"2";
                    break;
                case StopBits.OnePointFive:
                    basicStop = @"1.5";
                    break;

                default:
                    // Any StopBits value outside the four handled cases throws instead of
                    // producing a string ParseTransmission would reject.
                    throw new ArgumentOutOfRangeException(nameof(stopBits), stopBits, null);
            }

            // For example, 8 data bits, Even parity and One stop bit give "8E1".
            return $"{dataBits}{basicParity}{basicStop}";
        }

        #endregion
    }
}
