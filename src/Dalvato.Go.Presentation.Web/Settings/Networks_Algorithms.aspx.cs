/*
 * Shows the algorithm instances of one interface in the network grid and saves which instances are
 * active and what their cycle periods are. Page_Load checks the license and the data acquisition
 * status. It then builds the grid through LoadNetworksGrid and sets up the filter; when algorithms
 * are not licensed, the toolbar, filter areas and grid are hidden and no grid is loaded. On save,
 * PageToolbar1_ButtonClick reads the posted selection against the grid's Networks, applies each
 * changed period, passes all selected instances to the algorithm manager, logs them and redirects.
 * View state is off, so on each licensed request the grid is rebuilt from the supervisor.
 */
using Dalvato.Go.Business;
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using System.Globalization;
using Dalvato.Go.Business.UserActivityLogging;

namespace Dalvato.Go.Presentation.Web.Settings
{
    // The signed-in user the login keeps in the session (009's Presentation.Web.User is the Web API session's).
    using User = Dalvato.Go.Business.Users.User;

    public partial class Networks_Algorithms : WebPage
    {
        #region WebPage implementation

        protected override Int32 BusinessFunctionId { get { return 3; } }

        protected void Page_Load(Object sender, EventArgs e)
        {
            // With view state off, no grid content comes back from an earlier request, so the
            // Networks read in the save handler are whatever LoadNetworksGrid set during this
            // request.
            EnableViewState = false;

            // Event handlers are not kept between requests, so the click handler is attached again
            // on each load.
            ToolBar1.ButtonClick += new ButtonClickEventHandler(PageToolbar1_ButtonClick);

            // Without the algorithm license the page keeps only the message. The master's toolbar
            // and filter areas are hidden only if the master contains them, so a missing area is
            // skipped rather than failing.
            if (!TheSupervisor.Instance.Lean.AlgorithmManager.IsEnabled)
            {
                GeneralMessage1.Text = Translate(DictionaryConstants.LICENSE_DOESNT_ENABLE_ALGORITHMS);
                ToolBar1.Visible = false;
                Control leftArea = Master.FindControl("WkaToolbarArea");
                if (leftArea != null)
                {
                    leftArea.Visible = false;
                }
                Control wkaFilterArea = Master.FindControl("WkaFilterArea");
                if (wkaFilterArea != null)
                {
                    wkaFilterArea.Visible = false;
                }
                NetworksGrid1.Visible = false;
            }
            else
            {
                // While acquisition runs, the toolbar is hidden and only the edit-while-running
                // button is switched on. The editing and selection switches are set only when the
                // master has the toolbar area.
                if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
                {
                    ToolBar1.Visible = false;
                    Control leftArea = Master.FindControl("WkaToolbarArea");
                    if (leftArea != null)
                    {
                        ToolBar1.GridEditingVisible = false;
                        ToolBar1.SelectionCommandsVisible = false;
                    }
                    ToolBar1.EditPageWhenAcquisitionRunningVisible = true;
                    LoadNetworksGrid();
                }
                else
                {
                    // When acquisition is stopped, the full editing toolbar is shown, but without
                    // the grid's own cancel button.
                    GeneralMessage1.Visible = false;
                    ToolBar1.Visible = true;
                    ToolBar1.GridEditingForceHideGridCancelButton = true;
                    LoadNetworksGrid();
                }
            }
            PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);

            // SetFilter runs on every path, including the unlicensed one where the grid is hidden.
            SetFilter();
        }

        private void SetFilter()
        {
            NetworkFilter1.MaintenanceSection.Visible = false;
            NetworkFilter1.DevicesSection.Visible = true;
            // Only the devices and visual helper sections are used. The description column
            // position, which is 1-based, is picked as 4 or 5 by supervisor status.
            NetworkFilter1.DevicesSection.ColumnDescriptionPosition1Based = SupervisorStatusHelper.GetValueIfRunning(4, 5);
            NetworkFilter1.ResourcesSection.Visible = false;
            NetworkFilter1.VisualHelpersSection.Visible = true;
            NetworkFilter1.VisualHelpersSection.ShowTableHeadersChecked = true;
            NetworkFilter1.VisualHelpersSection.ShowTableLegendChecked = false;
            NetworkFilter1.VisualHelpersSection.ShowNetworksElementLegend = false;
            NetworkFilter1.VisualHelpersSection.ShowElementStatusLegend = false;
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }

        /// <summary>
        /// The page sets no images or labels of its own; only this three-level title is built.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.INTERFACES));
            PageTitle1.AddLevel(Translate(DictionaryConstants.ALGORITHMS));
        }

        #endregion WebPage implementation

        #region Networks and Devices

        private void LoadNetworksGrid()
        {
            // All instances known to the algorithm manager are listed, and the current instances
            // are passed as the selection.
            NetworkGridSettings settings = new NetworkGridSettings(false, new ConfigurationFilter[0])
            {
                Selected = TheSupervisor.Instance.Lean.AlgorithmManager.CurrentInstances
            };
            NetworkGridSiteDTO site = NetworkGridProvider.GetSite(CultureInfo, TheSupervisor.Instance.Lean.AlgorithmManager.AllInstances, settings, GridLevel.Two);

            IList<NetworkGridNetworkDto> networks = new List<NetworkGridNetworkDto>();
            // Invariant culture keeps the identifier in plain digits so it can match the grid
            // network Id; for example, a setting of 12 gives "12". Only this one network is shown,
            // and if no network matches, the grid gets an empty list.
            string physicalInterfaceId = GenericSettings.AlgorithmsInterfaceIdentifier.Value.ToString(CultureInfo.InvariantCulture);
            NetworkGridNetworkDto network = site.Networks.FirstOrDefault(n => n.Id == physicalInterfaceId);
            if (network != null)
            {
                networks.Add(network);
                // Each algorithm device of the current site is matched to grid rows by comparing
                // the row's network address text with the device id text. Rows without a match
                // keep what GetSite gave them.
                foreach (IGeneralDevice d in TheSupervisor.Instance.CurrentSite.Devices.Where(d => d.IsAlgorithm))
                {
                    foreach (NetworkGridDeviceDTO deviceRow in network.Devices)
                    {
                        if (deviceRow.NetworkAddress != d.Coordinates.DeviceId.ToString()) { continue; }
                        deviceRow.PreCheck = true;
                        deviceRow.DeviceState = DeviceState.Unchanged;
                        deviceRow.LogicalName = d.LongAlias;
                        // The alias is used when it has text; for example, an empty alias with the
                        // long name "Pump" gives "Pump".
                        deviceRow.CalculatedName = !String.IsNullOrEmpty(d.LongAlias) ? d.LongAlias : d.LongName;
                    }
                }
            }

            NetworksGrid1.Networks = networks;
            NetworksGrid1.Level1Compressed = false;
            // Level 1 is shown expanded and level 2 compressed, and no device is disabled for
            // having no link, commands or parameters.
            NetworksGrid1.Level2Compressed = true;
            NetworksGrid1.DisableDevicesInNoLink = false;
            NetworksGrid1.DisableDevicesWithoutCommands = false;
            NetworksGrid1.DisableDevicesWithoutParameters = false;

            //set columns grid level1
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1License.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1DevicesCount.ToString()].Visible = true;
            
            //set columns grid level2
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            // The selection and cycle-period edit columns depend on supervisor status, and the
            // instance port column is always hidden.
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = SupervisorStatusHelper.GetValueIfRunning(false, true);
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CalculatedName.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2InstancePort.ToString()].Visible = false;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2InstanceCyclePeriodEdit.ToString()].Visible = SupervisorStatusHelper.GetValueIfRunning(false, true);

        }

        #endregion Networks and Devices

        #region Buttons handling

        private void PageToolbar1_ButtonClick(Object sender, ToolbarEventArgs ea)
        {
            switch (ea.ToolbarButtonType)
            {
                case ToolbarButtonType.GridSave:
                    // A save while acquisition runs just reloads the page; Response.Redirect with
                    // one argument ends the response, so nothing below runs.
                    if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running) { Response.Redirect("/Settings/Networks_Algorithms.aspx"); }
                    IList<NetworkGridNetworkDto> networks = NetworksGrid1.Networks;
                    // Posted values are matched against the grid's networks at level 2. A null
                    // result stops the save with an error before anything changes.
                    NetworkGridPostedSiteInfo info = NetworkGridControl.LoadPostedItems(Request, networks, 2);
                    List<DeviceId> instancesSelected;
                    List<DeviceCoordinates> instancesSelectedCoordinates;
                    User user;
                    if (info == null)
                    {
                        GeneralMessage1.Text = DictionaryConstants.ERROR_WHILE_SAVING_NETWORK[CultureInfo];
                        return;
                    }
                    instancesSelected = new List<DeviceId>();
                    instancesSelectedCoordinates = new List<DeviceCoordinates>();
                    foreach (NetworkGridPostedNetworkInfo n in info.PostedNetworks)
                    {
                        List<NetworkGridPostedDeviceInfo> selDevices = n.PostedDevices.FindAll(p => p.Selected);
                        // More than 20 selected devices in one network stops the save before any
                        // period in that network is touched; 20 passes and 21 is rejected.
                        if (selDevices.Count > 20)
                        {
                            string error = Translate(DictionaryConstants.ERRORS_SELECTING_TOO_MUCH_INSTANCES);
                            Tracer.Trace(TraceLevel.Error, error);
                            GeneralMessage1.Visible = true;
                            GeneralMessage1.Text = error;
                            return;
                        }
                        // The index i selects both the posted device and the row of networks[0].
                        // The posted devices are therefore expected in the same order as the rows
                        // of the single loaded network.
                        for (int i = 0; i < n.PostedDevices.Count; i++)
                        {
                            NetworkGridPostedDeviceInfo device = n.PostedDevices[i];
                            if (!device.Selected) { continue; }
                            DeviceCoordinates deviceId = NetworkGridProvider.ConvertToDeviceCoordinates(device.Id);
                            instancesSelectedCoordinates.Add(deviceId);
                            instancesSelected.Add(deviceId.DeviceId);
                            try
                            {
                                // Int32.Parse throws on empty or non-numeric text, and the catch
                                // below turns that into the period error message.
                                Int32 period = Int32.Parse(device.plcPeriod);
                                Int32 oldPeriod = Int32.Parse(networks[0].Devices[i].InstanceCyclePeriod);
                                // Periods from 60 to 86400 seconds are accepted, both ends
                                // included; 59 or 86401 ends the save with the invalid period
                                // message.
                                if (period > 86400 || period < 60)
                                {
                                    GeneralMessage1.Visible = true;
                                    GeneralMessage1.Text = Translate(DictionaryConstants.VALUE_OF_INSERTED_PERIOD_IS_NOT_VALID);
                                    Tracer.Trace(TraceLevel.Warning, Translate(DictionaryConstants.VALUE_OF_INSERTED_PERIOD_IS_NOT_VALID));
                                    return;
                                }
                                // Only a changed period is sent and logged. An old 300 with a
                                // posted 300 does nothing, while a posted 600 sets 600 seconds and
                                // logs 300 as old and 600 as new.
                                if (period != oldPeriod)
                                {
                                    String algorithmInstancePoli = networks[0].Devices[i].InstancePoli;
                                    String algorithmInstancePort = networks[0].Devices[i].InstancePort;
                                    // The algorithm manager takes the period as a time span and the poli as a
                                    // number; a poli that is not one throws into the catch below.
                                    Boolean isPeriodChanged = TheSupervisor.Instance.Lean.AlgorithmManager.SetPlcPeriod(deviceId.DeviceId, Int32.Parse(algorithmInstancePoli, CultureInfo.InvariantCulture), TimeSpan.FromSeconds(period));
                                    // A false result is turned into an exception so it takes the
                                    // same catch path as a parse failure.
                                    if (!isPeriodChanged) { throw new Exception("Error applying changes"); }
                                    UserAction.Instance.Trace(Session["WebUser"] as User, UserActivityLoggingType.AlgorithmComparing4PeriodChanged, UserActivityLoggingMessages.AlgorithmsComparing4Period,
                                        new AlgorithmComparing4PeriodInfo(algorithmInstancePoli, deviceId.DeviceId.ToString(), algorithmInstancePort, oldPeriod.ToString(CultureInfo.InvariantCulture), period.ToString(CultureInfo.InvariantCulture)));
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any failure in parsing, indexing or applying ends the whole save
                                // with one message. Periods already applied to earlier devices
                                // stay as applied.
                                Tracer.Trace(TraceLevel.Warning, ex.StackTrace, ex);
                                GeneralMessage1.Visible = true;
                                GeneralMessage1.Text = Translate(DictionaryConstants.ERRORS_INSERTING_PERIOD_VALUE);
                                return;
                            }
                            finally
                            {
                                // The supervisor status is refreshed after each selected device,
                                // also when a validation return or the catch leaves the method.
                                RefreshSupervisorStatus();
                            }
                        }
                    }
                    // This is reached only when every selected device passed its checks, and the
                    // whole selection is handed over in one call, in posted order.
                    TheSupervisor.Instance.Lean.AlgorithmManager.SetActiveInstances(instancesSelected);
                    user = Session["WebUser"] as User;
                    // The selected coordinates are logged under the user kept in the session.
                    UserAction.Instance.Trace(user, UserActivityLoggingType.AlgorithmsDiscovered, UserActivityLoggingMessages.AlgorithmsDiscovery, new AlgorithmNetworkCoordinates(instancesSelectedCoordinates));
                    Response.Redirect("/Settings/Networks_View.aspx?justSaved=true");
                    break;
                case ToolbarButtonType.GridCancel:
                    // Cancel reloads the page, so the grid is rebuilt from the supervisor and
                    // posted edits are dropped.
                    Response.Redirect("/Settings/Networks_Algorithms.aspx");
                    break;
            }
        }

        #endregion Buttons handling
    }
}
