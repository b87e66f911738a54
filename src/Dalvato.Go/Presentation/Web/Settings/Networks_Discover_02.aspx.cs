/*
 * Shows the scan results as step 3 of the discovery wizard and saves the user's selection. Each
 * load fetches the scan result from the settings-interfaces service and returns to the discovery
 * start page if acquisition is running. It then stores the scanned site in a field and binds its
 * networks to a two-level grid with a trimmed filter panel. On save, the toolbar handler is wired
 * per request with the fetched data, reads level-two selections and posts them, moving to the
 * physical networks page on success.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.Helper;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Backend.Shared.Dto.DevicesDto;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Backend.Shared.Security.RequestComposition;
using Dalvato.Go.Backend.Shared.ServiceClient;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class Networks_Discover_02 : WebPage
    {
        /// <summary>
        /// Set in Page_Load and read by the toolbar handler. ASP.NET raises the button event after
        /// Page_Load in the same request, so the field is filled by then. It is not kept between
        /// requests.
        /// </summary>
        NetworkGridSiteDto scannedSite;

        protected ToolBar ToolBar1;
        protected PopupGenericFrame popupGenericFrame;
        protected NetworkFilter NetworkFilter1;
        protected Literal modalPopupCSSLink;
        protected GeneralMessage GeneralMessage1;
        protected NetworkGridControl NetworksGrid1;
        protected SubtabMenuNetworks SubtabMenuNetworks1;
        protected PageTitle PageTitle1;


        protected override int BusinessFunctionId
        {
            get { return (int) BusinessFunctionIds.SettingsInterface; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            GeneralMessage1.Visible = false;
            Dto<NetworkDiscoveryScanResultDto> dto = Get<Dto<NetworkDiscoveryScanResultDto>>("settings-interfaces", "network-discovery", "scan-result").Data;

            if (SupervisorStatusHelper.IsAcquisitionRunning(dto))
            {
                // Response.Redirect ends the response by default, so the grid is not built while
                // acquisition is running.
                Response.Redirect("/Settings/Networks_Discover.aspx");
            }

            scannedSite = dto.Data.Site;


            NetworksGrid1.Networks = scannedSite.Networks;
            NetworksGrid1.DisableDevicesInNoLink = false;


            SetGridColumns();
            // Subscribed again on every load; the lambda captures dto so the save path uses this
            // request's GenericSettings.
            ToolBar1.ButtonClick += ((object toolbarSender, ToolbarEventArgs ea) => PageToolbar1_ButtonClick(ea, dto));

            PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);


            NetworksGrid1.ShowLevel = VisibleLevel.OneTwo;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2ResourcesCount.ToString()].Visible = false;

            // Level two is marked checked only on the initial request, not on postbacks.
            if (!IsPostBack)
            {
                NetworksGrid1.Level2Checked = true;
            }


            SetFilter();
        }

        private void PageToolbar1_ButtonClick(ToolbarEventArgs ea, Dto<NetworkDiscoveryScanResultDto> dto)
        {
            switch (ea.ToolbarButtonType)
            {
                case ToolbarButtonType.Back:
                    Response.Redirect("/Settings/Networks_Discover_01.aspx");
                    break;

                case ToolbarButtonType.GridCancel:
                    Response.Redirect("/Settings/Networks_Discover.aspx");
                    break;

                case ToolbarButtonType.GridSave:
                    // Reads level-two choices against the scanned networks, passing 2 where step 1
                    // passes 1. A null result skips saving and leaves the page as loaded.
                    NetworkGridPostedSiteInfo posted = NetworkGridControl.LoadPostedItems(Request, scannedSite.Networks, 2, dto.GenericSettings.AlgorithmsInterfaceIdentifier);
                    if (posted != null)
                    {
                        NetworkGridPostedSiteDto dto2 = NetworkGridControl.MapToDto(posted);
                        Dto<string> result = Post<NetworkGridPostedSiteDto, string>(dto2, "settings-interfaces", "network-discovery", "scan-result", "save").Data;

                        // A null result and an error both show the message. The null-conditional
                        // with the "Error" fallback gives the message text even when no response
                        // object came back.
                        if ((result != null) && (result.IsError == false))
                        {
                            Response.Redirect("/Settings/Networks_Physical.aspx");
                        }
                        else
                        {
                            GeneralMessage1.Visible = true;
                            GeneralMessage1.Text = result?.Message ?? "Error";
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Hides the devices, resources and maintenance sections and shows only visual helpers.
        /// Table headers, the network element legend and the element status legend are on, and the
        /// table legend is off.
        /// </summary>
        private void SetFilter()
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
        /// Level one shows network columns: icon, interface, licence, port and device count. Level
        /// two shows icon, selection, address, calculated name and device state after the scan.
        /// </summary>
        private void SetGridColumns()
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
        /// Marks this page as step 3 of the same title path.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.INTERFACES));
            PageTitle1.AddLevel(DictionaryConstants.Discover[CultureCode]);
            PageTitle1.AddStep(DictionaryConstants.Step[CultureCode] + " 3");
        }
    }
}
