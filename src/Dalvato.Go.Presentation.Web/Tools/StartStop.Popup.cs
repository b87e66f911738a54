using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Presentation.Web.Tools
{
    /// <summary>
    /// The start/stop helpers in the form 015's PopupStartStop calls them: its controls one by one, the status read from
    /// the page's last Web API reply as 009's PopupStartStop reads it, or, on a page that called no Web API, from the
    /// supervisor and the generic settings in-process. The popup has no "restart at" label.
    /// (a label of no page stands for it, with no view state).
    /// </summary>
    public partial class StartStop
    {
        public static Dalvato.Go.Backend.Shared.Dto.BaseDto DataAcquisitionStartStopClick(object sender, EventArgs e, WebPage page, TextBox textMinutes, Button button)
        {
            return DataAcquisitionStartStopClick(PopupArguments(page, null, null, null, textMinutes, null, button, null, null));
        }

        public static void SetLabelsForAcquisitionsStatus(WebPage page, Label title, Label statusLabel, Label restartAfterLabel, TextBox textMinutes,
            Label minutesLabel, Button button, Literal statusText, HtmlGenericControl container)
        {
            SetLabelsForAcquisitionsStatus(PopupArguments(page, title, statusLabel, restartAfterLabel, textMinutes, minutesLabel, button, statusText, container));
        }

        private static StartStopOperationArguments PopupArguments(WebPage page, Label title, Label statusLabel, Label restartAfterLabel, TextBox textMinutes,
            Label minutesLabel, Button button, Literal statusText, HtmlGenericControl container)
        {
            var dto = page.LastDto;
            var inProcess = dto == null;
            return new StartStopOperationArguments
            {
                Variables = new StartStopOperationVariablesArguments
                {
                    DataAcquisitionStatus = inProcess ? TheSupervisor.Instance.LeanDataAcquisitionStatus : (DataAcquisitionStatus)(dto.SupervisorStatus?.DataAcquisitionStatus ?? 0),
                    AllowStopAcquisitions = inProcess ? GenericSettings.AllowManualStopAcquisitions.Value : dto.GenericSettings?.AllowStopAcquisitions ?? false,
                    AutomaticRestartAtTime = inProcess ? TheSupervisor.Instance.GetRestartAcquisitionTime() : dto.SupervisorStatus?.RestartAcquisitionTime,
                    RestartAfterMinutes = inProcess ? GenericSettings.RestartAfterTime.Value.TotalMinutes : dto.GenericSettings?.AcquisitionRestartAfterTimeTotalMinutes ?? 300.0
                },
                Controls = new StartStopOperationPageControlsArguments
                {
                    Page = page,
                    Container = container,
                    TitleLabel = title,
                    Button = button,
                    StatusLabel = statusLabel,
                    StatusTextLiteral = statusText,
                    WhenStoppedRestartAtTimeLabel = new Label { EnableViewState = false },
                    WhenStartedRestartAfterLabel = restartAfterLabel,
                    WhenStartedMinutesTextBox = textMinutes,
                    WhenStartedMinutesLabel = minutesLabel
                }
            };
        }
    }
}
