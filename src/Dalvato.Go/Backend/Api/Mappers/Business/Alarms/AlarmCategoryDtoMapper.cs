/*
 * Converts an alarm category into its display DTO, first copying its scalar fields and then adding
 * converted actions and timeframes. Each action and each timeframe is handed to the matching
 * injected mapper. The settings list goes to those child mappers unchanged, so they see the same
 * settings as the parent call.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Api.Mappers.Business.Actions;
using Dalvato.Go.Backend.Shared.Dto.Business.Alarms;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Alarms;

namespace Dalvato.Go.Backend.Api.Mappers.Business.Alarms
{
    public class AlarmCategoryDtoMapper : BaseMapper<AlarmCategory, AlarmCategoryDto, MapperSettings>
    {
        /// <summary>
        /// Either mapper may be null; OnMap then skips the matching collection instead of failing.
        /// </summary>
        private AlarmTimeFrameDtoMapper _timeFrameMapper;
        private BusinessActionDtoMapper _actionMapper;

        public AlarmCategoryDtoMapper(AlarmTimeFrameDtoMapper timeFrameMapper, BusinessActionDtoMapper actionMapper)
        {
            this._timeFrameMapper = timeFrameMapper;
            this._actionMapper = actionMapper;
        }

        /// <summary>
        /// Only settingsList is forwarded to the child mappers; the typed settings argument is not
        /// read here.
        /// </summary>
        protected override AlarmCategoryDto OnMap(AlarmCategory category, AlarmCategoryDto initialDto, MapperSettings settings, List<MapperSettings> settingsList)
        {
            // IsAlarmLevelPlant is true only when Level equals AlarmLevel.Plant, while
            // LevelNumeric is copied as-is alongside it.
            var dto = new AlarmCategoryDto
                      {
                          Id = category.PersistenceState.Id,
                          Name = category.Name,
                          Escalate = category.Escalate,
                          IsActive = category.IsActive,
                          LevelNumeric = category.LevelNumeric,
                          AppliesToAllDevices = category.AppliesToAllDevices,
                          AppliesToAllAlarms = category.AppliesToAllAlarms,
                          IsAlarmLevelPlant = category.Level == AlarmLevel.Plant
                      };

            // Both the source collection and the mapper are checked, so a category without
            // actions, or a mapper built without an action mapper, adds no action entries.
            if (category.Actions != null && this._actionMapper != null)
            {
                foreach (AbstractBusinessAction action in category.Actions)
                {
                    var actionDto = this._actionMapper.Map(action, settingsList);
                    dto.Actions.Add(actionDto);
                }
            }

            // Timeframes use the same guard, and each one is appended as it is enumerated, so the
            // DTO keeps the category's ordering.
            if (category.Timeframes != null && this._timeFrameMapper != null)
            {
                foreach (var interval in category.Timeframes)
                {
                    var timeFrame = this._timeFrameMapper.Map(interval, settingsList);
                    dto.TimeFrames.Add(timeFrame);
                }
            }

            return dto;
        }
    }
}
