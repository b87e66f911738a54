/*
 * Shows active and confirmed real-time alarms in a read-only network grid that reloads itself.
 * Each request fetches the site data again. If acquisition is running, the page reloads the grid,
 * sets up the filter and registers a client timer that posts the page back after the configured
 * interval, so every refresh goes through Page_Load and fetches fresh data. If acquisition is
 * stopped, the page hides the grid and the filter area and offers only the restart command.
 */
using System;
using System.Web.UI;
using Dalvato.Go.Presentation.Web.UC;
using System.Web.UI.WebControls;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Backend.Shared.Dto;
using System.Web.UI.HtmlControls;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Trace;
using System.Threading;
using RestSharp;
using UiStrings = Dalvato.Go.Presentation.Web.Constants.UiStrings;
using System.IO;
using System.Web;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.Constants;
using Newtonsoft.Json;
namespace Dalvato.Go.Presentation.Web.Alarms
{
    public partial class RealTimeAlarmsView : WebPage
    {
        /// <summary>
        /// Reports this page's path to the WebPage base through the overridden navigation info.
        /// </summary>
        protected override WebPageNavigationInfo GetNavigationInfo => new WebPageNavigationInfo()
        {
            Path = "/Alarms/RealTimeAlarms_View.aspx"
        };
        /// <summary>
        /// Same columns as the acknowledge page's grid except the selection column, so no rows can
        /// be ticked here.
        /// </summary>
        private void LoadGrid(NetworkGridSiteDto siteDto)
        {
            this.NetworksGrid1.Networks = siteDto.Networks;
            NetworksGrid1.ShowLevel = VisibleLevel.TwoThree;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CalculatedName.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3AlarmElapsedTime.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3CalculatedName.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1AlarmStatus.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2AlarmStatus.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3AlarmStatus.ToString()].Visible = true;
            NetworksGrid1.Level2Compressed = false;
            NetworksGrid1.ShowAlarmStatus = true;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Asks for confirmed alarms as well as active ones.
            var alarmsRequestDto = new AlarmsReqDto { IncludeActive = true,IncludeConfirmed = true };

            var siteDto = this.Get<Dto<NetworkGridSiteDto>, AlarmsReqDto>(alarmsRequestDto, "alarms", "view").Data;

            var acquisitionRunning = SupervisorStatusHelper.IsAcquisitionRunning(siteDto);

            if (!acquisitionRunning)
            {
                this.GeneralMessage1.Text = base.Translate(MonitoringTexts.TEXT_432);
                ToolBar1.RestartAcquisitionVisible = true;
                ToolBar1.GridExplorationVisible = false;
                ToolBar1.GridFilterVisible = false;
                this.RefreshStatusbar();
                this.NetworksGrid1.Visible = false;

                // The filter area lives in the master page and may be missing, hence the lookup by
                // ID and the null check.
                var wkaFilterArea = Master.FindControl(name: "WkaFilterArea");
                if (wkaFilterArea != null)
                {
                    wkaFilterArea.Visible = false;
                }
            }
            else
            {
                GeneralMessage1.Text = null;
                ToolBar1.RestartAcquisitionVisible = false;
                this.RefreshStatusbar();
                this.SetTimer(siteDto.GenericSettings.WebRealTimeTableRefreshTotalMilliseconds);
                // There is no IsPostBack check here, so the grid is reloaded on every request,
                // including each timer postback.
                this.LoadGrid( siteDto.Data);
                this.SetFilter();

            }

            PopupStartStop.IncludeModalPopupCss(this.modalPopupCSSLink, this);
        }
        private void RefreshStatusbar()
        {
            var js = WebHelper.RefreshSystatusbar();
            ClientScript.RegisterClientScriptBlock(type: typeof(string), key: "ReloadFrame", script: js);
        }
        /// <summary>
        /// Imposto il filtro
        /// </summary>
        private void SetFilter()
        {
            NetworkFilter1.DevicesSection.Visible = true;
            NetworkFilter1.DevicesSection.ColumnDescriptionPosition1Based = 3;

            NetworkFilter1.ResourcesSection.Visible = false;
            NetworkFilter1.MaintenanceSection.Visible = false;
            // Unlike the acknowledge page, the alarms section is shown here, and its sleeping
            // option is reset to unchecked on every load.
            NetworkFilter1.AlarmsSection.Visible = true;
            NetworkFilter1.AlarmsSection.SleepingChecked = false;
            NetworkFilter1.VisualHelpersSection.Visible = true;
            NetworkFilter1.VisualHelpersSection.ShowAlarmsStatusLegend = true;
            NetworkFilter1.VisualHelpersSection.ShowElementStatusLegend = true;
        }

        private void SetTimer(double genericSettingsWebRealTimeTableRefreshTotalMilliseconds)
        {
            // Convert.ToInt32 rounds the double to the nearest integer, with halves going to even:
            // 2500.5 gives 2500 and 2500.7 gives 2501. A value outside the int range throws
            // OverflowException.
            var str =
                WebHelper.PostBackWithTimer(
                    Convert.ToInt32(genericSettingsWebRealTimeTableRefreshTotalMilliseconds));
            // Registered under the key "Timer", so a second registration in the same request is
            // ignored.
            RegisterStartupScript(key: "Timer", script: str);
        }
        protected override void SetLabels()
        {
        }
        protected override void SetImages()
        {
        }
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.ALARMS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.REAL_TIME_ALARMS));
        }
    }
}
