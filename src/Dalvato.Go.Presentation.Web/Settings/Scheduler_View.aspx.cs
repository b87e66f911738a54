using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.UI.WebControls;
using Dalvato.Go.Constants;
using Dalvato.Go.Business.ScheduledActions.Actions;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Business.Offline;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Business.Filters.Adaptive;
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Presentation.Web.Settings
{
    /// <summary>
    /// Summary description for Scheduler_View.
    /// </summary>
    public partial class Scheduler_View : WebPage
    {
        /// <summary>
        /// Returns the Business Function Id
        /// </summary>
        protected override int BusinessFunctionId
        {
            get { return BusinessFunctionConstants.NO_BUSINESS_FUNCTION; }
        }

        /// <summary>
        /// Renders the icon denoting the type of the scheduled action.
        /// </summary>
        private const string ImageTag = @"<img src='{0}' style='margin-right:5px' title='{1}'></img>";
        private const string IconFolder = @"/media/img/Others/ActionSheduler/";
        private readonly string _commandIcon = IconFolder + @"act_command.gif";
        private readonly string _dataExportIcon = IconFolder + @"act_data_export.png";
        private readonly string _parWriteIcon = IconFolder + @"act_param_write.gif";
        private readonly string _warningIcon = IconFolder + @"validation_warning.gif";

        /// <summary>
        /// Gets the device list used by the predefined filter of a scheduled action
        /// </summary>
        /// <param name="offlineSite">The Offline web site object</param>
        /// <param name="scheduledAction">The scheduled action</param>
        /// <returns></returns>
        public static List<string> GetDeviceIdListProjectingToOfflineSite(OfflineSite offlineSite, ScheduledAction scheduledAction)
        {
            //all the devices covered by the OfflineSite
            List<OfflineDevice> allDevicesOnOfflineSite = offlineSite.Interfaces.SelectMany(x => x.Devices).ToList();

            List<string> preselectedDeviceIdList = new List<string>();

            // Actions without a filter yield an empty list, which the page shows as zero devices.
            ScheduledActionWithFilter scheduledActionWithFilter = scheduledAction as ScheduledActionWithFilter;

            if (scheduledActionWithFilter != null)
            {
                //we are going to assume that there will ALWAYS be a predefined filter present - otherwise Scheduled Actions wouldn't have been written like they have been.
                foreach (AdaptiveSelector selector in scheduledActionWithFilter.Filter.Selectors)
                {
                    foreach (AdaptiveInterfaceSelector interfaceSelector in selector.Interfaces)
                    {

                        // An interface selector without devices means every site device on that
                        // interface; explicit device selectors are handled by the loop below.
                        if (interfaceSelector.Devices.Count == 0)
                        {
                            //if there are no specified devices; take every device of the site belonging to the interface

                            //determine all the devices belonging to this interface
                            var devicesMatchingInterface =
                                allDevicesOnOfflineSite.Where(x => x.OfflineInterfaceId.ToString() == interfaceSelector.FilterOnId).ToList();

                            //add all the ids to our preselected list
                            preselectedDeviceIdList.AddRange(devicesMatchingInterface.Select(x => x.Coordinates.ToString()).ToList());

                        }

                        foreach (AdaptiveDeviceSelector adaptiveDeviceSelector in interfaceSelector.Devices)
                        {
                            // Device ids take the form "interfaceId.address", the same text
                            // compared against device Coordinates, e.g. "3" and "12" give "3.12".
                            string preselectedDeviceId = interfaceSelector.FilterOnId + "."
                                                         + adaptiveDeviceSelector.FilterOnAddress;

                            //verify that the device does actually exist on the site before adding it to the list
                            if (allDevicesOnOfflineSite.Exists(x => x.Coordinates.ToString() == preselectedDeviceId))
                                preselectedDeviceIdList.Add(preselectedDeviceId);
                        }


                    }
                }
            }

            return preselectedDeviceIdList;

        }


        /// <summary>
        /// On Page Load
        /// </summary>
        /// <param name="sender">The source of the event.</param> 
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Startup data tells client script whether the page is in offline mode.
            SetJsStartupData();

            SetLabels();
            RenderPage();
        }

        /// <summary>
        /// Renders the actions list containing the scheduled actions.
        /// </summary>
        private void RenderPage()
        {
            StringBuilder sb = new StringBuilder();

            // BODY
            sb.Append(@"<table class=""groupslist""><thead><tr>");
            sb.Append(@"<th style=""width:60px"" scope=""col"">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.TYPE)) + @"</th>");
            sb.Append(@"<th scope=""col"">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.NAME)) + @"</th>");
            sb.Append(@"<th scope=""col"">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.DESCRIPTION)) + @"</th>");
            sb.Append(@"<th scope=""col"">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.EXECUTION_SCHEDULE)) + @"</th>");
            sb.Append(@"<th scope=""col"">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.NEXT_EXECUTION)) + @"</th>");
            sb.Append(@"</tr></thead><tbody>");

            List<ScheduledAction> actionList;
            OfflineSite offlineSite = null;
            List<CommandModel> offlineCommandList = new List<CommandModel>();

            // Offline mode reads actions from the site stored in the session, sorted by name;
            // online mode takes the supervisor's configured list in its own order.
            if (SessionHelper.IsInOfflineNetworkMode)
            {
                offlineSite = Networks_Offline.GetCurrentOfflineSiteFromSession(SessionHelper);

                actionList =
                    (from scheduledAction in offlineSite.ScheduledActions
                        select scheduledAction.ScheduledAction).OrderBy(x => x.ActionName).ToList();

                //Get all the commands so that we can translate the names of the commands if required.
                List<OfflineDevice> offlineDevices =
                    offlineSite.Interfaces.SelectMany(x => x.Devices).ToList();

                // Command definitions are collected from the drivers so offline scheduled commands
                // can be shown with their translated names.
                offlineCommandList = OfflineNetworkDriverHelpers.GetCommandFromDrivers(offlineDevices);
            }
            else
            {
                actionList = Supervisor.ScheduledActions.Configuration.Actions;
            }

            //create the list of scheduled actions

            foreach (var scheduledAction in actionList)
            {
                // begin on a cell
                sb.Append(@"<tr><td>");

                // Append the task type icon into the cell
                switch (scheduledAction)
                {
                    case ScheduledCommand _:
                        sb.AppendFormat(ImageTag, _commandIcon, "");
                        break;
                    case ScheduledParameterWriting _:
                        sb.AppendFormat(ImageTag, _parWriteIcon, "");
                        break;
                    case ScheduledDataExport _:
                        sb.AppendFormat(ImageTag, _dataExportIcon, "");
                        break;
                }

                // Both warnings can appear together; each adds its own icon with a tooltip giving
                // the limit that disabled the action.
                if (scheduledAction.Schedule.PeriodicityOverflowsGenericSettingsThresholds)
                {
                    // ... to prevent the task from overloading the system, the action was disabled.
                    string minimumPeriod = Translation.TimeSpan(CultureInfo,
                        (TimeSpan)GenericSettings.SchedulerPeriodicSchedulesMinimumPeriod,
                        TimeSpanFormat.Compact);
                    GenericSetting<int> maxFrequency = GenericSettings.SchedulerDailyWeeklySchedulesMaxAllowedTimesOfDay;
                    sb.AppendFormat(ImageTag, _warningIcon,
                        SanitizationHelper.Sanitize(string.Format(DictionaryConstants.ScheduledActionDisabledByMaxFrequencyLimit[CultureInfo],
                            minimumPeriod, maxFrequency)));
                }

                if (scheduledAction.TaskOfThisActionDisabledBecauseTooManyActive)
                {
                    // ... to respect the limited resources available within the system, the task was disabled.
                    sb.AppendFormat(ImageTag, _warningIcon,
                        SanitizationHelper.Sanitize(string.Format(
                            DictionaryConstants.ScheduledTaskIfThisActionDisabledByMaxActiveTasksLimitX[CultureInfo],
                            GenericSettings.SchedulerMaxNumberOfTasks.Value)));
                }

                // end this cell
                sb.Append(@"</td>");

                // Action name
                string disabledAttribute = scheduledAction.ActionDisabled ? @" class=""disabled""" : "";
                string actionName = SanitizationHelper.Sanitize(scheduledAction.ActionName);
                sb.Append(@"<td><strong " + disabledAttribute + ">" + actionName + @"</strong></td>");


                //number of devices included in the projection flag
                int numDevicesProjected;
                if (SessionHelper.IsInOfflineNetworkMode)
                {
                    List<string> deviceIdList = GetDeviceIdListProjectingToOfflineSite(offlineSite, scheduledAction);
                    numDevicesProjected = deviceIdList.Count;
                }
                else
                {
                    SiteProjection sp = scheduledAction.Project(TheSupervisor.Instance.CurrentSite);
                    // A null projection is treated as zero devices.
                    numDevicesProjected = (sp != null) ? sp.Devices.Count : 0;
                }

                //if the next execution is after the end date then set it to never happening at all.
                DateTime? nextExecution = scheduledAction.Schedule.Schedule.NextExecution;
                // A next run falling after the schedule end is displayed as never.
                if (nextExecution != null && scheduledAction.Schedule.End != null && nextExecution > scheduledAction.Schedule.End)
                    nextExecution = null;

                // Action
                string actionType = Translation.ScheduledAction(CultureInfo, scheduledAction);

                //check for a offline customised scheduled command
                if (SessionHelper.IsInOfflineNetworkMode)
                {
                    switch (scheduledAction)
                    {
                        case ScheduledCommand scheduledCommand:
                            // Ids are matched as strings; with no match the command is null when
                            // passed to the translator.
                            CommandModel matchingCommand =
                                offlineCommandList.FirstOrDefault(x => x.Id.ToString() == scheduledCommand.IdAsString);
                            actionType =
                                Translation.OfflineScheduledActionCommand(CultureInfo, scheduledCommand, matchingCommand);
                            break;
                    }
                }

                // The singular label is used only for exactly one device, so zero uses the plural,
                // e.g. "Command (0 devices)".
                string numOfDevicesString = (numDevicesProjected != 1) ? DictionaryConstants.DEVICES[CultureCode] : DictionaryConstants.DEVICE[CultureCode];
                // All translated and user text is sanitized before being concatenated into the
                // table markup.
                string numDevices = string.Format("{0} ({1} {2})", SanitizationHelper.Sanitize(actionType), numDevicesProjected, SanitizationHelper.Sanitize(numOfDevicesString).ToLower());
                string nextExecutionDate = SanitizationHelper.Sanitize(nextExecution == null ? DictionaryConstants.Never[CultureInfo] : Translation.DateTimeShort(CultureInfo, nextExecution.Value));
                string schedule = SanitizationHelper.Sanitize(Translation.Schedule(CultureInfo, scheduledAction.Schedule));
                sb.Append(@"<td>" + numDevices + @"</td><td>" + schedule + @"</td><td>" + nextExecutionDate + @"</td>");
                
                // end row cell
                sb.Append(@"</tr>");
            }

            sb.Append(@"</tbody></table>");

            Literal1.Text = sb.ToString();
        }

        ///<summary>
        /// Sets the images.
        ///</summary>
        protected override void SetImages()
        {
        }

        /// <summary>
        /// Sets the JS startup data.
        /// </summary>
        private void SetJsStartupData()
        {
            var startUpData = new
            {
                isInOfflineMode = SessionHelper.IsInOfflineNetworkMode,
            };

            LiteralJsStartupData.SetStartUpData(startUpData, "startUpData");
        }

        /// <summary>
        /// Sets the labels.
        /// </summary>
        protected override void SetLabels()
        {
            listTitle.InnerText = Translate(DictionaryConstants.SCHEDULE_ACTIONS);
        }

        /// <summary>
        /// Sets the title.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.SCHEDULER));
            PageTitle1.AddLevel(Translate(DictionaryConstants.VIEW_SUMMARY));
        }
    }
}
