/*
 * Builds the detail view of a historical alarm instance: the actions taken, the status history and
 * the instance note. Each action is resolved by id against the global action list and, when a
 * category id is recorded, against the supervisor's alarm categories. Statuses are walked in order
 * while the previous one is remembered, so each entry can flag whether its internal or external
 * state differs from the one before. Timestamps and texts are formatted for the culture from the
 * settings list.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Alarms;
using Dalvato.Go.Alarms.Persistence;
using Dalvato.Go.Backend.Shared.Dto.Business.Alarms;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Backend.Api.Mappers.Business.Alarms
{
    public class HistoricalAlarmInstanceDetailMapper : BaseMapper<HistoricalAlarmInstance, HistoricalAlarmInstanceDetailDto, LocalizedMapperSettings>
    {
        protected override HistoricalAlarmInstanceDetailDto OnMap(HistoricalAlarmInstance alarmInstance, HistoricalAlarmInstanceDetailDto initialDto, LocalizedMapperSettings settings, List<MapperSettings> settingsList)
        {
            var detail = new HistoricalAlarmInstanceDetailDto();

            var culture = settings.GetCulture(settingsList);

            var actionsDto = new List<HistoricalAlarmActionDto>();

            foreach (var action in alarmInstance.Instance.ActionsTaken)
            {
                // The stored edge is a short, so it is compared with TransitionEdge.Rising cast to
                // short.
                var risingEdge = action.TransitionEdge == (short)TransitionEdge.Rising;

                // An action whose business action id is not found in the global provider is left
                // out of the list entirely.
                var alarmAction = Presentation.Common.ActionProvider.Actions.FirstOrDefault(a => a.PersistenceState.Id == action.BusinessActionId);

                if (alarmAction != null)
                {
                    // The category is optional: a missing id, or an id not found among the
                    // supervisor's categories, leaves CategoryName null.
                    var alarmCategory = action.AlarmCategoryId.HasValue ? TheSupervisor.Instance.AlarmCategories.FirstOrDefault(c => c.PersistenceState.Id == action.AlarmCategoryId.Value) : null;

                    // The long action description joins its lines with "<br/>", so the text
                    // carries HTML line breaks; RetryCount is cast to int.
                    var dto = new HistoricalAlarmActionDto
                    {
                        TimeStamp = action.Timestamp.ToString(culture),
                        IsRising = risingEdge,
                        BusinessActionDesciption = Presentation.Common.ActionFormatter.Long(alarmAction, "<br/>", culture),
                        Outcome = Presentation.Common.AlarmFormatter.TranslateActionOutcome(culture, action.Outcome),
                        CategoryName = alarmCategory?.Name,
                        BusinessActionName = alarmAction.Name,
                        RetryCount = (int) action.RetryCount
                    };

                    actionsDto.Add(dto);
                }
            }

            

            var statusesDto = new List<HistoricalAlarmStatusDto>();

            AlarmStatus previousStatus = null;
            foreach (var status in alarmInstance.Instance.Statuses)
            {
                var externalState = status.Value.External;
                var internalState = status.Value.Internal;

                // The first status always counts as changed for both states. Later statuses are
                // flagged only when the value differs from the one just before. Example: (A,X),
                // (A,Y), (B,Y) give internal flags true,false,true and external flags
                // true,true,false.
                var internalChanged = previousStatus == null || !(previousStatus.Value.Internal == internalState);
                var externalChanged = previousStatus == null || !(previousStatus.Value.External == externalState);

                // The same value is computed for every status: it is true only when the instance
                // has an alarm marked AcquisitionStateRefractory, regardless of the individual
                // status.
                var externalIrrelevant = alarmInstance.Instance.Alarm != null && alarmInstance.Instance.Alarm.AcquisitionStateRefractory;

                var dto = new HistoricalAlarmStatusDto()
                          {
                              Timestamp = status.Timestamp.ToString(culture),
                              IsInternalChanged = internalChanged,
                              AlarmInternalState = Presentation.Common.AlarmFormatter.GetAlarmInternalState(culture, internalState),
                              IsExternalChanged = externalChanged,
                              IsExternalIrrelevant = externalIrrelevant,
                              ExternalState = Presentation.Common.AlarmFormatter.GetResourceExternalState(culture, externalState)
                          };

                statusesDto.Add(dto);

                // This must stay at the end of the loop body so that the next iteration compares
                // against this status.
                previousStatus = status;
            }

            detail.Actions = actionsDto;
            detail.Statuses = statusesDto;
            detail.Note = alarmInstance.Instance.Note;

            return detail;
        }
    }
}
