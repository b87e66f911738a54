#region Using Directives

using System;
using System.Drawing;
using System.Linq;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Business.Presentation;

#endregion

namespace Dalvato.Go.Presentation.Web.Tools
{
    public partial class Parameters01 : WebPage
    {
        private const short SelectedSingleDeviceMessageId = 358;

        /// <summary>
        /// Called when [Next button is pressed].
        /// </summary>
        public void ilbNext_Click(object sender, EventArgs e)
        {
            // Costruisce una lista di dispositivi - ho chiamato la funzione con site level=false
            var site = NetworkGridProvider.GetSite(CultureInfo, false, GridLevel.Three);
            var networkGridNetworkDtos = site.Networks;
            // The posted selection is read against networks rebuilt at grid level three without
            // the site level, which differs from the grid used for display.
            var siteInfo = NetworkGridControl.LoadPostedItems(Request, networkGridNetworkDtos, 2);

            if (siteInfo == null)
                return;

            // Only a single selected device moves the wizard on; null covers both an empty and a
            // multiple selection.
            var deviceInfoResult = siteInfo.GetSingleDeviceSelected();

            if (deviceInfoResult != null)
            {
                // Utilizza una singola selezione
                var coords = NetworkGridProvider.ConvertToDeviceCoordinates(deviceInfoResult.Id);
                // Step two receives the device through its coordinates in the query string.
                // Response.Redirect ends the response, so nothing after it runs.
                var qsr = String.Format("{0}?device={1}", "/Tools/Parameters02.aspx", coords);
                Response.Redirect(qsr);
            }
            else
            {
                // Nessun dispositivo selezionato o selezione multipla
                GeneralMessage1.Text = Translate(SelectedSingleDeviceMessageId);

                // Ricarica la grid perchè è stata una operazione server side
                LoadNetworksGrid();
            }
        }

        /// <summary>
        /// Gets a link for the specified device.
        /// </summary>
        /// <param name="coordinates">Device coordinates</param>
        /// <returns>The link</returns>
        string GetLink(DeviceCoordinates coordinates)
        {
            // Devices missing from the current site or in no-link state get no link, so the grid
            // shows them without navigation to step two.
            var compactDevice = TheSupervisor.Instance.CurrentSite[coordinates];
            if (compactDevice == null || compactDevice.IsNoLink)
                return null;

            return String.Format("{0}?device={1}", "/Tools/Parameters02.aspx", coordinates);
        }

        #region Page Event Handlers

        protected override int BusinessFunctionId
        {
            get
            {
                return 4;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The grid is built only on the first request; on postback the Next handler rebuilds
            // it when the page stays.
            if (!IsPostBack)
                LoadNetworksGrid();

            // Disable the ViewState because we always restore the GUI from scratch at the page load
            EnableViewState = false;

            // filtro sup
            SetFilter();
        }
        /// <summary>
        /// Imposta il filtro a seconda della pagina navigata
        /// </summary>
        protected void SetFilter()
        {
            NetworkFilter1.DevicesSection.Visible = true;
            // The position is 1-based, so 4 means the fourth column.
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
        /// <summary>
        /// Sovrascrive il metodo astratto per l'inizializzazione delle images.
        /// </summary>
        protected override void SetImages()
        {
            // Nessuna immagine
        }

        /// <summary>
        /// Sovrascrive il metodo astratto per l'inizializzazione delle labels.
        /// </summary>
        protected override void SetLabels()
        {
        }

        /// <summary>
        /// Sovrascrive il metodo astratto per l'impostazione del titolo.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.TOOLS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.PARAMETERS));
            PageTitle1.AddStep(DictionaryConstants.Step[CultureCode] + " 1");
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Carica la grid delle reti
        /// </summary>
        private void LoadNetworksGrid()
        {
            // The display grid uses the site level and grid level two, unlike the grid rebuilt in
            // the Next handler.
            var site = NetworkGridProvider.GetSite(CultureInfo, true, GridLevel.Two);
            var networkGridNetworkDtos = site.Networks;

            this.NetworksGrid1.Networks = networkGridNetworkDtos;
            this.NetworksGrid1.DisableDevicesWithoutParameters = true;
            // No-link devices remain selectable in the grid, but GetLink gives them no link.
            this.NetworksGrid1.DisableDevicesInNoLink = false;
            this.NetworksGrid1.ShowLevel = VisibleLevel.OneTwo;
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
            // Each device row asks GetLink for its target; a null result means no link.
            this.NetworksGrid1.DeviceLinkProvider = GetLink;
        }
        #endregion
    }
}
