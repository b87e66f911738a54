/*
 * Rebuilds a ScheduledAction from the DTO posted by the web frontend, the reverse of
 * ScheduledActionDtoMapper. The concrete type is chosen by the first non-null sub-DTO, in the
 * order Command, ParameterWriting, DataExport; a DTO with none of them throws FormatException.
 * Data exports resolve their profile name through the settings' profile dictionary and copy the
 * last export time from the already configured export with the same Id. After the type-specific
 * part, the common fields, the retry times and the schedule are set on whichever action was built.
 */
using Dalvato.Go.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Dalvato.Go.Backend.Shared.Dto.Business.ScheduledActions;
using Dalvato.Go.Business.Filters.Adaptive;
using Dalvato.Go.Business.Filters.BasicFilterUtilities;
using Dalvato.Go.Business.Filters.Utilities.Atomic;
using Dalvato.Go.Business.ScheduledActions;
using Dalvato.Go.Business.ScheduledActions.Actions;
using Dalvato.Go.Business.ScheduledActions.Schedules;
using Dalvato.Go.Common.Configuration;
using Dalvato.Go.Persistence.DataSerializer;
using Dalvato.Go.Supervisor.ScheduledActions;

namespace Dalvato.Go.Backend.Api.Mappers.Business.ScheduledActions
{
    public class ScheduledActionMapper : BaseMapper<ScheduledActionPostedDto, ScheduledAction, ScheduledActionMapperSettings>
    {
        protected override ScheduledAction OnMap(ScheduledActionPostedDto toSave, ScheduledAction initialDto,
            ScheduledActionMapperSettings settings, List<MapperSettings> settingsList)
        {
            ScheduledAction action;

            // A null or empty filter string becomes an empty AdaptiveFilter; otherwise the string
            // is parsed. Only commands and parameter writings receive it here.
            AdaptiveFilter filterUtilities = string.IsNullOrEmpty(toSave.Filters) ? new AdaptiveFilter() : AdaptiveFilter.Create(toSave.Filters);

            if (toSave.Command != null)
            {
                action = new ScheduledCommand
                {
                    IdAsString = toSave.Command.CommandId,
                    ArgumentsAsString = toSave.Command.CommandArguments,
                    Filter = filterUtilities
                };
            }
            else if (toSave.ParameterWriting != null)
            {
                var param = new ScheduledParameterWriting { Parameters = new ParameterCollectionDescription(), Filter = filterUtilities };

                // A non-empty map file name wins, and the inline JSON parameters are used only
                // when no file is named.
                if (!string.IsNullOrEmpty(toSave.ParameterWriting.ParamFileName))
                {
                    param.Parameters.Map = new ParameterMapReference
                    {
                        FileName = toSave.ParameterWriting.ParamFileName
                    };
                }
                else
                {
                    param.Parameters.Write = JsonConvert.DeserializeObject<List<ParameterWrite>>(toSave.ParameterWriting.SerializedParameters);
                }
                action = param;
            }
            else if (toSave.DataExport != null)
            {
                string profileName = null;              
                // Historical is the default when the export is offline or when the key is missing
                // or unknown.
                ProfileType profileType = ProfileType.Historical;

                // In offline network mode the posted key is ignored and a fixed profile name is
                // used.
                if (settings.IsOfflineNetworkMode)
                {
                    profileName = "DefaultGraph";
                }
                else
                {
                    // The ScheduledDataExport is not tied to a profile. The DTO is tied to the profile key. The key
                    // is just a unique identifier that is generated from some parameters of the profile. The profile
                    // class itself has a name that is used as an unique identifier by the DAL.
                    // This "if" is needed because the profile may not exist any more.
                    // Example: a profile is selected into an action and another user deletes that profile.
                    // When the task list is fetched from the backend API, the profile is signaled with "null".
                    // When tha same task is saved from the web, we check here if the profile exists.
                    // If the profile doesn't exist, no profile name is set.
                    if (toSave.DataExport.ProfileKey != null && settings.Profiles.ContainsKey(toSave.DataExport.ProfileKey))
                    {
                        // The prefix decides the type: "f" gives Recipe and "h" gives Historical,
                        // and any other prefix keeps the Historical default.
                        if (toSave.DataExport.ProfileKey.StartsWith("f"))
                        {
                            profileType = ProfileType.Recipe;
                        }
                        if (toSave.DataExport.ProfileKey.StartsWith("h"))
                        {
                            profileType = ProfileType.Historical;
                        }
                        // The name comes from the dictionary entry; a key that is not in the
                        // dictionary leaves profileName null, so the export is saved without a
                        // profile.
                        profileName = settings.Profiles[toSave.DataExport.ProfileKey].Name;
                    }
                }

                var data = new ScheduledDataExport
                {
                    ProfileName = profileName,
                    ProfileType = profileType
                };

                // Re-saving an existing export keeps its last export time instead of resetting it;
                // a new action has no match and starts without one.
                var existing = Configuration.DataExports.FirstOrDefault(p => p.Id == toSave.Id);
                if (existing != null)
                {
                    if (existing.LastExport.HasValue)
                    {
                        data.LastExport = existing.LastExport;
                    }
                }

                // The Has flags decide; when a flag is false the folder or recipients are dropped
                // even if their text was posted.
                data.Folder = !toSave.DataExport.HasExportFolder 
                    ? null
                    : new DataExportFolder { Path = toSave.DataExport.ExportFolder };

                data.EmailRecipients = !toSave.DataExport.HasExportEmailRecipients
                    ? null
                    : new DataExportEmailRecipients { Addresses = toSave.DataExport.ExportEmailRecipients };

                // The reverse of the integer cast done in ScheduledActionDtoMapper.
                data.ExportPeriod = (ExportPeriodType)toSave.DataExport.ExportPeriod;
                data.ExportVariations = toSave.DataExport.ExportVariations;
                data.UndersamplingPeriodIndex = toSave.DataExport.ExportUndersamplingIndex;
                
                data.ExportCsv = toSave.DataExport.HasExportCsv;
                data.ExportPdf = toSave.DataExport.HasExportPdf;
                data.ExportPrint = toSave.DataExport.HasExportPrint;
                // At least one output format must remain: with CSV, PDF and print all false, CSV
                // is switched on.
                if (!data.ExportCsv && !data.ExportPdf && !data.ExportPrint)
                {
                    data.ExportCsv = true;
                }

                action = data;
            }
            else
            {
                throw new FormatException("Action type not specified");
            }

            action.ActionName = toSave.Name;
            // The DTO carries Enabled while the action stores the inverse.
            action.ActionDisabled = !toSave.Enabled;
            action.Id = toSave.Id;

            // TimeSpan.Parse throws on text that is not a valid time span, so "00:05:00" gives
            // five minutes while an empty or null string makes the mapping fail.
            action.Retry.ActionDuration = TimeSpan.Parse(toSave.RetryDuration);
            action.Retry.Timeout = TimeSpan.Parse(toSave.RetryTimeout);

            // Start and End are trimmed to the minute, and End stays null when none was posted.
            action.Schedule = new ConfigurationSchedule
            {
                Start = toSave.StartDate.TrimToMinute(),
                End = toSave.EndDate.HasValue ? (DateTime?)toSave.EndDate.Value.TrimToMinute() : null
            };
            // The first non-null schedule shape wins; when none is posted, ScheduleAsObject is not
            // set here.
            if (toSave.ScheduleTimePeriodic != null)
            {
                var t = TimeSpan.Parse(toSave.ScheduleTimePeriodic.PeriodTime); 
                action.Schedule.ScheduleAsObject = new SchedulePeriodic { Period = t };
            }
            else if (toSave.ScheduleTimeDaily != null)
            {
                // The space-separated times string is handed over unparsed as TimeAsString.
                action.Schedule.ScheduleAsObject =  new ScheduleDaily { Period = toSave.ScheduleTimeDaily.PeriodInt, TimeAsString = toSave.ScheduleTimeDaily.SerializedTimes };
            }
            else if (toSave.ScheduleTimeWeekly != null)
            {
                action.Schedule.ScheduleAsObject = new ScheduleWeekly { Period = toSave.ScheduleTimeWeekly.PeriodInt, TimeAsString = toSave.ScheduleTimeWeekly.SerializedTimes, ListOfDays = toSave.ScheduleTimeWeekly.Days };
            }
            else if (toSave.ScheduleTimeOnDemand != null)
            {
                action.Schedule.ScheduleAsObject = new ScheduleOnDemand();
            }

            return action;
        }
    }

    public class ScheduledActionMapperSettings : LocalizedMapperSettings
    {
        /// <summary>
        /// When set, data exports get the fixed offline profile name and the posted profile key is
        /// ignored.
        /// </summary>
        public bool IsOfflineNetworkMode { get; set; }
        
        public Dictionary<string, Dalvato.Go.Business.Profiles.IResourceProfile> Profiles { get; internal set; }
    }
}
