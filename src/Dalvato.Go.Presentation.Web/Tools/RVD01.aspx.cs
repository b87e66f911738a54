/*
 * Lists the site's networks and their devices for the first step of the RVD tool. On the first GET
 * it loads the grid with level-one and level-two rows, hides devices that have no RVD and turns on
 * a fixed set of columns. Each device row gets its link from RVD02.GetLink, which leads to the
 * second step. The filter panel is set on every request, with only its devices section shown.
 */
using System;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Presentation.Web.Tools
{
    public partial class RVD01 : WebPage
    {
        protected override int BusinessFunctionId
        {
            get { return BusinessFunctionConstants.RVD; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The grid is loaded only on the first request.
            if (!IsPostBack)
                LoadNetworksGrid();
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
            this.PageTitle1.AddLevel(this.Translate(DictionaryConstants.TOOLS));
            this.PageTitle1.AddLevel(this.Translate((short)15));
            this.PageTitle1.AddStep(DictionaryConstants.Step[this.CultureCode] + " 1");
        }

        private void LoadNetworksGrid()
        {
            // GridLevel.Two asks for networks together with their devices, matching the two levels
            // shown below.
            var site = NetworkGridProvider.GetSite(this.CultureInfo, false, GridLevel.Two);
            this.NetworksGrid1.Networks = site.Networks;
            this.NetworksGrid1.ShowLevel = VisibleLevel.OneTwo;
            // Devices without RVD are left out, so every listed device can open the second step.
            this.NetworksGrid1.HideDevicesWithoutRvd = true;
            this.NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            this.NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
            this.NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1License.ToString()].Visible = true;
            this.NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
            this.NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Profile.ToString()].Visible = true;
            this.NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Protocol.ToString()].Visible = true;
            this.NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            this.NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = true;
            this.NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;
            this.NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CalculatedName.ToString()].Visible = true;
            // GetLink returns null for an unknown device or one marked IsNoLink, so those rows get
            // no link.
            this.NetworksGrid1.DeviceLinkProvider = RVD02.GetLink;
        }

        private void SetFilter()
        {
            NetworkFilter1.DevicesSection.Visible = true;
            // The value is 1-based, so 4 means the fourth column.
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
