/*
 * Shows the site's networks in a two-level grid in which algorithm device cycle periods can be
 * edited, but only if the licence enables algorithms. View state is off, so every request rebuilds
 * the grid from the network-algorithms controller's data, and the toolbar handler captures that
 * same fetched DTO. Saving reads the posted grid items through NetworkGridControl helpers and adds
 * the first network's device list. It then posts the result to the controller's "save" action and
 * reloads the page by redirect. Cancel redirects to the page itself, which drops any edits.
 */
using Dalvato.Go.Backend.Shared.Constants;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Assets;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Backend.Shared.Exceptions;
using Dalvato.Go.Backend.Shared.RouteId;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.Resources;
using Dalvato.Go.Presentation.Web.UC;
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Algorithms : WebPage
    {
        public override string RouteId => RouteIds.InterfacesSettings;
        protected override int BusinessFunctionId => 3;
        protected void Page_Load(object sender, EventArgs e)
        {
            // With view state off, only posted form values survive between requests, so the grid
            // is rebuilt from server data each time.
            EnableViewState = false;

            Dto<NetworkAlgorithmsDto> dto = Get<Dto<NetworkAlgorithmsDto>>("settings-interfaces", ControllerIds.NetworkAlgorithms).Data;

            // The lambda captures this request's DTO, which gives the handler the algorithms
            // interface identifier without keeping it in page state.
            ToolBar1.ButtonClick += (toolbarSender, clickArgs) => PageToolbar1_ButtonClick(dto, clickArgs);

            // Without the licence, only the message remains: the toolbar, the master page's
            // toolbar and filter areas, and the grid are all hidden.
            if (!dto.AlgorithmStatus.IsAlgorithmEnabledByLicence)
            {
                GeneralMessage1.Text = Translate(DictionaryConstants.LICENSE_DOESNT_ENABLE_ALGORITHMS);

                ToolBar1.Visible = false;

                // The page may have no master, or the master may lack the control, so each lookup
                // is null-checked.
                Control wkaToolbarArea = Master?.FindControl("WkaToolbarArea");
                if (wkaToolbarArea != null)
                {
                    wkaToolbarArea.Visible = false;
                }
                Control wkaFilterArea = Master?.FindControl("WkaFilterArea");
                if (wkaFilterArea != null)
                {
                    wkaFilterArea.Visible = false;
                }
                NetworksGrid1.Visible = false;
            }
            else
            {
                GeneralMessage1.Visible = false;
                ToolBar1.Visible = true;
                ToolBar1.GridEditingForceHideGridCancelButton = true;
                LoadNetworksGrid(dto.Result.Site);
            }
            // These lines run in both branches, so the filter is configured even when the grid is
            // hidden.
            PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink);
            SetFilter();
        }


        private void LoadNetworksGrid(NetworkGridSiteDto site)
        {
            IList<NetworkGridNetworkDto> networks = site.Networks;

            NetworksGrid1.Networks = networks;

            NetworksGrid1.Level1Compressed = false;
            NetworksGrid1.Level2Compressed = true;

            // No device is disabled for lacking a link, commands or parameters.
            NetworksGrid1.DisableDevicesInNoLink = false;
            NetworksGrid1.DisableDevicesWithoutCommands = false;
            NetworksGrid1.DisableDevicesWithoutParameters = false;

            // Columns are found by the enum member's name, so a ColumnType missing from the
            // dictionary throws KeyNotFoundException.
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1License.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1DevicesCount.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CalculatedName.ToString()].Visible = true;
            // The instance port column stays hidden while the cycle-period editing column is
            // shown.
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2InstancePort.ToString()].Visible = false;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2InstanceCyclePeriodEdit.ToString()].Visible = true;
        }

        private void PageToolbar1_ButtonClick(Dto<NetworkAlgorithmsDto> dto, ToolbarEventArgs ea)
        {
            switch (ea.ToolbarButtonType)
            {
                case ToolbarButtonType.GridCancel:
                    // The single-argument Response.Redirect ends the response, so break is not
                    // reached.
                    Response.Redirect("/Settings/Networks_Algorithms.aspx");
                    break;
                case ToolbarButtonType.GridSave:
                    IList<NetworkGridNetworkDto> networkDtos = NetworksGrid1.Networks;

                    // Estrazione dati dalla pagina tramite helper
                    NetworkGridPostedSiteInfo postedSiteInfo = NetworkGridControl.LoadPostedItems(Request, networkDtos, 2, dto.GenericSettings.AlgorithmsInterfaceIdentifier);
                    // A null result means the posted items could not be read, so the error is
                    // shown and nothing is sent.
                    if (postedSiteInfo == null)
                    {
                        GeneralMessage1.Visible = true;
                        GeneralMessage1.Text = DictionaryConstants.ERROR_WHILE_SAVING_NETWORK[CultureInfo];
                        return;
                    }
                    
                    NetworkGridPostedSiteDto site = NetworkGridControl.MapToDto(postedSiteInfo);
                    
                    // Only Networks[0] is read: its devices, as loaded from the server on this
                    // request, are copied after a null-or-empty check.
                    List<NetworkGridDeviceDto> notModifiedDevicesOnTheOnlyOneAlgorithmNetwork = new List<NetworkGridDeviceDto>();
                    if (NetworksGrid1.Networks != null && NetworksGrid1.Networks.Count > 0)
                        foreach(NetworkGridDeviceDto device in NetworksGrid1.Networks[0].Devices)
                            notModifiedDevicesOnTheOnlyOneAlgorithmNetwork.Add(device);
                    NetworkAlgorithmsSaveDto networkSaveDto = new NetworkAlgorithmsSaveDto()
                    {
                        Site = site,
                        NotModifiedDevicesOnTheOnlyOneAlgorithmNetwork = notModifiedDevicesOnTheOnlyOneAlgorithmNetwork
                    };
                    
                    Dto<NetworkAlgorithmsDto> result = Post<NetworkAlgorithmsSaveDto, NetworkAlgorithmsDto>(networkSaveDto, "settings-interfaces", ControllerIds.NetworkAlgorithms, "save").Data;
                    // Only an explicit error keeps the user on the page, showing the server's
                    // message or a generic translated one. Any other outcome redirects with
                    // justSaved=true.
                    if (result?.IsError == true)
                    {
                        GeneralMessage1.Visible = true;
                        GeneralMessage1.Text = result?.Message ?? Translate(DictionaryConstants.ERRORS);
                    }
                    else
                        Response.Redirect("/Settings/Networks_Algorithms.aspx?justSaved=true");
                    break;
            }
        }


        private void SetFilter()
        {
            // The filter offers only the devices and visual-helper sections. The description
            // position is 1-based, so 5 means the fifth column.
            NetworkFilter1.MaintenanceSection.Visible = false;

            NetworkFilter1.DevicesSection.Visible = true;
            NetworkFilter1.DevicesSection.ColumnDescriptionPosition1Based = 5;

            NetworkFilter1.ResourcesSection.Visible = false;

            NetworkFilter1.VisualHelpersSection.Visible = true;
            // Table headers start checked, while the table, network-element and status legends
            // start off.
            NetworkFilter1.VisualHelpersSection.ShowTableHeadersChecked = true;
            NetworkFilter1.VisualHelpersSection.ShowTableLegendChecked = false;
            NetworkFilter1.VisualHelpersSection.ShowNetworksElementLegend = false;
            NetworkFilter1.VisualHelpersSection.ShowElementStatusLegend = false;
        }


        protected override void SetImages()
        { }

        protected override void SetLabels()
        { }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.INTERFACES));
            PageTitle1.AddLevel(Translate(DictionaryConstants.ALGORITHMS));
        }


    }
}
