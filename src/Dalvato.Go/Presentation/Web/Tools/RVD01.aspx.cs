/*
 * Lists devices on a network grid as the first step of the RVD tool. Each load calls the tools-rvd
 * backend for the site, but the grid is filled only on the first request. Devices without RVD are
 * hidden, and each device row links through RVD02.GetLink.
 */
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;
using System;
using System.Web.UI.WebControls;

namespace Dalvato.Go.Presentation.Web.Tools
{
    public class RVD01 : WebPage
    {
        protected Content Content2;
        protected NetworkFilter NetworkFilter1;
        protected Content Content1;
        protected GeneralMessage GeneralMessage1;
        protected NetworkGridControl NetworksGrid1;
        protected Content Content3;
        protected Dalvato.Go.Presentation.Web.UC.ToolBar ToolBar1;
        protected Content Content5;
        protected PageTitle PageTitle1;

        public override string RouteId => "rvd";

        protected override int BusinessFunctionId => 12;

        protected void Page_Load(object sender, EventArgs e)
        {
            var responseDto = Get<Dto<NetworkGridSiteDto>>("tools-rvd", "devices").Data;

            // On postbacks the fetched response is not used for the grid.
            if (!IsPostBack) LoadNetworksGrid(responseDto.Result);

            this.EnableViewState = false;

            SetFilter();
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.TOOLS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.RVD));
            // The step label is the culture-specific Step text followed by " 1".
            PageTitle1.AddStep(DictionaryConstants.Step[CultureCode] + " 1");
        }

        /// <summary>
        /// Shows both grid levels. Level one has the interface, license, port, profile and protocol
        /// columns, and level two has address, model and name. There is no select column, so
        /// devices are reached through their links.
        /// </summary>
        void LoadNetworksGrid(NetworkGridSiteDto siteDto)
        {
            NetworksGrid1.Networks = siteDto.Networks;

            NetworksGrid1.ShowLevel = VisibleLevel.OneTwo;
            NetworksGrid1.HideDevicesWithoutRvd = true;

            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Icon.ToString()].Visible = true;

            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1Interface.ToString()].Visible = true;

            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1License.ToString()].Visible = true;

            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1Port.ToString()].Visible = true;

            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1Profile.ToString()].Visible = true;

            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1Protocol.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Icon.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2Address.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2CalculatedName.ToString()].Visible = true;

            // Each device row gets its link from RVD02.GetLink.
            NetworksGrid1.DeviceLinkProvider = RVD02.GetLink;
        }

        /// <summary>
        /// Only the devices section of the filter is shown, with the description in column 4
        /// counted from 1; every legend is switched off.
        /// </summary>
        void SetFilter()
        {
            NetworkFilter1.DevicesSection.Visible = true;
            NetworkFilter1.DevicesSection.ColumnDescriptionPosition1Based = 4;
            NetworkFilter1.ResourcesSection.Visible = false;
            NetworkFilter1.MaintenanceSection.Visible = false;

            NetworkFilter1.AlarmsSection.Visible = false;
            NetworkFilter1.AlarmsSection.SleepingChecked = false;

            NetworkFilter1.VisualHelpersSection.Visible = false;
            NetworkFilter1.VisualHelpersSection.ShowAlarmsStatusLegend = false;
            NetworkFilter1.VisualHelpersSection.ShowElementStatusLegend = false;
            NetworkFilter1.VisualHelpersSection.ShowControllingStatusLegend = false;
        }
    }
}
