/*
 * Third step of the network discovery wizard. It takes the scanned site from session state, shows
 * its networks and devices in a two-level grid, and on save writes the posted selection back as
 * the new configuration. Page_Load sets _scannedSite and wires the toolbar before the click
 * handler runs, so the save path reads the same site the grid was bound to. Saving also includes
 * the algorithms-interface devices in the last discoverer, logs the action, re-creates automatic
 * profiles and moves on to the physical networks page. Back and cancel leave by redirect without
 * saving.
 */
using System;
using System.Linq;
using Dalvato.Go.Business;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Business.UserActivityLogging;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Discover_02 : WebPage
    {
        /// <summary>
        /// Read from session on every request in Page_Load. The GridSave branch relies on it being
        /// set there, since control events are raised after Load.
        /// </summary>
        NetworkGridSiteDTO _scannedSite;

        protected override int BusinessFunctionId
        {
            get { return 3; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The wizard cannot proceed while data acquisition runs. Response.Redirect with one
            // argument ends the request, so the rest of the method does not run.
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
            {
                Response.Redirect("/Settings/Networks_Discover.aspx");
            }

            // A missing "ScannedSite" session entry sends the user back to the discover start
            // page.
            _scannedSite = (NetworkGridSiteDTO)Session["ScannedSite"];
            if (_scannedSite == null)
            {
                Response.Redirect("/Settings/Networks_Discover.aspx");
                return;
            }
            // The grid is bound to the session site on every request, postbacks included, so
            // LoadPostedItems later matches posted values against these same networks.
            NetworksGrid1.Networks = _scannedSite.Networks;
            NetworksGrid1.DisableDevicesInNoLink = false;
            SetGridColumns();

            // Attached on every request because event handlers on the page object do not carry
            // over between requests.
            ToolBar1.ButtonClick += new ButtonClickEventHandler(PageToolbar1_ButtonClick);

            PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);

            // Only networks and devices are shown, and the level-2 resource count column stays
            // hidden.
            NetworksGrid1.ShowLevel = VisibleLevel.OneTwo;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2ResourcesCount.ToString()].Visible = false;

            if (!IsPostBack)
            {
                // Level-2 rows start checked on the first request only. Postbacks keep whatever
                // the control holds.
                NetworksGrid1.Level2Checked = true;
            }

            SetFilter();
        }

        void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            switch (ea.ToolbarButtonType)
            {
                case ToolbarButtonType.Back:
                {
                    Response.Redirect("/Settings/Networks_Discover_01.aspx");
                    break;
                }

                case ToolbarButtonType.GridCancel:
                {
                    Response.Redirect("/Settings/Networks_Discover.aspx");
                    break;
                }

                case ToolbarButtonType.GridSave:
                {
                    // A null result means nothing is saved and the page simply renders again.
                    var postedSite = NetworkGridControl.LoadPostedItems(Request, _scannedSite.Networks, 2);
                    if (postedSite == null)
                    {
                        return;
                    }

                    // Devices of the current site whose interface coordinate, cast to int, equals
                    // the configured algorithms interface identifier. Each one is included in the
                    // last discoverer before the scanned site is saved.
                    var devices =
                        TheSupervisor.Instance.CurrentSite.Devices
                            .Where(d => (int)d.Coordinates.InterfaceCoordinates == GenericSettings.GenericSettings.AlgorithmsInterfaceIdentifier.Value)
                            .Select(d => d.Coordinates);

                    foreach (var deviceCoordinatesDto in devices)
                    {
                        TheSupervisor.Instance.LastDiscoverer.DeviceInclude(deviceCoordinatesDto, true);
                    }

                    // The save comes before the trace, the profile re-creation and the redirect.
                    // The redirect ends the request, so anything placed after it would not run.
                    NetworkGridProvider.SaveScannedSite(postedSite);

                    var webUser = Session["WebUser"] as Dalvato.Go.Business.Users.User;
                    UserAction.Instance.Trace(webUser, UserActivityLoggingType.NetworkSetup, UserActivityLoggingMessages.NetworkNewConfigurationSave);

                    TheSupervisor.Instance.ReCreateAutomaticProfiles();

                    Response.Redirect("/Settings/Networks_Physical.aspx");
                    break;
                }
            }
        }

        /// <summary>
        /// Only the visual helpers section is shown, with table headers on, the table legend off
        /// and both element legends shown.
        /// </summary>
        void SetFilter()
        {
            NetworkFilter1.DevicesSection.Visible = false;
            NetworkFilter1.ResourcesSection.Visible = false;
            NetworkFilter1.MaintenanceSection.Visible = false;

            NetworkFilter1.VisualHelpersSection.Visible = true;

            NetworkFilter1.VisualHelpersSection.Visible = true;
            NetworkFilter1.VisualHelpersSection.ShowTableHeadersChecked = true;
            NetworkFilter1.VisualHelpersSection.ShowTableLegendChecked = false;
            NetworkFilter1.VisualHelpersSection.ShowNetworksElementLegend = true;
            NetworkFilter1.VisualHelpersSection.ShowElementStatusLegend = true;
        }

        /// <summary>
        /// Columns are looked up by the ColumnType name used as a string key.
        /// </summary>
        void SetGridColumns()
        {
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1License.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1DevicesCount.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CalculatedName.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2DeviceStateAfterScan.ToString()].Visible = true;
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }

        /// <summary>
        /// The Discover level and the step label come from culture-keyed dictionaries rather than
        /// Translate. The step reads as the translated word followed by 3.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(this.Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(this.Translate(DictionaryConstants.INTERFACES));
            PageTitle1.AddLevel(DictionaryConstants.Discover[this.CultureCode]);
            PageTitle1.AddStep(DictionaryConstants.Step[this.CultureCode] + " 3");
        }
    }

    /// <summary>
    /// Holds public fields only. The constructor starts the three string fields at String.Empty,
    /// while the other fields keep their defaults of false, 0 or null.
    /// </summary>
    sealed internal class SerializableNetwork
    {
        public bool decHardwareType1;
        public bool decHardwareType2;
        public bool decHardwareType3;
        public byte decIP1;
        public byte decIP2;
        public byte decIP3;
        public byte decIP4;
        public byte decIPmb1;
        public byte decIPmb2;
        public byte decIPmb3;
        public byte decIPmb4;
        public string decMbTcpPort;
        public int decProtocolLAN;
        public int decProtocolMbTcp;
        public int decProtocolSerial;
        public Dalvato.Go.Common.FieldBusCommunicationSettings decScanAdapterProfile;
        public string decSerialPort;
        public string decUDPPort;
        public string wdeRecordId;

        public SerializableNetwork()
        {
            this.decMbTcpPort = this.decUDPPort = this.decSerialPort = string.Empty;
        }

    }
}
