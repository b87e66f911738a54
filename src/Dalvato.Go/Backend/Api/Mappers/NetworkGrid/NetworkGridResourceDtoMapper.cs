/*
 * Converts one network-grid resource into its backend shape. It copies the fields and maps
 * coordinates through the coordinates mapper. It then looks the resource up in the supervisor's
 * current hierarchy to attach the id of any current alarm instance. The device mapper calls it
 * once for each resource of a device.
 */
using Dalvato.Go.Backend.Api.Mappers.BusinessObjects.Ids;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Api.Mappers.NetworkGrid
{
    public class NetworkGridResourceDtoMapper : BaseMapper<NetworkGridResourceDTO, NetworkGridResourceDto, LocalizedMapperSettings>
    {
        /// <summary>
        /// Read-only after construction and used to convert Coordinates for the dto.
        /// </summary>
        private readonly ResourceCoordinatesMapper _resourceCoordinatesMapper;

        public NetworkGridResourceDtoMapper(ResourceCoordinatesMapper resourceCoordinatesMapper)
        {
            _resourceCoordinatesMapper = resourceCoordinatesMapper;
        }

        protected override NetworkGridResourceDto OnMap(NetworkGridResourceDTO resource, NetworkGridResourceDto initialDto, LocalizedMapperSettings settings, List<MapperSettings> settingsList)
        {
            var dto = new NetworkGridResourceDto
            {
                AlarmActiveSince = resource.AlarmActiveSince,
                AlarmDelay = resource.AlarmDelay,
                AlarmElapsedTime = resource.AlarmElapsedTime,
                AlarmInternalState = (int)resource.AlarmState,
                CalculatedName = resource.CalculatedName,
                CalculatedShortName = resource.CalculatedShortName,
                Enabled = resource.Enabled,
                HierarchicalId = resource.HierarchicalId,
                Id = resource.Id,
                IsOnLine = resource.IsOnLine,
                LogicalName = string.IsNullOrEmpty(resource.LogicalName) ? null : resource.LogicalName,
                LogicalShortName = string.IsNullOrEmpty(resource.LogicalShortName) ? null : resource.LogicalShortName,
                PhysicalName = resource.PhysicalName,
                PhysicalShortName = resource.PhysicalShortName,
                PreCheck = resource.PreCheck,
                ResourceCode = resource.ResourceCode,
                ResourceType = (int)resource.ResourceType,
                Color = string.IsNullOrEmpty(resource.Color) ? null : resource.Color,
                ResourceMatchedAfterOfflineScan = resource.ResourceMatchedAfterOfflineScan == true ? true : (bool?)null,
                IsUserDefinedAlarmThresholdResource = resource.IsUserDefinedAlarmThresholdResource,
                UserDefinedAlarmThresholdLow = resource.UserDefinedAlarmThresholdLow,
                UserDefinedAlarmThresholdHigh = resource.UserDefinedAlarmThresholdHigh,
                Coordinates = _resourceCoordinatesMapper.MapToDto(resource.Coordinates)
                
            };

            // The logical space of the supervisor singleton is indexed by the resource's
            // coordinates, which ties this grid row to the live resource.
            var logicalResource = Supervisor.TheSupervisor.Instance
                .GetCurrentHierarchy().LogicalSpace[resource.Coordinates];

            int? alarmInstanceId = null;
            // The id is set only when the live value is an alarm-state value whose alarm has a
            // current instance. A null lookup result, another value type or no current instance
            // leaves the id null.
            var alarmCurrentValue = logicalResource?.CurrentValue as AlarmStateResourceValue;

            if (alarmCurrentValue?.Alarm?.CurrentInstance != null)
                alarmInstanceId = alarmCurrentValue.Alarm.CurrentInstance.PersistenceState.Id;

            dto.AlarmInstanceId = alarmInstanceId;

            return dto;
        }
    }
}
