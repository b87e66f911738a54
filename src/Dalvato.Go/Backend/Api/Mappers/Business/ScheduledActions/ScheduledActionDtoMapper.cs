/*
 * Turns a stored scheduled action into the DTO the web frontend lists and edits, the reverse of
 * ScheduledActionMapper. OnMap always fills the identity fields, the limit messages, the device
 * count, the next execution, the schedule text and the description, all translated with the
 * culture resolved from the settings. When FillDetails is set it also creates ActionDetails and
 * fills the filter, the type-specific sub-DTO and the schedule-shape DTOs. The static helpers turn
 * times, parameters and profiles into the string forms that ScheduledActionMapper reads back when
 * the action is posted again.
 */
using Dalvato.Go.Backend.Shared.Dto.Business.ScheduledActions;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Business.ScheduledActions.Actions;
using Dalvato.Go.Business.ScheduledActions.Schedules;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Storage;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Backend.Api.Mappers.Business.ScheduledActions
{
    public class ScheduledActionDtoMapper : BaseMapper<ScheduledAction, ScheduledActionDto, ScheduledActionDtoMapperSettings>
    {
        #region Private methods

        /// <summary>
        /// Returns the key of the given <paramref name="profile"/> inside the <paramref name="profiles"/> dictionary.
        /// </summary>
        private static string GetProfileKey(IResourceProfile profile, Dictionary<string, IResourceProfile> profiles)
        {
            // Without a profile dictionary there is no key to find, so the export is sent with a
            // null ProfileKey.
            if (profiles == null)
            {
                return null;
            }

            // Reverse lookup by reference equality on the profile object: a linear scan that
            // returns the first matching key, or null when the profile is not in the dictionary.
            return profiles.Where(pair => pair.Value == profile).Select((pair) => pair.Key).FirstOrDefault();
        }

        /// <summary>
        /// Two-digit hour and minute, so 7:05 becomes "07:05".
        /// </summary>
        private static string Padded(Dalvato.Go.Common.DataTypes.Time time) => $"{time.Hour:00}:{time.Minute:00}";
        /// <summary>
        /// Newtonsoft JSON of the parameter list; ScheduledActionMapper deserializes
        /// SerializedParameters back into List&lt;ParameterWrite&gt;.
        /// </summary>
        private static string SerializeParameters(IEnumerable<ParameterWrite> parameters) => JsonConvert.SerializeObject(parameters);
        /// <summary>
        /// Joins the padded times with spaces, so [8:00, 17:30] gives "08:00 17:30"; a null or
        /// empty list falls back to ConfigurationSchedule.DefaultDailyTime, so the string is never
        /// empty.
        /// </summary>
        private static string SerializeTimes(List<Dalvato.Go.Common.DataTypes.Time> times)
            => times?.Count > 0 ? string.Join(" ", times.Select(Padded)) : Padded(Dalvato.Go.Business.ScheduledActions.ConfigurationSchedule.DefaultDailyTime);

        #endregion


        public ScheduledActionDtoMapper()
        {
        }

        protected override ScheduledActionDto OnMap(ScheduledAction scheduledAction, ScheduledActionDto initialDto, ScheduledActionDtoMapperSettings settings, List<MapperSettings> settingsList)
        {
            ScheduledActionDto result = new ScheduledActionDto
            {
                Id = scheduledAction.Id,
                ActionDisabled = scheduledAction.ActionDisabled,
                ActionName = scheduledAction.ActionName
            };

            // ActionDetails exists only in this mode, and every later FillDetails block writes
            // into it, so those blocks depend on this one.
            if (settings.FillDetails)
            {
                result.ActionDetails = new ScheduledActionDetailDto();
                result.ActionDetails.ScheduleStart = scheduledAction.Schedule.Start;
                result.ActionDetails.ScheduleEnd = scheduledAction.Schedule.End;
                result.ActionDetails.RetryDuration = scheduledAction.Retry.ActionDuration.ToString();
                result.ActionDetails.RetryTimeout = scheduledAction.Retry.Timeout.ToString();
            }

            // The sub-DTO for the concrete type is created even without details, so the client can
            // tell the type; its fields are filled only under FillDetails below, and any other
            // action type leaves all three null.
            if (scheduledAction is ScheduledCommand)
            {
                result.Command = new ScheduledCommandDto();
            }
            else if (scheduledAction is ScheduledDataExport)
            {
                result.DataExport = new SchedualedDataExportDto();
            }
            else if (scheduledAction is ScheduledParameterWriting)
            {
                result.ParameterWriting = new ScheduledActionParameterWritingDto();
            }
            
            // This single culture is used for every translated string below.
            var culture = settings.GetCulture(settingsList);

            // The message is formatted with the compact minimum period and the maximum number of
            // times per day taken from the generic settings.
            if (scheduledAction.Schedule.PeriodicityOverflowsGenericSettingsThresholds)
            {
                string minimumPeriodTranslation = Translation.TimeSpan(culture, GenericSettings.SchedulerPeriodicSchedulesMinimumPeriod, BusinessObjects.TimeSpanFormat.Compact);
                var maximumAllowedTimesTranslation = GenericSettings.SchedulerDailyWeeklySchedulesMaxAllowedTimesOfDay;
                result.SchedulePeriodicityOverflowsGenericSettingsThresholdsMessage = string.Format(DictionaryConstants.ScheduledActionDisabledByMaxFrequencyLimit[culture], minimumPeriodTranslation, maximumAllowedTimesTranslation);
            }

            if (scheduledAction.TaskOfThisActionDisabledBecauseTooManyActive)
            {
                result.TaskOfThisActionDisabledBecauseTooManyActiveMessage = string.Format(DictionaryConstants.ScheduledTaskIfThisActionDisabledByMaxActiveTasksLimitX[culture], GenericSettings.SchedulerMaxNumberOfTasks.Value);
            }

            // The list stays empty and the count stays 0 when the action resolves no project for
            // the given hierarchy.
            List<string> selectedDeviceIds = new List<string>();
            var project = scheduledAction.Project(settings.Hierarchy);
            int totalDevicesCount = project?.Devices.Count ?? 0;
            // selection is the same object as project, so the count and the ids come from the same
            // device list.
            var selection = project;
            if (selection != null)
            {
                selectedDeviceIds = selection.Devices.Select(x => x.Coordinates.ToString()).ToList();
            }
            result.AffectedDeviceCount = totalDevicesCount;
            if (settings.FillDetails)
            {
                result.ActionDetails.SelectedDeviceIds = selectedDeviceIds;
            }
            
            // A next execution that falls after the schedule's End can never happen, so it is
            // cleared and shown as "Never"; for example, End at 10:00 with a computed next run at
            // 11:00 yields "Never".
            var nextExecution = scheduledAction.Schedule.Schedule.NextExecution;
            // it's important that NextExecution is null if we don't exactly know.
            if (nextExecution.HasValue)
            {
                if (scheduledAction.Schedule.End.HasValue)
                {
                    if (nextExecution.Value > scheduledAction.Schedule.End.Value)
                    {
                        nextExecution = null;
                    }
                }
            }
            result.NextExecution = nextExecution.HasValue
                ? Translation.DateTimeShort(culture, nextExecution.Value)
                : DictionaryConstants.Never[culture];

            result.ScheduleValue = Translation.Schedule(culture, scheduledAction.Schedule);

            // The description is translated from the whole action, so it can reflect type-specific
            // content.
            string description = Translation.ScheduledAction(culture, scheduledAction);
            result.Description = description;

            if (settings.FillDetails)
            {
                // The filter text and its culture's native name go to the client; actions without
                // a filter report an empty AdaptiveFilter in the system language.
                var filteredAction = scheduledAction as ScheduledActionWithFilter;
                if (filteredAction != null)
                {
                    result.ActionDetails.Filters = filteredAction.Filter.ToString();
                    result.ActionDetails.Culture = filteredAction.Filter.CultureInfo.NativeName;
                }
                else
                {
                    //Conventionally, if a task does not specify a filter, it means that it uses an empty filter.
                    result.ActionDetails.Filters = new Dalvato.Go.Business.Filters.Adaptive.AdaptiveFilter { Culture = GenericSettings.SystemLanguage.Value }.ToString();
                    result.ActionDetails.Culture = GenericSettings.SystemLanguage.Culture.NativeName;
                }

                // Checked as a chain of Command, ParameterWriting and DataExport; the matching
                // sub-DTO was already created above, so writing into it cannot hit a null.
                var command = scheduledAction as ScheduledCommand;
                if (command != null)
                {
                    result.Command.CommandId = command.IdAsString;
                }
                else
                {
                    var param = scheduledAction as ScheduledParameterWriting;
                    if (param != null)
                    {
                        // A parameter map file takes precedence, and inline parameters are
                        // serialized only when no map is set, which is the same precedence
                        // ScheduledActionMapper applies on save.
                        if (param.Parameters.Map != null)
                        {
                            result.ParameterWriting.ParamFileName = param.Parameters.Map.FileName;
                        }
                        else
                        {
                            result.ParameterWriting.SerializedParameters = SerializeParameters(param.Parameters.Write);
                        }
                    }
                    else
                    {
                        var export = scheduledAction as ScheduledDataExport;
                        if (export != null)
                        {
                            #region Profile name is now mapped by its key

                            // The ScheduledDataExport objects mapped by this "Mapper" are not connected to a 
                            // profile. The profile itself is mapped as a string (name of the profile). The name of
                            // the profile is converted into a "Profile Key" string and sent to the frontend.
                            // The profile key is like: "h.---------0009", but it can also be like: "f.--------0002.--------0003". 
                            // The difference is that recipes are coded with "f" so the profile can be connected to a
                            // device family, while historicals are coded with "h" since they are not connected
                            // to a specific device family.
                            // Since the export does not specify if the profile is an historical or a recipe, we
                            // try to guess it from the name of the key ("Profile Key").
                            // The "profiles" object is a dictionary of all profiles, indexed by their profile key (string).
                            result.DataExport.ProfileKey = GetProfileKey(export.Profile, settings.Profiles);

                            #endregion
                            // A missing folder is sent as a false flag plus an empty path, never
                            // as a null path.
                            result.DataExport.HasExportFolder = (export.Folder != null);
                            result.DataExport.ExportFolder = (export.Folder != null) ? export.Folder.Path : string.Empty;
                            // Recipients count as present only when the Addresses string is
                            // non-empty, so a recipients object with empty addresses is reported
                            // as having none.
                            var hasEmailRecipients = export.EmailRecipients != null && !string.IsNullOrEmpty(export.EmailRecipients.Addresses);
                            result.DataExport.HasExportEmailRecipients = hasEmailRecipients;
                            result.DataExport.ExportEmailRecipients = hasEmailRecipients ? export.EmailRecipients.Addresses : string.Empty;
                            result.DataExport.HasExportCsv = export.ExportCsv;
                            result.DataExport.HasExportPdf = export.ExportPdf;
                            result.DataExport.HasExportPrint = export.ExportPrint;
                            // The enum is sent as its integer value, and ScheduledActionMapper
                            // casts it back to ExportPeriodType.
                            result.DataExport.ExportPeriod = (int) export.ExportPeriod;
                            result.DataExport.ExportVariations = export.ExportVariations;
                            result.DataExport.ExportUndersamplingIndex = export.UndersamplingPeriodIndex;
                        }
                    }
                }

                // Each schedule shape is tested on its own; a shape that matches none of the
                // three, such as on-demand, leaves all three schedule DTOs null.
                var scheduleObj = scheduledAction.Schedule.ScheduleAsObject;

                if (scheduleObj is SchedulePeriodic)
                {
                    var schedulePeriodic = scheduleObj as SchedulePeriodic;
                    // TimeSpan.ToString text, which ScheduledActionMapper turns back into a period
                    // with TimeSpan.Parse.
                    result.ScheduleTimePeriodic = new ScheduleTimePeriodic
                    {
                        PeriodTime = schedulePeriodic.Period.ToString()
                    };
                }

                var scheduleDaily = scheduleObj as ScheduleDaily;
                if (scheduleDaily != null)
                {
                    result.ScheduleTimeDaily = new ScheduleTimeDaily
                    {
                        PeriodInt = scheduleDaily.Period,
                        SerializedTimes = SerializeTimes(scheduleDaily.TimesOfDay)
                    };
                }

                var scheduleWeekly = scheduleObj as ScheduleWeekly;
                if (scheduleWeekly != null)
                {
                    result.ScheduleTimeWeekly = new ScheduleTimeWeekly
                    {
                        PeriodInt = scheduleWeekly.Period,
                        SerializedTimes = SerializeTimes(scheduleWeekly.TimesOfDay),
                        Days = scheduleWeekly.ListOfDays
                    };
                }
            }

            return result;
        }
    }

    /// <summary>
    /// FillDetails switches on the detail mapping, Hierarchy is passed to the action to resolve its
    /// project and devices, and Profiles supplies the keys for data exports.
    /// </summary>
    public class ScheduledActionDtoMapperSettings : LocalizedMapperSettings
    {
        public bool FillDetails { get; set; }
        public IGeneralHierarchy Hierarchy { get; set; }
        
        /// <summary>
        /// Keyed by profile key; the setter is internal, so only this assembly can fill it, and a
        /// null dictionary yields a null ProfileKey.
        /// </summary>
        public Dictionary<string, IResourceProfile> Profiles { get; internal set; }
    }
}
