/*
 * Lets an operator acknowledge live alarms. While data acquisition runs, it shows the site's
 * active alarms in a network grid with a select box per resource and a note box, and the Confirm
 * Alarms toolbar button acknowledges the ticked resources with that note through the supervisor.
 * When acquisition is not running, the grid, the filter area and the grid and selection commands
 * are hidden, and only a message and the restart command remain. The grid is filled on the first
 * request and again after each acknowledgement.
 */
namespace Dalvato.Go.Presentation.Web.Alarms
{
    using System;
    using System.Web;

    using Dalvato.Go.Business.Data.Living;
    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.Constants;
    using Dalvato.Go.Presentation.Common;
    using Dalvato.Go.Presentation.Web.Helpers;
    using Dalvato.Go.Presentation.Web.NetworkGrid;
    using Dalvato.Go.Presentation.Web.UC;
    using Dalvato.Go.Supervisor;
    using Dalvato.Go.Constants.Enums;

    public partial class RealTimeAlarmsAcknowledge : WebPage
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
        protected System.Web.UI.WebControls.Literal lblTitleNote;
        protected System.Web.UI.WebControls.TextBox tbxNote;
        protected NetworkFilter NetworkFilter1;
        protected System.Web.UI.WebControls.Content Content2;
        protected GeneralMessage GeneralMessage1;
        protected NetworkGridControl NetworksGrid1;
        protected System.Web.UI.WebControls.Content Content5;
        protected PageTitle PageTitle1;

        internal override void RefreshSupervisorStatus()
        {
            // Both this and RefreshStatusBar register the same status bar reload script under the
            // key ReloadFrame.
            string buffer = WebHelper.RefreshSystatusbar();
            ClientScript.RegisterClientScriptBlock(typeof(string), "ReloadFrame", buffer);
        }

        protected internal override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            this.Load += new EventHandler(this.Page_Load);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus != DataAcquisitionStatus.Running)
            {
                this.GeneralMessage1.Text = this.Translate((short)432);

                // Selection and Confirm Alarms are hidden as well, so no acknowledgement can be
                // posted while nothing is being acquired.
                this.ToolBar1.SelectionCommandsVisible = false;
                this.ToolBar1.GridExplorationVisible = false;
                this.ToolBar1.GridFilterVisible = false;
                this.ToolBar1.ConfirmAlarmsVisible = false;
                this.ToolBar1.RestartAcquisitionVisible = true;

                this.RefreshStatusBar();
                this.NetworksGrid1.Visible = false;

                // The filter area belongs to the master page; the null check lets the page run
                // under a master that lacks it.
                var filterArea = Master.FindControl("WkaFilterArea");
                if (filterArea != null)
                {
                    filterArea.Visible = false;
                }
            }
            else
            {
                this.GeneralMessage1.Text = null;
                this.ToolBar1.RestartAcquisitionVisible = false;
                this.RefreshStatusBar();
                this.SetFilter();

                // On postbacks the grid is not refetched here; a Confirm Alarms postback reloads
                // it itself after acknowledging.
                if (!IsPostBack)
                    this.LoadNetworksGrid();
            }

            PopupStartStop.IncludeModalPopupCss(this.modalPopupCSSLink, this);
            // Attached on every load because toolbar click events are raised after Load, so the
            // handler must be in place on each postback.
            ToolBar1.ButtonClick += new ButtonClickEventHandler(this.PageToolbar1_ButtonClick);

            this.SetLabels();
        }

        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            if (ea.ToolbarButtonType == ToolbarButtonType.ConfirmAlarms)
            {
                ConfirmAlarms();
            }
        }
        
        /// <summary>
        /// The active alarms of the current site, down to their resources: levels two and three with
        /// names, icon, selection box, elapsed time and alarm status; the select column lets
        /// ConfirmAlarms read the posted choices.
        /// </summary>
        private void LoadNetworksGrid()
        {
            // Only alarms in the Active state are listed, the same set that ConfirmAlarms fetches
            // again to read the posted choices.
            NetworkGridSiteDTO site = NetworkGridProvider.GetSiteAlarms(CultureInfo, AlarmInternalState.Active);
            this.NetworksGrid1.Networks = site.Networks;
            this.NetworksGrid1.ShowLevel = VisibleLevel.TwoThree;
            this.NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CalculatedName.ToString()].Visible = true;
            this.NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            // Only level three rows get a select box.
            this.NetworksGrid1.Level3.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
            this.NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3AlarmElapsedTime.ToString()].Visible = true;
            this.NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3CalculatedName.ToString()].Visible = true;
            this.NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1AlarmStatus.ToString()].Visible = true;
            this.NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2AlarmStatus.ToString()].Visible = true;
            this.NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3AlarmStatus.ToString()].Visible = true;
            this.NetworksGrid1.Level2Compressed = false;
            this.NetworksGrid1.ShowAlarmStatus = true;
        }

        /// <summary>
        /// Acknowledges the alarms selected in the grid, with the note written beside the grid, as the
        /// supervisor acknowledges an alarm state, and shows the grid again.
        /// </summary>
        private void ConfirmAlarms()
        {
            // The active alarms are fetched again so the posted selections are matched against the
            // site's current networks.
            var site = NetworkGridProvider.GetSiteAlarms(CultureInfo, AlarmInternalState.Active);
            NetworkGridPostedSiteInfo posted = NetworkGridControl.LoadPostedItems(this.Request, site.Networks, 3);
            // Null means nothing usable was posted; the method then returns without acknowledging,
            // reloading the grid or refreshing the status bar.
            if (posted == null)
                return;

            foreach (var coordinates in NetworkGridProvider.GetSelectedResourceCoordinates(posted))
            {
                // When the coordinates find no element, or its current value is not an
                // AlarmStateResourceValue, null is passed to AcknowledgeAlarmState.
                var value = TheSupervisor.Instance.GetCurrentHierarchy()[coordinates]?.CurrentValue as AlarmStateResourceValue;
                // Every selected alarm gets the same note text from the box.
                TheSupervisor.Instance.AcknowledgeAlarmState(value, this.tbxNote.Text);
            }

            // Reloading after the acknowledgements rebuilds the grid from the alarms that are
            // still Active.
            this.LoadNetworksGrid();
            this.RefreshSupervisorStatus();
        }

        private void RefreshStatusBar()
        {
            string buffer = WebHelper.RefreshSystatusbar();
            ClientScript.RegisterClientScriptBlock(typeof(string), "ReloadFrame", buffer);
        }

        protected void SetFilter()
        {
            this.NetworkFilter1.DevicesSection.Visible = true;
            // The device description is taken from the third column, counted from one.
            this.NetworkFilter1.DevicesSection.ColumnDescriptionPosition1Based = 3;
            this.NetworkFilter1.ResourcesSection.Visible = false;
            this.NetworkFilter1.MaintenanceSection.Visible = false;
            this.NetworkFilter1.AlarmsSection.Visible = false;
            this.NetworkFilter1.VisualHelpersSection.Visible = true;
            this.NetworkFilter1.VisualHelpersSection.ShowAlarmsStatusLegend = true;
            this.NetworkFilter1.VisualHelpersSection.ShowElementStatusLegend = true;
            // Of the legends, only alarm status and element status are shown.
            this.NetworkFilter1.VisualHelpersSection.ShowNetworksElementLegend = false;
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            // The translated title is sanitized before it is put into the page.
            this.lblTitleNote.Text = SanitizationHelper.Sanitize(
                Translate(DictionaryConstants.ALARM_NOTE) );
        }

        protected override void SetTitle()
        {
            // Levels are added in order, giving a two-step title path from data to the real-time
            // table.
            this.PageTitle1.AddLevel(Translate(DictionaryConstants.DATA));
            this.PageTitle1.AddLevel(Translate(DictionaryConstants.REAL_TIME_TABLE));
        }
    }
}
