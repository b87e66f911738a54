/*
 * Shared helpers for the tool controllers. One resolves a device from a coordinate string against
 * the supervisor's current hierarchy. The others build the DTOs for network filter views: the
 * command list, the on-demand scheduled actions and the parameter groups. GetEmptyCommandListDto
 * returns the same shape as GetNetworkFilterCommandDto with empty lists and no filtering.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using System.Globalization;
using System;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.ScheduledActions.Schedules;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;

namespace Dalvato.Go.Backend.Api.Controllers.Tools
{
    public static class ToolsControllerHelpers
    {
       

        /// <summary>
        /// Returns null for a null or empty string and for coordinates that fail to parse.
        /// Otherwise the result is whatever the hierarchy's LogicalSpace indexer gives for those
        /// coordinates.
        /// </summary>
        internal static IGeneralDevice GetDevice(string deviceCoordinates)
        {
            if (string.IsNullOrEmpty(deviceCoordinates))
            {
                return null;
            }

            var coordinates = DeviceCoordinates.TryParse(deviceCoordinates);
            if (coordinates == null)
            {
                return null;
            }

            return TheSupervisor.Instance.GetCurrentHierarchy().LogicalSpace[coordinates];
        }


      

        internal static NetworkFilterCommandsDto GetEmptyCommandListDto()
        {
            return new NetworkFilterCommandsDto
            {
                IsCommandListFiltered = false,
                CommandIdAndNames = new List<IdNameDto<string, string>>(),
                OnDemandActionIdAndNames = new List<IdNameDto<int, string>>(),
                SelectedDevices = new List<CompactDeviceDto>(),
            };
        }

        internal static NetworkFilterCommandsDto GetNetworkFilterCommandDto(List<CompactDeviceDto> selectedDeviceDtoList, List<IGeneralDevice> selectedDevices, CultureInfo culture)
        {
            var isListFiltered = false;
            // Starts from every command in the current hierarchy.
            var commands = TheSupervisor.Instance.GetCurrentHierarchy().Commands.ToList();
            if (selectedDevices != null && selectedDevices.Count > 0)
            {
                var selectedCommands = GeneralHierarchyHelper.GetCommandsFromDevices(selectedDevices).ToList();
                // Narrowing depends only on the counts. Example: if the hierarchy has 12 commands
                // and the selected devices yield 12, the full list is kept and
                // IsCommandListFiltered stays false. If they yield 5, those 5 are used and the
                // flag becomes true.
                if (commands.Count != selectedCommands.Count)
                {
                    commands = selectedCommands;
                    isListFiltered = true;
                }
            }

            var commandIdAndNames = new List<IdNameDto<string, string>>();
            foreach (var command in commands)
            {
                commandIdAndNames.Add(new IdNameDto<string, string>
                {
                    Id = command.Id.ToString(),
                    Name = CommandFormatter.GetCommandName(culture, command)
                });
            }

            // On-demand actions are the configured scheduled actions whose schedule object is a
            // ScheduleOnDemand. They are listed whatever devices are selected.
            var onDemandActionIdAndNames =
                ScheduledActions.Configuration.Actions
                .Where(a => (a.Schedule.ScheduleAsObject is ScheduleOnDemand))
                .Select(a => new IdNameDto<int, string>
                {
                    Id = a.Id,
                    Name = a.ActionName,
                })
                .ToList();
            return new NetworkFilterCommandsDto
            {
                IsCommandListFiltered = isListFiltered,
                CommandIdAndNames = commandIdAndNames,
                OnDemandActionIdAndNames = onDemandActionIdAndNames,
                SelectedDevices = selectedDeviceDtoList,
            };
        }

        internal static NetworkFilterSingleDeviceCommandsDto GetNetworkFilterSingleDeviceCommandDto(DeviceParameterSession parameterSession, string cultureCode)
        {
            // A null parameter session gives an empty group list instead of an exception.
            // Otherwise each translated group becomes an id/name pair.
            var groupIdAndNames = parameterSession == null
                ? new List<IdNameDto<string, string>>()
                : ParameterFormatter.GroupTranslation(cultureCode, parameterSession.Groups)
                    .Select(pair => new IdNameDto<string, string>(pair.Key, pair.Value))
                    .ToList();

            return new NetworkFilterSingleDeviceCommandsDto
            {
                GroupIdAndNames = groupIdAndNames,
                SelectedGroupId = "PGR00000",
            };
        }
    }
}
