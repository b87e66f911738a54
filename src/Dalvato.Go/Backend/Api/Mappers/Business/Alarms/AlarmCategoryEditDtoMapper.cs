/*
 * Builds the edit-form DTO for an alarm category, reducing its timeframes and actions to
 * persistence ids and its devices to coordinate strings. Selected alarms are not read from the
 * category directly: each candidate in the settings' AllDistinctAlarms is kept only if the
 * category's alarm coordinates hold a matching resource id. Both selection lists are then joined
 * into comma-separated strings, so each "post" value starts out equal to its "pre" list.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Backend.Shared.Dto.Business.Alarms;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Ids;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Alarms;

namespace Dalvato.Go.Backend.Api.Mappers.Business.Alarms
{
    public class AlarmCategoryEditDtoMapper : BaseMapper<AlarmCategory, AlarmCategoryEditDto, AlarmCategoryEditDtoMapperSettings>
    {
        /// <summary>
        /// Timeframes, Actions and DeviceCoordinates are enumerated without null checks, so the
        /// category must supply all three, or the foreach throws.
        /// </summary>
        protected override AlarmCategoryEditDto OnMap(AlarmCategory category, AlarmCategoryEditDto initialDto, AlarmCategoryEditDtoMapperSettings settings, List<MapperSettings> settingsList)
        {
            AlarmCategoryEditDto dto = new AlarmCategoryEditDto();

            dto.Name = category.Name;
            dto.Enabled = category.IsEnabled;
            dto.Escalate = category.Escalate;
            dto.Id = category.PersistenceState.Id;
            dto.DeviceFilter = category.DeviceFilter;
            dto.AlarmFilter = category.AlarmFilter;
            dto.Level = category.LevelNumeric; 
            dto.AppliesToAllAlarms = category.AppliesToAllAlarms;
            dto.AppliesToAllDevices = category.AppliesToAllDevices;

            // Timeframe mapping
            foreach (var timeframe in category.Timeframes)
            {
                dto.Timeframes.Add(timeframe.PersistenceState.Id);
            }

            // Actions mapping
            foreach (AbstractBusinessAction action in category.Actions)
            {
                dto.Actions.Add(action.PersistenceState.Id);
            }

            // Devices mapping (associated)
            foreach (DeviceCoordinates device in category.DeviceCoordinates)
            {
                // Each device is stored by its ToString text, which is the same string that
                // PostSelectedDeviceIds joins below.
                dto.PreSelectedDeviceIds.Add(device.ToString()); 
            }

            // Example: two devices whose text is "A" and "B" give "A,B"; with no devices the
            // result is an empty string.
            dto.PostSelectedDeviceIds = string.Join(",", dto.PreSelectedDeviceIds);

            Set<ResourceCoordinates> coordinates = category.AlarmCoordinates;
            // Matching compares each candidate's ResourceId with each coordinate's
            // ResourceId.ToString(), so both sides are compared as text. The result follows the
            // order of AllDistinctAlarms, not the category, and a candidate listed twice is added
            // twice.
            foreach (ResourceCoordinatesDto alarmResource in settings.AllDistinctAlarms)
            {
                if (coordinates.Any(x => alarmResource.ResourceId == x.ResourceId.ToString()))
                {
                    dto.PreSelectedAlarmIds.Add(alarmResource.ResourceId.ToString());
                }
            }
            dto.PostSelectedAlarmIds = string.Join(",", dto.PreSelectedAlarmIds);

            return dto;
        }
    }

    /// <summary>
    /// Adds the candidate alarms that the edit form can choose from. OnMap filters this list
    /// against the category.
    /// </summary>
    public class AlarmCategoryEditDtoMapperSettings : LocalizedMapperSettings
    {
        public List<ResourceCoordinatesDto> AllDistinctAlarms { get; set; }
    }
}
