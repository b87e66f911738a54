/*
 * Shows active real-time alarms in a network grid and lets the user confirm the ticked ones with a
 * note. Page_Load fetches the site data on every request and checks whether acquisition is
 * running. If it is not, the page hides the grid, the filter area and most toolbar commands and
 * offers a restart. If it is, the page sets up the filter and fills the grid on the first load
 * only. The toolbar click handler is attached on every request and passes that request's data to
 * ConfirmAlarms, which sends the selection and note, then reloads the grid from the reply.
 */
using System;
using System.Web.UI;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Trace;
using Dalvato.Go.Presentation.Web.Constants;
using System.Web.UI.WebControls;
using UiStrings = Dalvato.Go.Presentation.Web.Constants.UiStrings;

namespace Dalvato.Go.Presentation.Web.Alarms
{
    public partial class RealTimeAlarmsAcknowledge : WebPage
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only active alarms are requested here, while the real-time view also asks for
            // confirmed ones.
            var alarmsRequestDto = new AlarmsReqDto { IncludeActive = true };

            var siteDto = this.Get<Dto<NetworkGridSiteDto>, AlarmsReqDto >(alarmsRequestDto, "alarms", "view").Data;

            var acquisitionRunning = SupervisorStatusHelper.IsAcquisitionRunning(siteDto);

            if (!acquisitionRunning)
            {
                this.GeneralMessage1.Text = base.Translate(MonitoringTexts.TEXT_432);
                this.ToolBar1.SelectionCommandsVisible = false;
                this.ToolBar1.GridExplorationVisible = false;
                this.ToolBar1.GridFilterVisible = false;
                this.ToolBar1.ConfirmAlarmsVisible = false;
                this.ToolBar1.RestartAcquisitionVisible = true;
                this.RefreshStatusbar();
                this.NetworksGrid1.Visible = false;
                // The filter area belongs to the master page, so it is looked up by ID and may be
                // absent; the null check lets the page render either way.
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
                this.SetFilter();
                // The grid is filled here only on the first request; on a postback it is refilled
                // only by ConfirmAlarms, with the data returned from the confirm call.
                if (!this.IsPostBack)
                {
                    LoadNetworksGrid(siteDto.Data);
                }

            }

            PopupStartStop.IncludeModalPopupCss(this.modalPopupCSSLink, this);
            // Postback events are raised after Page_Load, so subscribing here on every request is
            // in time for the click; the lambda hands over the whole wrapper fetched above, whose
            // GenericSettings ConfirmAlarms needs.
            ToolBar1.ButtonClick += (s, ea) =>
            {
                if (ea.ToolbarButtonType == ToolbarButtonType.ConfirmAlarms)
                    this.ConfirmAlarms(siteDto);
            };
            SetLabels();
        }

        /// <summary>
        /// Binds the networks and switches on the name, icon, selection, elapsed-time and
        /// alarm-status columns; each column is looked up by its ColumnType enum name, so that key
        /// must exist in the level's dictionary.
        /// </summary>
        protected void LoadNetworksGrid(NetworkGridSiteDto siteDto)
        {
            this.NetworksGrid1.Networks = siteDto.Networks;
            NetworksGrid1.ShowLevel = VisibleLevel.TwoThree;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CalculatedName.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;

            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3AlarmElapsedTime.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3CalculatedName.ToString()].Visible = true;

            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1AlarmStatus.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2AlarmStatus.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3AlarmStatus.ToString()].Visible = true;
            NetworksGrid1.Level2Compressed = false;
            NetworksGrid1.ShowAlarmStatus = true;
        }

        #region Private methods

        /// <summary>
        /// Imposto il filtro
        /// </summary>
        protected void SetFilter()
        {
            this.NetworkFilter1.DevicesSection.Visible = true;
            // The description sits in the third column, counted from 1.
            this.NetworkFilter1.DevicesSection.ColumnDescriptionPosition1Based = 3;

            this.NetworkFilter1.ResourcesSection.Visible = false;
            this.NetworkFilter1.MaintenanceSection.Visible =false;
            this.NetworkFilter1.AlarmsSection.Visible = false;

            this.NetworkFilter1.VisualHelpersSection.Visible = true;
            this.NetworkFilter1.VisualHelpersSection.ShowAlarmsStatusLegend = true;
            this.NetworkFilter1.VisualHelpersSection.ShowElementStatusLegend = true;
            this.NetworkFilter1.VisualHelpersSection.ShowNetworksElementLegend =false;
        }

        /// <summary>
        /// Reads the rows ticked in the posted form, sends them with the note to alarms/confirm,
        /// then rebuilds the grid from the returned site and refreshes the status bar.
        /// </summary>
        private void ConfirmAlarms(Dto<NetworkGridSiteDto> dto)
        {
            var networks = dto.Data.Networks;
            // get posted items
            var posted = NetworkGridControl.LoadPostedItems(this.Request, networks,3,dto.GenericSettings.AlgorithmsInterfaceIdentifier);
            // A null result ends the confirm without any call, leaving the grid as it was.
            if (posted == null)
            {
                return; // error or nothing
            }

            // invio alla Rest
            var siteDto = new AlarmConfirmReqestDto()
            {
                AlarmNote = this.tbxNote.Text ?? string.Empty,
                Site = NetworkGridControl.MapToDto(posted),
            };
            var response = this.Post<AlarmConfirmReqestDto,NetworkGridSiteDto>(siteDto, "alarms", "confirm");
            this.LoadNetworksGrid(response.Data.Data);
            this.RefreshSupervisorStatus();

        }

        /// <summary>
        /// This method and RefreshSupervisorStatus register under the same type and key, and
        /// ClientScriptManager keeps only the first script for a type/key pair, so a second call in
        /// the same request adds nothing.
        /// </summary>
        private void RefreshStatusbar()
        {
            var js = WebHelper.RefreshSystatusbar();
            ClientScript.RegisterClientScriptBlock(type: typeof(string), key: "ReloadFrame", script: js);
        }
        #endregion
        internal override void RefreshSupervisorStatus()
        {
            var js = WebHelper.RefreshSystatusbar();
            ClientScript.RegisterClientScriptBlock(type: typeof(string), key: "ReloadFrame", script: js);
        }

        protected override void SetLabels()
        {
            // The text goes into a Literal, which renders it without encoding, so it is sanitized
            // first.
            this.lblTitleNote.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.ALARM_NOTE));
        }

        protected override void SetImages()
        {
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(this.Translate(DictionaryConstants.DATA));
            PageTitle1.AddLevel(this.Translate(DictionaryConstants.REAL_TIME_TABLE));
        }
    }
}
