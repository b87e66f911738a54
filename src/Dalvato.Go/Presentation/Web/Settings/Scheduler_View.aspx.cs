/*
 * Renders a read-only HTML table of the scheduler's configured actions. Page_Load first publishes
 * startup data for client script, holding the offline network mode flag, and sets the list title.
 * It then fetches the scheduler data from the backend, and RenderPage builds the table as a string
 * into Literal1. Each row shows an icon for the action type and warning icons whose tooltips carry
 * backend messages. It also shows the name, styled when the action is disabled, the description
 * with a device count, the schedule and the next execution.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Exceptions;
using Dalvato.Go.Backend.Shared.ModuleInfo;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web;
using Dalvato.Go.Presentation.Web.UC;
using System.Text;
using Dalvato.Go.Backend.Shared.Dto.Business.ScheduledActions;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class Scheduler_View : WebPage
    {
        protected Content Script1;
        protected Content ContentCSS;
        protected Content Content3;
        protected LiteralPageJsonStartupData LiteralJsStartupData;
        protected HtmlGenericControl listTitle;
        protected Literal Literal1;
        protected Content Content4;
        protected SubtabMenuScheduler SubtabMenuScheduler1;
        protected Content Content5;
        protected PageTitle PageTitle1;

        protected override int BusinessFunctionId
        {
            get { return 0; }
        }

        /// <summary>
        /// Icon paths share one folder. They are used as the src of ImageTag.
        /// </summary>
        private readonly string _parWriteIcon = "/media/img/Others/ActionSheduler/" + "act_param_write.gif";
        private readonly string _commandIcon = "/media/img/Others/ActionSheduler/" + "act_command.gif";
        private readonly string _dataExportIcon = "/media/img/Others/ActionSheduler/" + "act_data_export.png";
        private readonly string _warningIcon = "/media/img/Others/ActionSheduler/" + "validation_warning.gif";
        /// <summary>
        /// Format slot {0} is the image source and {1} is the tooltip. Type icons pass an empty
        /// tooltip, and warning messages are HTML-encoded before they go into {1}.
        /// </summary>
        private const string ImageTag = "<img src='{0}' style='margin-right:5px' title='{1}'></img>";

        protected void Page_Load(object sender, EventArgs e)
        {
            SetJsStartupData();
            SetLabels();

            var dto = Get<Dto<SchedulerControllerDto>>("settings-scheduler");
            var respDto = dto.Data;
            
            RenderPage(respDto);
        }

        private void RenderPage(Dto<SchedulerControllerDto> respDto)
        {
            var page = new StringBuilder();

            // Header cells are translated for the current culture. The row loop below must write
            // five cells per row to match them.
            page.Append(@"<table class=""groupslist"">
				    <thead>
				        <tr>
                            <th style=""width:60px"" scope=""col"">" + Translate(DictionaryConstants.TYPE) + @"</th>
                            <th scope=""col"">" + Translate(DictionaryConstants.NAME) + @"</th>
                            <th scope=""col"">" + Translate(DictionaryConstants.DESCRIPTION) + @"</th>
                            <th scope=""col"">" + Translate(DictionaryConstants.EXECUTION_SCHEDULE) + @"</th>
                            <th scope=""col"">" + Translate(DictionaryConstants.NEXT_EXECUTION) + @"</th>
                        </tr>
					</thead>
            <tbody>");

            foreach (var actionDto in respDto.Result.ScheduledActions)
            {
                page.Append("<tr><td>");

                // Icons
                // Command
                if (actionDto.Command != null)
                {
                    page.AppendFormat(ImageTag, _commandIcon, "");
                }
                // Parameter writing
                else if (actionDto.ParameterWriting != null)
                {
                    page.AppendFormat(ImageTag, _parWriteIcon, "");
                }
                // Data export
                else if (actionDto.DataExport != null)
                {
                    page.AppendFormat(ImageTag, _dataExportIcon, "");
                }

                // Schedule warnings / alerts
                var scheduleOverflowAlert = actionDto.SchedulePeriodicityOverflowsGenericSettingsThresholdsMessage;
                // The two warnings are checked separately, so a row can show zero, one or two
                // warning icons after its type icon.
                if (!string.IsNullOrEmpty(scheduleOverflowAlert))
                {
                    page.AppendFormat(ImageTag, _warningIcon, System.Net.WebUtility.HtmlEncode(scheduleOverflowAlert));
                }

                // Too many tasks at the same time
                var maxNumberOfParallelTasks = actionDto.TaskOfThisActionDisabledBecauseTooManyActiveMessage;
                if (!string.IsNullOrEmpty(maxNumberOfParallelTasks))
                {                
                    page.AppendFormat(ImageTag, _warningIcon, System.Net.WebUtility.HtmlEncode(maxNumberOfParallelTasks));
                }

                page.Append("</td>");

                // Data
                var stylePart = actionDto.ActionDisabled ? " class=\"disabled\"" : "";

                var actionName = actionDto.ActionName.Sanitize();
                page.Append("<td><strong " + stylePart + ">" + actionName + "</strong></td>");

                // The singular label is used only when the count is exactly 1, so 0 and 2 both
                // take the plural. For example, a description "Backup" with a count of 3 becomes
                // "Backup (3 " followed by the lowercased plural label and ")".
                var deviceLabel = actionDto.AffectedDeviceCount == 1 ? DictionaryConstants.DEVICE[CultureCode] : DictionaryConstants.DEVICES[CultureCode];
                var deviceCount = $"{actionDto.Description} ({actionDto.AffectedDeviceCount} {deviceLabel.ToLower()})";

                var nextExecution = actionDto.NextExecution.Sanitize();
                var scheduleValue = actionDto.ScheduleValue.Sanitize();
                // The whole composed text is sanitized, so the description and the label are both
                // covered.
                var data = deviceCount.Sanitize();
                page.Append($"<td>{data}</td><td>{scheduleValue}</td><td>{nextExecution}</td>");

                page.Append("</tr>");
            }
            page.Append("</tbody></table>");

            Literal1.Text = page.ToString();
        }

        protected override void SetImages()
        {
            //Add any images that need to be set to the appropriate control here
        }

        private void SetJsStartupData()
        {
            // Anonymous object published to client script under the name "startUpData".
            var startUpData = new
            {
                inOfflineNetworkMode = SessionHelper.IsInOfflineNetworkMode
            };

            LiteralJsStartupData.SetStartUpData(startUpData, "startUpData");
        }

        protected override void SetLabels()
        {
            listTitle.InnerText = Translate(DictionaryConstants.SCHEDULE_ACTIONS);
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.SCHEDULER));
            PageTitle1.AddLevel(Translate(DictionaryConstants.VIEW_SUMMARY));
        }

        public override string RouteId
        {
            get
            {
                return "scheduler-settings";
            }
        }
    }
}
