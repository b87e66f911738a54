/*
 * Shows networks and their devices in a two-level grid, where each device links to the second step
 * of the parameters tool. Page_Load fetches the site data for "tools-parameters"/"devices" on
 * every request. On the first request only, it fills and configures the grid. It then turns off
 * view state and sets up the filter so that only its devices section is visible. The grid calls
 * GetLink for each device to build that device's link, and SetTitle labels the page as step 1
 * under Tools and Parameters.
 */
using System;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;

namespace Dalvato.Go.Presentation.Web.Tools
{
    public class Parameters01 : WebPage
    {
        protected Content Content2;
        protected NetworkFilter NetworkFilter1;
        protected Content Content1;
        protected GeneralMessage GeneralMessage1;
        protected NetworkGridControl NetworksGrid1;
        protected Content Content3;
        protected ToolBar ToolBar1;
        protected Content Content5;
        protected PageTitle PageTitle1;

        public override string RouteId => "parameters";

        /// <summary>
        /// Returns null for a null device. Otherwise it puts the device's coordinate string into
        /// the device query parameter of the Parameters02 URL.
        /// </summary>
        private string GetLink(NetworkGridDeviceDto device)
        {
            if (device == null)
            {
                return null;
            }

            var deviceCoordinates = device.Coordinates.DeviceCoordinatesString;
            return $"/Tools/Parameters02.aspx?device={deviceCoordinates}";
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // This fetch runs on every request, including postbacks, but its result feeds the grid
            // only when the page is not a postback.
            var networkGridSiteDto = Get<Dto<NetworkGridSiteDto>>("tools-parameters", "devices", null, null, null, null).Data;

            if (!IsPostBack)
            {
                LoadNetworksGrid(networkGridSiteDto.Result, networkGridSiteDto.GenericSettings.WebAllowNoLinkItemSelection);
            }

            EnableViewState = false;

            SetFilter();
        }

        protected void SetFilter()
        {
            // Devices section
            NetworkFilter1.DevicesSection.Visible = true;
            // The devices filter reads descriptions from the fourth grid column, counted from 1
            // rather than 0.
            NetworkFilter1.DevicesSection.ColumnDescriptionPosition1Based = 4;

            // Resources section
            NetworkFilter1.ResourcesSection.Visible = false;

            // Maintenance section
            NetworkFilter1.MaintenanceSection.Visible = false;

            // Alarms section
            NetworkFilter1.AlarmsSection.Visible = false;
            // The alarms section is hidden, and its sleeping option is also left unchecked.
            NetworkFilter1.AlarmsSection.SleepingChecked = false;

            // VisualHelpers section
            NetworkFilter1.VisualHelpersSection.Visible = false;
            NetworkFilter1.VisualHelpersSection.ShowAlarmsStatusLegend = false;
            NetworkFilter1.VisualHelpersSection.ShowElementStatusLegend = false;
            NetworkFilter1.VisualHelpersSection.ShowControllingStatusLegend = false;
        }

        /// <summary>
        /// This page adds no images of its own.
        /// </summary>
        protected override void SetImages()
        {
        }

        /// <summary>
        /// This page sets no labels of its own.
        /// </summary>
        protected override void SetLabels()
        {
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(Constants.DictionaryConstants.TOOLS));
            PageTitle1.AddLevel(Translate(Constants.DictionaryConstants.PARAMETERS));
            // Joins the culture's Step entry with " 1", so an entry of "Step" gives "Step 1".
            PageTitle1.AddStep(Constants.DictionaryConstants.Step[CultureCode] + " 1");
        }

        private void LoadNetworksGrid(NetworkGridSiteDto siteDto, bool allowNoLinkSelection)
        {
            NetworksGrid1.Networks = siteDto.Networks;
            // OneTwo shows levels 1 and 2. Level 1 columns describe networks and level 2 columns
            // describe devices, and each column is looked up by its ColumnType name.
            NetworksGrid1.ShowLevel = VisibleLevel.OneTwo;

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

            // Passed as a method group, so the grid can ask for each device's link when it
            // renders.
            NetworksGrid1.DeviceLinkProvider = GetLink;
        }
    }
}
