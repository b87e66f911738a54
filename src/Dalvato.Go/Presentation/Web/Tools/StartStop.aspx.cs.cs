/*
 * Shows and switches two backend states, data acquisition and the scheduler, each with its own
 * status text, CSS class and start or stop button. Every request starts in Page_Load, which
 * fetches a fresh BaseDto into _dto. Labels are filled on a first load; on a postback the button
 * handlers post a command, keep the returned dto and refill the labels from it. The acquisition
 * logic lives in two public static methods that work only through a StartStopOperationArguments
 * bundle, which GetArguments builds from _dto and this page's controls, so SetLabels and the click
 * handler both need _dto loaded first.
 */
using System;
using System.Globalization;
using System.Web.UI;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Presentation.Web.Tools
{
    using Constants = Dalvato.Go.Constants;
    public partial class StartStop : WebPage
    {
        public string RouteId => "start-stop";

        #region Private (non synthetized) Declarations and Setting Specific for Derived Page

        protected override int BusinessFunctionId => 5;

        #endregion

        #region Declarations

        protected System.Web.UI.HtmlControls.HtmlGenericControl startStopAcquisitionsBlock;
        protected System.Web.UI.WebControls.Label dataAcquisitionTitleLabel;
        protected System.Web.UI.WebControls.Button dataAcquisitionButton;
        protected System.Web.UI.WebControls.Label dataAcquisitionStatusLabel;
        protected System.Web.UI.WebControls.Literal dataAcquisitionStatusText;
        protected System.Web.UI.WebControls.Label whenStoppedRestartAtLabel;
        protected System.Web.UI.WebControls.Label whenStartedRestartAfterLabel;
        protected System.Web.UI.WebControls.TextBox whenStartedMinutesTextBox;
        protected System.Web.UI.WebControls.Label whenStartedMinutesLabel;
        protected System.Web.UI.HtmlControls.HtmlGenericControl startStopSchedulerBlock;
        protected System.Web.UI.WebControls.Label schedulerTitleLabel;
        protected System.Web.UI.WebControls.Button schedulerButton;
        protected System.Web.UI.WebControls.Label schedulerStatusLabel;
        protected System.Web.UI.WebControls.Literal schedulerStatusText;
        protected PageTitle PageTitle1;
        /// <summary>
        /// Latest backend state. Page_Load reloads it on each request, button replies replace it,
        /// and GetArguments and SetLabels read it.
        /// </summary>
        private BaseDto _dto;

        #endregion

        #region Public Methods

        /// <summary>
        /// Chooses the command from the current status. Running posts a stop only when stopping is
        /// allowed, NotRunning and Errors post a start, and NotComputable, None or any other status
        /// posts nothing. Returns the backend reply, or null when nothing was posted so the caller
        /// keeps its existing state; an error reply also goes to the error page.
        /// </summary>
        public static BaseDto DataAcquisitionStartStopClick(StartStopOperationArguments args)
        {
            BaseDto result = null;

            switch (args.Variables.DataAcquisitionStatus)
            {
                case DataAcquisitionStatus.Running:

                    if (args.Variables.AllowStopAcquisitions)
                    {
                        // The stop carries the restart delay typed in the minutes box, or null
                        // when the text does not parse as an integer.
                        var command = new ToolsStartStopCommandDto { IsStartCommand = false, AcquisitionRestartMinutes = ReadMinutes(args.Controls.WhenStartedMinutesTextBox) };

                        var dtoResponse = args.Controls.Page.Post<ToolsStartStopCommandDto, BaseDto>(command, "tools", "start-stop", "data-acquisition");
                        var dto = dtoResponse.Data;
                        result = dto;
                        if (dto.IsError)
                        {
                            args.Controls.Page.WebHelper.RedirectToErrorPage(new Exception(dto.Message));
                        }
                    }
                    else
                    {
                        // Stopping is not allowed, so the button is disabled and null is returned.
                        args.Controls.Button.Enabled = false;
                    }
                    break;

                case DataAcquisitionStatus.NotRunning:

                    // Start commands carry no restart minutes.
                    var startCommand = new ToolsStartStopCommandDto { IsStartCommand = true };
                    var dtoResponseStart = args.Controls.Page.Post<ToolsStartStopCommandDto, BaseDto>(startCommand, "tools", "start-stop", "data-acquisition");
                    var dtoStart = dtoResponseStart.Data;
                    result = dtoStart;
                    if (dtoStart.IsError)
                    {
                        args.Controls.Page.WebHelper.RedirectToErrorPage(new Exception(dtoStart.Message));
                    }
                    break;

                // Errors is started like NotRunning, since that state keeps the Start button
                // enabled; NotComputable posts nothing here.
                case DataAcquisitionStatus.Errors:
                    goto case DataAcquisitionStatus.NotRunning;

                case DataAcquisitionStatus.NotComputable:
                    args.Controls.Button.Enabled = false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Fills the acquisition block from the status values: the title and status captions, the
        /// restart-at note, the minutes editor, and the button's text, CSS class and enabled state
        /// for each status. A status outside the listed cases, or any exception inside the switch,
        /// is traced and sent to the error page.
        /// </summary>
        public static void SetLabelsForAcquisitionsStatus(StartStopOperationArguments args)
        {
            args.Controls.TitleLabel.Text = args.Controls.Page.Translate(Constants.DictionaryConstants.DATA_ACQUISITION_1);
            args.Controls.StatusLabel.Text = args.Controls.Page.Translate(Constants.DictionaryConstants.CURRENT_ACQUISITION_STATUS_1);

            // The restart time uses the short time pattern of the page culture, for example 14:30
            // in a 24-hour culture; with no restart time the slot is filled with an empty string.
            var autoStart = args.Variables.AutomaticRestartAtTime.HasValue ? args.Variables.AutomaticRestartAtTime.Value.ToString("t", args.Controls.Page.CultureInfo) : "";
            args.Controls.WhenStoppedRestartAtTimeLabel.Text = string.Format(Constants.DictionaryConstants.DataAcquisitionsWillAutomaticallyRestartAt[args.Controls.Page.CultureCode], autoStart);
            // The restart-at note shows only while acquisition is not running and a restart time
            // exists.
            args.Controls.WhenStoppedRestartAtTimeLabel.Visible = args.Variables.DataAcquisitionStatus != DataAcquisitionStatus.Running && args.Variables.AutomaticRestartAtTime.HasValue;

            args.Controls.WhenStartedRestartAfterLabel.Text = Constants.DictionaryConstants.RESTART_AFTER[args.Controls.Page.CultureCode];
            // Shows the configured restart delay formatted in the page culture, for example 90
            // minutes as 90.
            args.Controls.WhenStartedMinutesTextBox.Text = args.Variables.RestartAfterMinutes.ToString(args.Controls.Page.CultureInfo);
            args.Controls.WhenStartedMinutesLabel.Text = Constants.DictionaryConstants.MINUTES[args.Controls.Page.CultureInfo];

            // The minutes editor is shown only when the stop path in DataAcquisitionStartStopClick
            // would read it, which is while running with stopping allowed.
            bool showMinutesControlForWhenStarted = args.Variables.AllowStopAcquisitions && args.Variables.DataAcquisitionStatus == DataAcquisitionStatus.Running;
            args.Controls.WhenStartedRestartAfterLabel.Visible = showMinutesControlForWhenStarted;
            args.Controls.WhenStartedMinutesTextBox.Visible = showMinutesControlForWhenStarted;
            args.Controls.WhenStartedMinutesLabel.Visible = showMinutesControlForWhenStarted;

            try
            {
                switch (args.Variables.DataAcquisitionStatus)
                {
                    // None disables the button, and a click with this status posts nothing.
                    case DataAcquisitionStatus.None:
                        args.Controls.Button.Text = args.Controls.Page.Translate(Constants.DictionaryConstants.NONE);
                        args.Controls.StatusTextLiteral.Text = args.Controls.Page.Translate(Constants.DictionaryConstants.NONE);
                        args.Controls.Container.Attributes.Add("class", "none");
                        args.Controls.Button.Enabled = false;
                        break;

                    case DataAcquisitionStatus.Running:
                        args.Controls.Button.Text = args.Controls.Page.Translate(Constants.DictionaryConstants.STOP);
                        args.Controls.StatusTextLiteral.Text = args.Controls.Page.Translate(Constants.DictionaryConstants.RUNNING);
                        args.Controls.Container.Attributes.Add("class", "running");
                        // Stop stays available only when the settings allow stopping acquisitions.
                        args.Controls.Button.Enabled = args.Variables.AllowStopAcquisitions;
                        break;

                    case DataAcquisitionStatus.NotRunning:
                        args.Controls.Button.Text = args.Controls.Page.Translate(Constants.DictionaryConstants.START_RUN);
                        args.Controls.StatusTextLiteral.Text = args.Controls.Page.Translate(Constants.DictionaryConstants.NOT_RUNNING);
                        args.Controls.Container.Attributes.Add("class", "stopped");
                        args.Controls.Button.Enabled = true;
                        break;

                    // Errors looks like a stopped state with an enabled Start button, which
                    // matches the start that DataAcquisitionStartStopClick sends for it.
                    case DataAcquisitionStatus.Errors:
                        args.Controls.Button.Text = args.Controls.Page.Translate(Constants.DictionaryConstants.START_RUN);
                        args.Controls.StatusTextLiteral.Text = args.Controls.Page.Translate(Constants.DictionaryConstants.ERRORS);
                        args.Controls.Container.Attributes.Add("class", "stopped");
                        args.Controls.Button.Enabled = true;
                        break;

                    // NotComputable shows Start but keeps it disabled, and a click posts nothing.
                    case DataAcquisitionStatus.NotComputable:
                        args.Controls.Button.Text = args.Controls.Page.Translate(Constants.DictionaryConstants.START_RUN);
                        args.Controls.StatusTextLiteral.Text = args.Controls.Page.Translate(Constants.DictionaryConstants.NOT_COMPUTABLE);
                        args.Controls.Container.Attributes.Add("class", "stopped");
                        args.Controls.Button.Enabled = false;
                        break;

                    // An unknown status throws, and the catch below turns that into a traced error
                    // and a redirect.
                    default:
                        throw new Exception(args.Controls.Page.Translate(Constants.DictionaryConstants.UNEXPECTED_SYSTEM_STATUS));
                }
            }
            catch (Exception ex)
            {
                // Wraps the failure in an ApplicationException with a translated message, so the
                // trace and the error page get the same message and keep the cause.
                var errorMessage = args.Controls.Page.Translate(Constants.DictionaryConstants.AN_ERROR_HAS_OCCURRED);
                var applicationException = new ApplicationException(errorMessage, ex);
                Tracer.Trace(TraceLevel.Error.Scope(Constants.TraceScopes.Web), args.Controls.Page, "(...)", null, errorMessage, applicationException);
                args.Controls.Page.WebHelper.RedirectToErrorPage(applicationException);
            }
        }

        #endregion

        #region User Event Handler

        /// <summary>
        /// Page_Load has already refreshed _dto on this postback, so the command is chosen from the
        /// current backend status; a null result keeps that state before the labels are refilled.
        /// </summary>
        protected void dataAcquisitionStartStop_Click(object sender, EventArgs e)
        {
            var newDto = DataAcquisitionStartStopClick(GetArguments());

            if (newDto != null)
            {
                this._dto = newDto;
            }

            SetLabels();
            SetImages();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, so the handlers always see fresh state.
            var result = Get<BaseDto>("tools", "start-stop");

            _dto = result.Data;

            // On a postback the labels are refilled only by the click handlers, after their
            // command has been sent.
            if (!IsPostBack)
            {
                SetImages();
                SetLabels();
            }
        }

        protected void schedulerStartStop_Click(object sender, EventArgs e)
        {
            // Sends the opposite of the current scheduler state, so a running scheduler gets a
            // stop; the reply then replaces _dto without an error check.
            var command = new ToolsStartStopCommandDto { IsStartCommand = !_dto.GenericSettings.SchedulerRunning };

            var dtoResponse = Post<ToolsStartStopCommandDto, BaseDto>(command, "tools", "start-stop", "scheduler");
            var dto = dtoResponse.Data;

            _dto = dto;

            SetLabels();
            SetImages();
        }

        #endregion

        #region Private (non synthetized) Setting for Derived Page

        /// <summary>
        /// Sets Images used by the Control.
        /// </summary>
        protected override void SetImages()
        {
        }

        /// <summary>
        /// Sets Labels used by the Control.
        /// </summary>
        protected override void SetLabels()
        {
            // A fresh argument bundle is built here so the acquisition labels reflect the current
            // _dto.
            SetLabelsForAcquisitionsStatus(GetArguments());
            SetLabelsForScheduler(_dto.GenericSettings.SchedulerRunning);
        }

        /// <summary>
        /// Copies the status values out of _dto, casting the supervisor status to the enum, and
        /// pairs them with this page's acquisition controls.
        /// </summary>
        private StartStopOperationArguments GetArguments()
        {
            return new StartStopOperationArguments
            {
                Variables = new StartStopOperationVariablesArguments
                {
                    DataAcquisitionStatus = (DataAcquisitionStatus)_dto.SupervisorStatus.DataAcquisitionStatus,
                    AllowStopAcquisitions = _dto.GenericSettings.AllowStopAcquisitions,
                    AutomaticRestartAtTime = _dto.SupervisorStatus.RestartAcquisitionTime,
                    RestartAfterMinutes = _dto.GenericSettings.AcquisitionRestartAfterTimeTotalMinutes
                },
                Controls = new StartStopOperationPageControlsArguments
                {
                    Page = this,
                    Container = startStopAcquisitionsBlock,
                    TitleLabel = dataAcquisitionTitleLabel,
                    Button = dataAcquisitionButton,
                    StatusLabel = dataAcquisitionStatusLabel,
                    StatusTextLiteral = dataAcquisitionStatusText,
                    WhenStoppedRestartAtTimeLabel = whenStoppedRestartAtLabel,
                    WhenStartedRestartAfterLabel = whenStartedRestartAfterLabel,
                    WhenStartedMinutesTextBox = whenStartedMinutesTextBox,
                    WhenStartedMinutesLabel = whenStartedMinutesLabel,
                }
            };
        }

        /// <summary>
        /// Sets Title of the user Control.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(Constants.DictionaryConstants.TOOLS));
            // The second title level joins the Start and Stop words with a slash.
            PageTitle1.AddLevel(Translate(Constants.DictionaryConstants.START_RUN) + "/" + Translate(Constants.DictionaryConstants.STOP));
        }

        #endregion Private (non synthetized) Setting for Derived Page

        #region Private (non synthetized) Handling

        /// <summary>
        /// Parses the trimmed text as an integer: " 30 " gives 30, while an empty box, "1.5" or
        /// "abc" gives null.
        /// </summary>
        private static int? ReadMinutes(System.Web.UI.WebControls.TextBox textMinutes)
        {
            if (int.TryParse(textMinutes.Text.Trim(), out var minutes))
            {
                return minutes;
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Fills the scheduler block from the running flag alone: true gives the Running status, a
        /// Stop button and the running class, and false gives Not running, Start and stopped.
        /// </summary>
        private void SetLabelsForScheduler(bool genericSettingsSchedulerRunning)
        {
            schedulerTitleLabel.Text = Constants.DictionaryConstants.SCHEDULER[CultureInfo];
            schedulerStatusLabel.Text = Translate(Constants.DictionaryConstants.CURRENT_SCHEDULER_STATUS);
            schedulerStatusText.Text = genericSettingsSchedulerRunning ? Constants.DictionaryConstants.RUNNING[CultureInfo] : Constants.DictionaryConstants.NOT_RUNNING[CultureInfo];
            schedulerButton.Text = genericSettingsSchedulerRunning ? Constants.DictionaryConstants.STOP[CultureInfo] : Constants.DictionaryConstants.START_RUN[CultureInfo];
            startStopSchedulerBlock.Attributes.Add("class", genericSettingsSchedulerRunning ? "running" : "stopped");
        }
    }
}
