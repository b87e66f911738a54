/*
 * Shows the site's active and confirmed alarms as a read-only network grid. While data acquisition
 * runs, every request, postbacks included, registers a timed postback script, rebuilds the grid
 * from fresh data and configures the device and alarm filters. When acquisition is not running,
 * the grid and the filter area are hidden, and a message with the restart command is shown
 * instead.
 */
namespace Dalvato.Go.Presentation.Web.Alarms
{
    using System;
    using System.Web;

    using Dalvato.Go.Business;
    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
    using Dalvato.Go.Constants;
    using Dalvato.Go.Presentation.Common;
    using Dalvato.Go.Presentation.Web.Helpers;
    using Dalvato.Go.Presentation.Web.NetworkGrid;
    using Dalvato.Go.Presentation.Web.UC;
    using Dalvato.Go.Supervisor;
    using Dalvato.Go.Constants.Enums;

    public partial class RealTimeAlarmsView : WebPage
    {
        protected System.Web.UI.WebControls.Content Content4;
        protected SubtabMenuRealTimeAlarms SubtabMenuRealTimeAlarms1;
        protected System.Web.UI.WebControls.Content Content3;
        protected ToolBar ToolBar1;
        protected System.Web.UI.WebControls.Content Css1;
        protected System.Web.UI.WebControls.Literal modalPopupCSSLink;
        protected System.Web.UI.WebControls.Content topForm;
        protected PopupStartStop popupStartStop;
        protected System.Web.UI.WebControls.Content Content1;
        protected NetworkFilter NetworkFilter1;
        protected System.Web.UI.WebControls.Content Content2;
        protected GeneralMessage GeneralMessage1;
        protected NetworkGridControl NetworksGrid1;
        protected System.Web.UI.WebControls.Content Content5;
        protected PageTitle PageTitle1;

        protected override WebPageNavigationInfo GetNavigationInfo
        {
            get
            {
                // Navigation for this page is reported under this fixed path.
                return new WebPageNavigationInfo { Path = @"/Alarms/RealTimeAlarms_View.aspx" };
            }
        }

        private void Page_Load(object sender, EventArgs e)
        {
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus != DataAcquisitionStatus.Running)
            {
                this.GeneralMessage1.Text = this.Translate((short)432);

                // Unlike the acknowledge page, selection and confirm commands are not touched
                // here; only the grid exploration and filter commands are hidden.
                this.ToolBar1.RestartAcquisitionVisible = true;
                this.ToolBar1.GridExplorationVisible = false;
                this.ToolBar1.GridFilterVisible = false;

                this.RefreshStatusBar();
                this.NetworksGrid1.Visible = false;

                // The filter area belongs to the master page and is hidden only if that master has
                // it.
                var filterArea = Master.FindControl("WkaFilterArea");
                if (filterArea != null)
                    filterArea.Visible = false;
            }
            else
            {
                this.GeneralMessage1.Text = null;
                this.ToolBar1.RestartAcquisitionVisible = false;
                this.RefreshStatusBar();
                this.SetTimer();
                // Unlike the acknowledge page, the grid is loaded on every request, postbacks
                // included, so each run shows current alarm data.
                this.LoadGrid();
                this.SetFilter();
            }

            PopupStartStop.IncludeModalPopupCss(this.modalPopupCSSLink, this);
        }

        /// <summary>
        /// The active and the confirmed alarms of the current site, down to their resources: levels two
        /// and three with names, icon, elapsed time and alarm status.
        /// </summary>
        private void LoadGrid()
        {
            // Both Active and Confirmed alarms are listed, so an alarm stays in the grid after it
            // moves to Confirmed.
            NetworkGridSiteDTO site = NetworkGridProvider.GetSiteAlarms(CultureInfo, AlarmInternalState.Active, AlarmInternalState.Confirmed);
            this.NetworksGrid1.Networks = site.Networks;
            this.NetworksGrid1.ShowLevel = VisibleLevel.TwoThree;
            this.NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CalculatedName.ToString()].Visible = true;
            this.NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3AlarmElapsedTime.ToString()].Visible = true;
            this.NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3CalculatedName.ToString()].Visible = true;
            this.NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            this.NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1AlarmStatus.ToString()].Visible = true;
            this.NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2AlarmStatus.ToString()].Visible = true;
            this.NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3AlarmStatus.ToString()].Visible = true;
            this.NetworksGrid1.Level2Compressed = false;
            this.NetworksGrid1.ShowAlarmStatus = true;
        }

        private void RefreshStatusBar()
        {
            string buffer = WebHelper.RefreshSystatusbar();
            ClientScript.RegisterClientScriptBlock(typeof(string), "ReloadFrame", buffer);
        }

        private void SetFilter()
        {
            this.NetworkFilter1.DevicesSection.Visible = true;
            this.NetworkFilter1.DevicesSection.ColumnDescriptionPosition1Based = 3;
            this.NetworkFilter1.ResourcesSection.Visible = false;
            this.NetworkFilter1.MaintenanceSection.Visible = false;
            // The alarm section is shown with its sleeping option cleared.
            this.NetworkFilter1.AlarmsSection.Visible = true;
            this.NetworkFilter1.AlarmsSection.SleepingChecked = false;
            this.NetworkFilter1.VisualHelpersSection.Visible = true;
            this.NetworkFilter1.VisualHelpersSection.ShowAlarmsStatusLegend = true;
            this.NetworkFilter1.VisualHelpersSection.ShowElementStatusLegend = true;
        }

        private void SetTimer()
        {
            // The setting is converted to whole milliseconds, not seconds: a 30 second refresh
            // gives 30000. Convert.ToInt32 rounds a fractional value and throws OverflowException
            // for intervals beyond about 24.8 days.
            int timerSec = Convert.ToInt32(GenericSettings.WebRealTimeTableRefresh.Value.TotalMilliseconds);
            string buffer = WebHelper.PostBackWithTimer(timerSec);
            // The script is registered as a startup script under the key Timer, so it is emitted
            // at the end of the page's form.
            RegisterStartupScript("Timer", buffer);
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
