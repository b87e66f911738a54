using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Supervisor;
using DictionaryConstants = Dalvato.Go.Constants.DictionaryConstants;

namespace Dalvato.Go.Presentation.Web.Tools
{
    /// <summary>
    /// The start/stop forms 015's PopupStartStop calls, acting on the running supervisor as the
    /// Web API's tools/start-stop does: the minutes typed become the restart delay, then a running
    /// acquisition is stopped and a stopped one started.
    /// </summary>
    public partial class StartStop
    {
        public static void DataAcquisitionStartStopClick(object sender, EventArgs e, WebPage page, TextBox textMinutes, Button button)
        {
            switch (TheSupervisor.Instance.LeanDataAcquisitionStatus)
            {
                case DataAcquisitionStatus.Running:
                    if (!GenericSettings.AllowManualStopAcquisitions)
                    {
                        button.Enabled = false;
                        break;
                    }
                    if (int.TryParse(textMinutes.Text.Trim(), out var minutes))
                    {
                        GenericSettings.RestartAfterTime.Value = TimeSpan.FromMinutes(minutes);
                    }
                    TheSupervisor.Instance.StopAcquisitions();
                    break;

                case DataAcquisitionStatus.NotRunning:
                    TheSupervisor.Instance.StartAcquisitions();
                    break;

                default:
                    button.Enabled = false;
                    break;
            }
        }

        public static void SetLabelsForAcquisitionsStatus(WebPage page, Label titleLabel, Label statusLabel, Label restartAfterLabel,
            TextBox textMinutes, Label minutesLabel, Button button, Literal statusText, HtmlGenericControl container)
        {
            var status = TheSupervisor.Instance.LeanDataAcquisitionStatus;
            bool allowStop = GenericSettings.AllowManualStopAcquisitions;

            titleLabel.Text = page.Translate(DictionaryConstants.DATA_ACQUISITION_1);
            statusLabel.Text = page.Translate(DictionaryConstants.CURRENT_ACQUISITION_STATUS_1);
            restartAfterLabel.Text = page.Translate(DictionaryConstants.RESTART_AFTER);
            textMinutes.Text = GenericSettings.RestartAfterTime.Value.TotalMinutes.ToString(page.CultureInfo);
            minutesLabel.Text = page.Translate(DictionaryConstants.MINUTES);

            // The delay can only be entered when a stop is possible.
            bool showMinutes = allowStop && status == DataAcquisitionStatus.Running;
            restartAfterLabel.Visible = showMinutes;
            textMinutes.Visible = showMinutes;
            minutesLabel.Visible = showMinutes;

            switch (status)
            {
                case DataAcquisitionStatus.Running:
                    button.Text = page.Translate(DictionaryConstants.STOP);
                    statusText.Text = page.Translate(DictionaryConstants.RUNNING);
                    container.Attributes.Add("class", "running");
                    button.Enabled = allowStop;
                    break;

                case DataAcquisitionStatus.NotRunning:
                    button.Text = page.Translate(DictionaryConstants.START_RUN);
                    statusText.Text = page.Translate(DictionaryConstants.NOT_RUNNING);
                    container.Attributes.Add("class", "stopped");
                    button.Enabled = true;
                    break;

                default:
                    throw new InvalidOperationException(page.Translate(DictionaryConstants.UNEXPECTED_SYSTEM_STATUS));
            }
        }
    }
}
