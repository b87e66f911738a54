/*
 * Runs the first step of a network discovery wizard. On each request it fetches the discovery
 * settings from the settings-interfaces service. If acquisition is running, it sends the user back
 * to the discovery start page; otherwise it fills the network grid and a JSON startup script from
 * the fetched site. The toolbar handler is wired per request with that same data. On Next it reads
 * the posted grid selection and either re-renders the grid with a message or starts the scan and
 * moves to the progress page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Backend.Shared.Security.RequestComposition;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.Helper;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class Networks_Discover_01 : WebPage
    {
        protected ToolBar ToolBar1;
        protected GeneralMessage GeneralMessage1;
        protected NetworkGridControl NetworksGrid1;
        protected SubtabMenuNetworks SubtabMenuNetworks1;
        protected PageTitle PageTitle1;
        protected Literal LiteralJsStartupData;
        /// <summary>
        /// Shared by all requests to this page; it turns the anonymous startup objects built in
        /// SetJsStartupData into JSON.
        /// </summary>
        private static readonly System.Web.Script.Serialization.JavaScriptSerializer JsSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();

        protected override int BusinessFunctionId => (int) BusinessFunctionIds.SettingsInterface;

        /// <summary>
        /// Binds the site's networks to the grid and shows levels one and two, with level-one
        /// columns for selecting, choosing a profile, interface, licence, port and scan address
        /// matrix. The plain profile column is hidden while its select variant is shown. Called on
        /// load and again when Next is rejected, so the grid is rebuilt each time.
        /// </summary>
        private void LoadNetworksGrid(NetworkGridSiteDto siteDto)
        {
            NetworksGrid1.Networks = siteDto.Networks;
            NetworksGrid1.ShowLevel = VisibleLevel.OneTwo;

            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Profile.ToString()].Visible = false;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1ProfileSelect.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1License.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1ScanAddressMatrix.ToString()].Visible = true;

            NetworksGrid1.Level1Checked = true;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            EnableViewState = false;

            GeneralMessage1.Text = "";


            // Every request, postbacks included, fetches the discovery data again; this one
            // instance feeds the grid, the startup script and the click handler.
            Dto<NetworkDiscoveryDto> dto = Get<Dto<NetworkDiscoveryDto>>("settings-interfaces", "network-discovery").Data;


            // Response.Redirect ends the response here by default, so nothing below runs while
            // acquisition is running.
            if (SupervisorStatusHelper.IsAcquisitionRunning(dto))
            {
                Response.Redirect("/Settings/Networks_Discover.aspx");
            }


            GeneralMessage1.Text = Translate((short) DictionaryElements.NetworksInterfacesInfo);


            LoadNetworksGrid(dto.Data.Site);

            EnableViewState = false;


            // Added on every load because event subscriptions do not carry over between requests.
            // The lambda captures dto so the click path reuses this request's data. ASP.NET raises
            // postback events after Page_Load, so dto is already loaded when the handler runs.
            ToolBar1.ButtonClick += ((object s, ToolbarEventArgs arg) => PageToolbar1_ButtonClick(arg, dto));


            SetJsStartupData(dto.Data.Site, dto.Data.DeviceDiscoveryInfoList);
        }

        private void PageToolbar1_ButtonClick(ToolbarEventArgs ea, Dto<NetworkDiscoveryDto> dto)
        {
            switch (ea.ToolbarButtonType)
            {
                case ToolbarButtonType.Back:
                    Response.Redirect("/Settings/Networks_Discover.aspx");
                    break;

                case ToolbarButtonType.Next:
                    IList<NetworkGridNetworkDto> networks = NetworksGrid1.Networks;
                    // Reads the user's choices from the raw request against the networks bound to
                    // the grid, passing 1 where the step-3 page passes 2, plus the identifier from
                    // the fetched generic settings. A null result leaves the page as loaded.
                    NetworkGridPostedSiteInfo posted = NetworkGridControl.LoadPostedItems(Request, networks, 1, dto.GenericSettings.AlgorithmsInterfaceIdentifier);
                    if (posted == null) return;

                    // Not even one network selected
                    if (posted.SelectedNetworksCount == 0)
                    {
                        // The posted selection is handed back to the grid before it is rebuilt, so
                        // the message appears alongside what the user submitted.
                        GeneralMessage1.Text = Translate((short) DictionaryElements.NoNetworkSelected);

                        NetworksGrid1.PostedData = posted;
                        NetworksGrid1.KeepPostedData = true;
                        LoadNetworksGrid(dto.Data.Site);
                        break;
                    }


                    // The scan starts only when at least one address is chosen on a selected
                    // network; two selected networks with zero addresses fall to the else branch.
                    if (posted.SelectedAddressesOnSelectedNetworksCount > 0)
                    {
                        NetworkGridPostedSiteDto dto2 = NetworkGridControl.MapToDto(posted);
                        // On error the service message is shown and the page stays on step 1.
                        Dto<PhysicalNetworkDto> result = Post<NetworkGridPostedSiteDto, PhysicalNetworkDto>(dto2, "settings-interfaces", "network-discovery", "scan-start").Data;

                        if (result.IsError)
                        {
                            GeneralMessage1.Text = result.Message;
                            break;
                        }

                        // Scan progress is polled on the step-2 page.
                        Response.Redirect("/Settings/Networks_Discover_011.aspx");
                    }
                    else
                    {
                        GeneralMessage1.Text = Translate((short) DictionaryElements.NoNetworkAddressSelected);

                        NetworksGrid1.PostedData = posted;
                        NetworksGrid1.KeepPostedData = true;
                        LoadNetworksGrid(dto.Data.Site);
                    }

                    break;

                case ToolbarButtonType.GridManageInterfaces:
                    Response.Redirect("/Settings/Networks_Discover_01Interfaces.aspx");
                    break;
            }
        }

        protected override void SetImages()
        {
        }

        /// <summary>
        /// Builds one entry per network with its id, two lists of sixteen two-digit strings and the
        /// network's devices. A device matches when its NetworkId, as a string, equals the
        /// network's Id, and each is kept as tooltip text plus a scan-required flag. The entries
        /// and the translated, sanitized tooltip headers are serialized to JSON and written into
        /// LiteralJsStartupData as a global startUpData variable for client script.
        /// </summary>
        private void SetJsStartupData(NetworkGridSiteDto site, List<NetworkDiscoveryDeviceAdditionalInfo> deviceDiscoveryInfoList)
        {
            List<object> list = new List<object>();

            foreach (NetworkGridNetworkDto siteInterface in site.Networks)
            {
                List<string> addressList = new List<string>();

                for (int address = 0; address <= 15; address++)
                {
                    // The "00" format pads to two digits, so 7 becomes "07" and the list runs "00"
                    // to "15".
                    addressList.Add(address.ToString("00"));
                }

                List<string> lowAddressList = new List<string>();

                for (int address = 0; address <= 15; address++)
                {
                    lowAddressList.Add(address.ToString("00"));
                }

                // A network with no matching devices gets an empty list, not null.
                var devicesInNetwork = deviceDiscoveryInfoList
                    .Where(x => x.NetworkId.ToString() == siteInterface.Id)
                    .Select(device => new { text = device.Tooltip, scanRequired = device.ScanRequired }).ToList();


                var item = new
                {
                    interfaceid = siteInterface.Id,
                    addressList,
                    lowAddressList,
                    devicesInNetwork
                };


                list.Add(item);
            }

            var gridConfig = new
            {
                grid = list,
                toolTipHeadersText = new Dictionary<string, string>()
                {
                    {"family", SanitizationHelper.Sanitize(Translate(DictionaryConstants.FAMILY))},
                    {"address", SanitizationHelper.Sanitize(Translate(DictionaryConstants.ADDRESS))}
                }
            };
            
            var jsonGridConfig = JsSerializer.Serialize(gridConfig);

            var startupScript = "<script> var startUpData = {0};</script>";
            LiteralJsStartupData.Text = string.Format(startupScript, jsonGridConfig);
        }

        protected override void SetLabels()
        {
        }

        /// <summary>
        /// Marks this page as step 1 under Settings, Interfaces, Discover.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(DictionaryConstants.SETTINGS[CultureCode]);
            PageTitle1.AddLevel(DictionaryConstants.INTERFACES[CultureCode]);
            PageTitle1.AddLevel(DictionaryConstants.Discover[CultureCode]);
            PageTitle1.AddStep(DictionaryConstants.Step[CultureCode] + " 1");
        }
    }
}
