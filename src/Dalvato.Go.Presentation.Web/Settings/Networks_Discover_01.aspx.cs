/*
 * Drives the first step of a network discovery wizard. It shows the site's interfaces in a grid
 * where the user picks networks and address ranges, and on Next it starts a background scan. If
 * the site has no networks, a default Modbus interface on a serial port is added before the grid
 * is filled. Next re-reads a site snapshot and matches the posted selections against it. It then
 * either shows an error and redraws the grid, or starts the scan activity, logs each selected
 * network and redirects to the progress page. The session keys ScanInProgress and ScannedSite
 * carry the scan state and its result to later pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;
using Dalvato.Go.Business.UserActivityLogging;
using DeviceId = Dalvato.Go.BusinessObjects.Ids.DeviceId;
using InterfaceSettings = Dalvato.Go.BusinessObjects.Settings.InterfaceSettings;
using SMInterfaceDefaultBuilder = Dalvato.Go.BusinessObjects.Settings.SMInterfaceDefaultBuilder;


namespace Dalvato.Go.Presentation.Web.Settings
{
    public class Networks_Discover_01 : WebPage
    {
        /// <summary>
        /// One serializer instance is shared by every request of this page and is only used by
        /// SetJsStartupData.
        /// </summary>
        private static readonly JavaScriptSerializer JsSerializer = new JavaScriptSerializer();

        protected ToolBar ToolBar1;
        protected GeneralMessage GeneralMessage1;
        protected NetworkGridControl NetworksGrid1;
        protected SubtabMenuNetworks SubtabMenuNetworks1;
        protected PageTitle PageTitle1;
        protected Literal LiteralJsStartupData;

        protected override int BusinessFunctionId
        {
            get { return (int)BusinessFunction.MSettingsMStatusTabFSettingsMDiscoverOfNetworkFMonitorFunction; }
        }

        /// <summary>
        /// Shows levels one and two of a snapshot in which a default interface has been created if
        /// needed. Level one gets the selection, profile selector, interface, license, port and
        /// scan address matrix columns, and the plain profile column is hidden in favour of the
        /// selector.
        /// </summary>
        private void LoadNetworksGrid()
        {
            var site = LoadSiteDtoEnsuringCreationOfDefaultInterface();
            NetworksGrid1.Networks = site.Networks;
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

        /// <summary>
        /// Builds a fresh snapshot of the site down to grid level three. HideEmptyItems is false so
        /// that networks without devices still appear as rows.
        /// </summary>
        private NetworkGridSiteDTO LoadSiteDto()
        {
            var settings = new NetworkGridSettings(false,
                !InterfaceFilter.Logical,
                !InterfaceFilter.Algorithms)
            {
                HideEmptyItems = false
            };

            var site = NetworkGridProvider.GetSite(CultureInfo, settings, GridLevel.Three);
            return site;
        }

        /// <summary>
        /// Returns the snapshot unchanged when it already has networks. Otherwise it adds one
        /// default interface and returns a reloaded snapshot. When no serial ports are listed, or
        /// Add returns null, the failure is traced and the original empty snapshot is returned;
        /// only the Add failure also sets a page message.
        /// </summary>
        private NetworkGridSiteDTO LoadSiteDtoEnsuringCreationOfDefaultInterface()
        {
            var site = LoadSiteDto();

            if (site.Networks.Any())
                return site;

            Tracer.Trace(TraceScope.InformationScope,
                "Networks_Discover_01 The system has no interfaces, a default interface is being created...");

            var serialPortNames = SerialPortSet.Get(ComSet.TheoreticallyExistingSerialPorts).ToList();

            if (!serialPortNames.Any())
            {
                Tracer.Trace(TraceScope.ExceptionScope,
                    "Networks_Discover_01 The system has no COM interfaces at all, cannot create a default serial interface");
                return site;
            }

            // COM1 is preferred. Otherwise the first listed port is used, so a list of COM3, COM4
            // gives COM3.
            var comPortName = "COM1";
            if (!serialPortNames.Contains(comPortName))
            {
                comPortName = serialPortNames.FirstOrDefault();
                Tracer.Trace(TraceScope.WarningScope,
                    "Networks_Discover_01 The system has no COM1 interface. " + comPortName +
                    " will be used instead.");
            }

            var interfaceType = SMInterfaceDefaultBuilder.CreateDeafultComInterface(comPortName);
            var interfaceSettings = new InterfaceSettings(interfaceType, NetworkProtocol.Modbus,
                BusinessObjects.Settings.ListOfPortSettings.Default);

            // EndEdit is called here only when BeginEdit returned false.
            bool bEdit = TheSupervisor.Instance.CurrentSite.BeginEdit();
            var newInterface = TheSupervisor.Instance.CurrentSite.Add(interfaceSettings);
            if (!bEdit) TheSupervisor.Instance.CurrentSite.EndEdit();

            if (newInterface != null)
            {
                // The snapshot taken at the start predates the new interface, so it is loaded
                // again so that the grid shows the interface.
                var newsite = LoadSiteDto();
                Tracer.Trace(TraceScope.InformationScope,
                    string.Format(
                        "{0} Successfully created a default interface. New interface id: {1}. Number of interfaces: {2}",
                        "Networks_Discover_01", newInterface.Id, newsite.Networks.Count));
                return newsite;
            }

            Tracer.Trace(TraceScope.ExceptionScope,
                "Networks_Discover_01 Error creating new default interface.");

            GeneralMessage1.Text = Translate((short)DictionaryConstants.INTERFACE_CANNOT_BE_CREATED_SINCE_ALREADY_EXISTS, 10);

            return site;
        }

        /// <summary>
        /// Response.Redirect(url) ends the request, so when acquisition is running nothing after
        /// the redirect runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // View state is off, so the grid is not restored on postback. The Next handler
            // rebuilds its data from a fresh snapshot and the posted form values instead.
            EnableViewState = false;

            GeneralMessage1.Text = "";

            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
            {
                //Discovery cannot be executed if we are monitoring
                Response.Redirect("/Settings/Networks_Discover.aspx");
            }
            else if (!IsPostBack)
            {
                GeneralMessage1.Text = Translate(DictionaryConstants.SCAN_FOR_NETWORKS_ON_THE_SELECTED_INTERFACES);
                LoadNetworksGrid();
            }

            EnableViewState = false;

            // The handler is attached on every request, postbacks included, so a toolbar click
            // made during a postback has a handler to reach.
            ToolBar1.ButtonClick += PageToolbar1_ButtonClick;

            // Runs on every request, including postbacks where the grid is not reloaded.
            SetJsStartupData();
        }

        /// <summary>
        /// Back and GridManageInterfaces simply leave the page. Only Next reads and validates the
        /// posted grid.
        /// </summary>
        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            switch (ea.ToolbarButtonType)
            {
                case ToolbarButtonType.Back:
                    Response.Redirect("/Settings/Networks_Discover.aspx");
                    break;

                case ToolbarButtonType.Next:

                    // A fresh snapshot is read so the posted items are matched against the current
                    // networks.
                    var site = LoadSiteDto();
                    var scanInfo = NetworkGridControl.LoadPostedItems(Request, site.Networks);

                    // When no posted items can be read, the page renders with an empty message and
                    // the grid is not reloaded.
                    if (scanInfo == null)
                    {
                        break;
                    }

                    // There are three outcomes: no network selected; selected networks holding at
                    // least one address, which starts the scan; or selected networks holding no
                    // address.
                    if (scanInfo.SelectedNetworksCount == 0)
                    {
                        GeneralMessage1.Text = Translate(DictionaryConstants.NETWORK_DISCOVER_ERROR_NONE_OF_THE_NETWORKS_IS_SELECTED);
                        NetworksGrid1.PostedData = scanInfo; //reload data checked for multiple passages
                        // KeepPostedData makes the grid keep the user's previous choices when
                        // LoadNetworksGrid refills it.
                        NetworksGrid1.KeepPostedData = true;
                        LoadNetworksGrid();
                    }
                    else if (scanInfo.SelectedAddressesOnSelectedNetworksCount > 0)
                    {
                        // The flag is set before Execute. If it were set afterwards, a termination
                        // handler that had already written false could be overwritten with true.
                        Session["ScanInProgress"] = true; // Flags the scan process to start background
                        var activity = new Activity<NetworkGridSiteDTO>(
                            "Network discovery scan from NetworksGridManager", 
                            () => NetworkGridProvider.ScanSite(scanInfo, CultureInfo));

                        activity.ActivityTerminated += ScanActivityTerminated;
                        activity.Execute();

                        // Posted entries are matched to networks by position, so PostedNetworks
                        // must have at least as many entries as site.Networks, in the same order.
                        for (var i = 0; i < site.Networks.Count; i++)
                        {
                            var network = site.Networks[i];
                            var postedNetInfo = scanInfo.PostedNetworks[i];
                            if (postedNetInfo.Selected)
                            {
                                // The as-cast yields null when the session holds no User, and that
                                // null is passed to the trace call.
                                User user = Session["WebUser"] as User;

                                UserAction.Instance.Trace(
                                    user, 
                                    UserActivityLoggingType.NetworkScan, UserActivityLoggingMessages.NetworkScan,
                                    new NetworkScanInfo(
                                        network.DeviceType, 
                                        network.HardwareType.ToString(), 
                                        network.Id, 
                                        network.ScanAdapterProfile.ToString(),
                                        postedNetInfo.StartFamily.ToString(),
                                        postedNetInfo.StartAddress.ToString(),
                                        postedNetInfo.EndFamily.ToString(),
                                        postedNetInfo.EndAddress.ToString()));
                            }
                        }

                        // The redirect ends this request while the scan goes on in the activity.
                        // The progress page polls ScanInProgress.
                        Response.Redirect("/Settings/Networks_Discover_011.aspx"); // Redirect & wait for processing
                    }
                    else
                    {
                        GeneralMessage1.Text = Translate(DictionaryConstants.NETWORK_DISCOVER_ERROR_THE_SELECTED_NETWORKS_DOES_NOT_CONTAINS_ADDRESS);
                        NetworksGrid1.PostedData = scanInfo; //reload data checked for multiple passages
                        NetworksGrid1.KeepPostedData = true;
                        LoadNetworksGrid();
                    }

                    break;
                case ToolbarButtonType.GridManageInterfaces:
                    Response.Redirect("/Settings/Networks_Discover_01Interfaces.aspx");
                    break;
            }
        }

        /// <summary>
        /// Receives the scanned site, or null when the scan failed, from the activity started by
        /// the Next button.
        /// </summary>
        private void ScanActivityTerminated(object sender, EventArgs<NetworkGridSiteDTO> e)
        {
            // On failure ScanInProgress is cleared while ScannedSite and ScanInfo are removed;
            // step three detects the failure from their absence.
            if (e.Value == null)
            {
                // Bad scan, let's remove sessionvars, so that Discover_02 knows what happened
                Session.Remove("ScannedSite");
                Session.Remove("ScanInfo");
                Session["ScanInProgress"] = false; // Flags the scan process has finished
            }
            else
            {
                // The result is stored before the flag is cleared, so a page that sees the flag
                // false finds ScannedSite already set.
                Session["ScannedSite"] = e.Value;
                Session["ScanInProgress"] = false; // Flags the scan process has finished 
            }
        }

        protected override void SetImages()
        {
            
        }

        /// <summary>
        /// Builds the script data from the supervisor's current site, not from the grid snapshot.
        /// It holds one entry per interface, each with an id, family and address choices and device
        /// labels, plus the sanitized translations of "family" and "address".
        /// </summary>
        private void SetJsStartupData()
        {
            var data = new List<object>();
            var site = TheSupervisor.Instance.CurrentSite;
            foreach (var item in site.Interfaces)
            {
                var setFamily = new List<string>();
                // i runs from 0 to 15 inclusive and the "00" format pads it, giving 16 values:
                // "00", "01" … "15".
                for (var i = 0; i <= 15; i++)
                    setFamily.Add(i.ToString("00"));

                var setAddress = new List<string>();
                for (var i = 0; i <= 15; i++)
                    setAddress.Add(i.ToString("00"));

                // A device is disabled when it is a PhysicalDevice that either has no driver or
                // reports IsChanged; other device types are never disabled.
                var devices = item.Devices.Select(
                    device => new
                    {
                        label = $"{device.Coordinates} {device.ModelName} {device.UserDefined.LongName}",
                        disabled = device is PhysicalDevice { HasNoDriver: true } || device is PhysicalDevice && device.IsChanged
                    }).ToList();

                var interfaceEntry = new
                {
                    id = item.Id,
                    setFamily = setFamily,
                    setAddress = setAddress,
                    devices = devices
                };

                data.Add(interfaceEntry);
            }

            var jsonObj = new
            {
                data = data,
                translations = new Dictionary<string, string>
                {
                    {"family", SanitizationHelper.Sanitize(Translate(DictionaryConstants.FAMILY))},
                    {"address", SanitizationHelper.Sanitize(Translate(DictionaryConstants.ADDRESS))}
                }
            };

            String startupData = JsSerializer.Serialize(jsonObj);
            // The JSON is written without escaping into a script element that defines the global
            // startUpData for the page's client code.
            LiteralJsStartupData.TextUnsanitized = "<script>var startUpData = " + startupData + ";</script>";
        }

        protected override void SetLabels()
        {

        }  

        /// <summary>
        /// The breadcrumb reads Settings, Interfaces, Discover and marks this page as step 1.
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
