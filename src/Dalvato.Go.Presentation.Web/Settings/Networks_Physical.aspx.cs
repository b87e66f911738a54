/*
 * Renders a settings page that shows the site's networks, devices and resources in a three-level
 * grid. From it the user can rename devices, apply a stored resource-set template to selected
 * devices, or copy one device's user settings onto selected devices. Each request reads whether
 * lean data acquisition is running, and that flag picks the visible grid columns, the filter
 * column positions, a toolbar button and the data embedded as a startup script. Toolbar clicks
 * reach ToolBar1_ButtonClickEvent, which Page_Load subscribes. Each action reads the posted grid
 * rows, changes the hierarchy obtained from the supervisor, saves it, then reloads the grid and
 * rewrites the startup script.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.ResourceSetTemplate;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using System.Globalization;


using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Business.UserActivityLogging;

namespace Dalvato.Go.Presentation.Web.Settings
{
    // The page's template button is the framework's link button, as its markup places it.
    using LinkButton = System.Web.UI.WebControls.LinkButton;
    using User = Dalvato.Go.Business.Users.User;

    /// <summary>
    /// Overrides the base page's hooks (OnInit, SetLabels, SetTitle, SetImages); SetLabels is also
    /// called directly from Page_Load, so the labels are set on every request.
    /// </summary>
    public class Networks_Physical : WebPage
    {
        protected override int BusinessFunctionId { get { return 3; } }

        /// <summary>
        /// Dictionary message id translated into the banner text when the request carries
        /// justSaved=true.
        /// </summary>
        private const short ConfigurationSavedMessageId = 1182;

        /// <summary>
        /// Set in OnInit and read by SetJsStartupData and by the apply-template action, so OnInit
        /// must run before either.
        /// </summary>
        private ResourceSetTemplateManager _resourceSetTemplateManager;

        /// <summary>
        /// Protected fields whose names must match the control ids in the page markup, since
        /// ASP.NET binds them by name.
        /// </summary>
        protected Networks_Physical_UcToolbar ToolBar1;
        protected Literal modalPopupCSSLink;
        protected PopupStartStop popupStartStop;
        protected PopupGenericFrame popupGenericFrame;
        protected Label LabelApplicationTemplateHeader;
        protected LinkButton ButtonTemplateImportExport;
        protected UC.NetworkFilter NetworkFilter1;
        protected Literal LiteralJsStartupData;
        protected GeneralMessage GeneralMessage1;
        protected NetworkGridControl NetworksGrid1;
        protected SubtabMenuNetworks SubtabMenuNetworks1;
        protected PageTitle PageTitle1;

        protected internal override void OnInit(EventArgs e)
        {
            // Assigned before base.OnInit, so the manager is already set whenever later page
            // events use it.
            _resourceSetTemplateManager = ResourceSetTemplateManager.Instance;
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);

            SetLabels();

            // View state is off, so the grid is rebuilt from the provider on every request rather
            // than restored from the previous response.
            EnableViewState = false;

            // Read once here for layout; the click handler reads the status again, so a status
            // change between load and click only affects the reloaded startup data.
            bool AcquisitionRunning = (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running);

            // The edit-page button is shown only while acquisition is running and hidden
            // otherwise.
            ToolBar1.SetButtonVisibility(Networks_Physical_UcToolbar.ToolbarButtonType.EditPageWhenDataAcquisitionRunning, AcquisitionRunning);
            // The handler runs only if the toolbar raises its event after this subscription, and
            // by then LoadNetworksGrid below has filled NetworksGrid1.Networks, which the handler
            // reads.
            ToolBar1.ButtonClickEvent += ToolBar1_ButtonClickEvent;

            // Request[...] searches query string, form, cookies and server variables. The match
            // with "true" is exact and case-sensitive, so justSaved=True hides the banner.
            String justSaved = Request["justSaved"] as String;
            if (!String.IsNullOrEmpty(justSaved) && (justSaved == "true"))
            {
                GeneralMessage1.Text = Translate(ConfigurationSavedMessageId);
                GeneralMessage1.Visible = true;
            }
            else
            {
                GeneralMessage1.Visible = false;
            }

            // Column visibility is set before the grid receives its networks, and the filter and
            // startup data come after.
            SetGridColumns(AcquisitionRunning);

            LoadNetworksGrid();

            SetFilter(AcquisitionRunning);
            SetJsStartupData(AcquisitionRunning);
        }

        /// <summary>
        /// Shared by every request of this page; being internal static, other classes in the
        /// assembly can serialize with it too.
        /// </summary>
        internal static readonly JavaScriptSerializer JsSerializer = new JavaScriptSerializer();
        private void SetJsStartupData(bool acquisitionRunning)
        {
            List<ResourceSetTemplate> templateList = _resourceSetTemplateManager.TemplateList;
            // An extra entry with the name "--" and an empty resource list, serialized beside the
            // real templates so the client script has an entry that carries no resources.
            ResourceSetTemplate noneResourceSetTemplate = new ResourceSetTemplate
            {
                TemplateName = "--",
                ResourceList = new List<ResourceSetTemplateResource>()
            };

            // The anonymous type's property names become the JavaScript property names:
            // noneTemplate, templateList and acquisitionRunning.
            var jsObject = new
            {
                noneTemplate = noneResourceSetTemplate,
                templateList,
                acquisitionRunning
            };

            string resP = JsSerializer.Serialize(jsObject);
            // Emits a global startUpData variable, e.g. <script>var startUpData =
            // {"noneTemplate":{...},"templateList":[...],"acquisitionRunning":true};</script>, so
            // the page script can read the templates and the acquisition flag on load.
            LiteralJsStartupData.TextUnsanitized = "<script>" + "var startUpData = " + resP + ";" + "</script>";
        }

        /// <summary>
        /// Empty override: the page sets no images.
        /// </summary>
        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            LabelApplicationTemplateHeader.Text = Translate(DictionaryConstants.DEVICE_TEMPLATE);
            ButtonTemplateImportExport.Text = Translate(DictionaryConstants.TEMPLATES_MANAGEMENT);
        }

        protected override void SetTitle()
        {
            // Adds three breadcrumb levels in this order: settings, interfaces, summary.
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.INTERFACES));
            PageTitle1.AddLevel(Translate(DictionaryConstants.VIEW_SUMMARY));
        }

        private void SetFilter(bool acquisitionRunning)
        {
            //devices section
            NetworkFilter1.DevicesSection.Visible = true;

            // The devices filter gets one of two fixed 1-based column position lists, chosen by
            // the acquisition flag.
            if (acquisitionRunning)
            {
                NetworkFilter1.DevicesSection.ColumnPosition1BasedList = new List<int> { 3, 4, 5 };
            }
            else
            {
                NetworkFilter1.DevicesSection.ColumnPosition1BasedList = new List<int> { 3, 6, 7 };
            }

            //resources section
            NetworkFilter1.ResourcesSection.Visible = true;
            // The resources section is shown without labels and with the description filter
            // enabled.
            NetworkFilter1.ResourcesSection.HideLabels = true;
            NetworkFilter1.ResourcesSection.ShowDescriptionFilter = true;

            //maintenance section
            NetworkFilter1.MaintenanceSection.Visible = true;
            // The maintenance section is shown as a checkbox.
            NetworkFilter1.MaintenanceSection.ShowAsCheckbox = true;

            //visual-helpers section
            NetworkFilter1.VisualHelpersSection.Visible = false;
            // The visual-helpers section is hidden, yet its options are still set: headers
            // checked, table legend unchecked, both element and status legends shown.
            NetworkFilter1.VisualHelpersSection.ShowTableHeadersChecked = true;
            NetworkFilter1.VisualHelpersSection.ShowTableLegendChecked = false;
            NetworkFilter1.VisualHelpersSection.ShowNetworksElementLegend = true;
            NetworkFilter1.VisualHelpersSection.ShowElementStatusLegend = true;
        }

        /// <summary>
        /// Columns are looked up by the enum member's name as a string key, so a name missing from
        /// a level's ColumnsDictionary throws KeyNotFoundException. Only the listed columns are set
        /// here; the others keep the grid's own setting.
        /// </summary>
        private void SetGridColumns(bool acquisitionRunning)
        {
            //networks row
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1License.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1DevicesCount.ToString()].Visible = true;

            //devices row
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2EditButton.ToString()].Visible = !acquisitionRunning;           //edit button is hidden in onliner
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CopyButton.ToString()].Visible = !acquisitionRunning;           //CopyCommands button is hidden in onliner
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2LogicalNameEdit.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2ResourcesCount.ToString()].Visible = true;

            //resources row
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3Color.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3CalculatedName.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3AlarmDelay.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3UserDefinedAlarmThresholdLow.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3UserDefinedAlarmThresholdHigh.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3PhysicalShortName_showsResourceCode.ToString()].Visible = true;

            // Level 1 is set uncompressed and level 2 compressed.
            NetworksGrid1.Level1Compressed = false;
            NetworksGrid1.Level2Compressed = true;

        }

        private void LoadNetworksGrid()
        {
            // Builds settings with no configuration filters and asks the provider for the site at
            // GridLevel.Three, matching the three column levels set above.
            NetworkGridSettings networkGridSettings = new NetworkGridSettings(false, new ConfigurationFilter[0]);
            NetworkGridSiteDTO site   = NetworkGridProvider.GetSite(CultureInfo, networkGridSettings, GridLevel.Three);
            // Only the site's network list is kept; the grid renders from it and the click handler
            // reads it back as the initial state.
            NetworksGrid1.Networks    = site.Networks;
        }

        private void DeleteFile()
        {
            try
            {
                FileSystemHelper.SafeDelete(Request.FilePath, false);

                String lastSentFile = Session["LastSentFile"] as String;

                FileSystemHelper.SafeDelete(lastSentFile, false);
            }
            finally
            {
                Session["MustDeleteFile"] = false;
                Session["LastSentFile"]   = String.Empty;
                GeneralMessage1.Text      = Translate(DictionaryConstants.ERROR_UPLOADING_FILE_1);
            }
        }

        /// <summary>
        /// Each branch returns early on invalid input, leaving the grid as Page_Load built it; on
        /// success it reloads the grid and startup data so the response shows the saved state.
        /// </summary>
        private void ToolBar1_ButtonClickEvent(Networks_Physical_UcToolbar.ToolbarButtonType buttonType)
        {
            // Re-read at click time and passed to SetJsStartupData after a change.
            bool onliner = (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running);

            switch (buttonType)
            {
                case Networks_Physical_UcToolbar.ToolbarButtonType.ContextActionSaveDevicesDescription    :
                        {
                        IList<NetworkGridNetworkDto> networks              = NetworksGrid1.Networks;
                        // The posted rows are read against the networks Page_Load just loaded; a
                        // null result means the posted data could not be read.
                        NetworkGridPostedSiteInfo    postedSiteInfo        = NetworkGridControl.LoadPostedItems(Request, networks, 2);
                        if (postedSiteInfo != null)
                        {
                            // Saves the posted site as a naming change.
                            NetworkGridProvider.SaveSite(postedSiteInfo, LogicalDataChange.Naming); 

                            // The session user is cast with as, so a missing or other-typed value
                            // yields null, which is passed to Trace as is.
                            User webUser = Session["WebUser"] as User;
                            UserAction.Instance.Trace(webUser, UserActivityLoggingType.Action, UserActivityLoggingMessages.DevicesNamingModifyAndSave);

                            // No automatic profiles to re-create: the lean hierarchy keeps none (its conversion turns
                            // historical profiles into device tags and drops the automatic ones).
                        }
                        else
                        {
                            GeneralMessage1.Text    = "@An error occurred while saving the network. Please check your data and retry.";
                            GeneralMessage1.Visible = true;
                            // Returns before reloading, so the grid and startup script stay as
                            // Page_Load produced them from the unsaved data.
                            return;
                        }

                        // Page_Load loaded the grid before the save, so it is reloaded here to
                        // show the saved names.
                        LoadNetworksGrid();
                        SetJsStartupData(onliner);
                        }
                        break;

                case Networks_Physical_UcToolbar.ToolbarButtonType.ContextActionApplyTemplateToDevices:
                    {
                        // Gives -1 when the argument lacks the key or the rest is not an integer,
                        // so the lookup below finds nothing unless some template has index -1.
                        int templateIndex = ParseIntFromSingleParameterEventArgument(Request, "templateId:");

                        // Takes the first template with this index; with none the click ends
                        // silently, with no message.
                        ResourceSetTemplate template = _resourceSetTemplateManager.TemplateList.FirstOrDefault(x => x.TemplateIndex == templateIndex);
                        if (template == null)
                        {
                            return;
                        }

                        //loading the rows selection
                        List<String> deviceIdToApplyTemplateList = GetDeviceSelectedListFromPostedData(Request, NetworksGrid1);
                        // A null list means the posted grid data could not be read; an empty list
                        // passes on and changes no device.
                        if (deviceIdToApplyTemplateList == null)
                        {
                            GeneralMessage1.Text    = "@An error occurred while saving the network. Please check your data and retry.";
                            GeneralMessage1.Visible = true;
                            return;
                        }

                        //apply
                        ApplyTemplateToDeviceIdList(template, deviceIdToApplyTemplateList);

                        LoadNetworksGrid();
                        SetJsStartupData(onliner);
                    }
                    break;
                case Networks_Physical_UcToolbar.ToolbarButtonType.ContextActionCopyDevice:
                    {
                        // Null when the event argument lacks the deviceId: key, in which case the
                        // click ends without a message.
                        DeviceCoordinates deviceId = ParseDeviceCoordinatesFromSingleParameterEventArgument(Request, "deviceId:");
                        if (deviceId == null)
                        {
                            return;
                        }

                        //loading the rows selection
                        List<String> deviceIdToApplyTemplateList = GetDeviceSelectedListFromPostedData(Request, NetworksGrid1);
                        // Same posted-selection check as the template branch; the selected rows
                        // are the copy targets.
                        if (deviceIdToApplyTemplateList == null)
                        {
                            GeneralMessage1.Text    = "@An error occurred while saving the network. Please check your data and retry.";
                            GeneralMessage1.Visible = true;
                            return;
                        }

                        //apply
                        CopyDeviceToDevices(deviceId, deviceIdToApplyTemplateList);

                        // Reloads after the copy so the grid reflects the targets' new settings.
                        LoadNetworksGrid();
                        SetJsStartupData(onliner);
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the posted Id strings of every selected device across all posted networks, in
        /// posted order. For example, networks holding devices A (selected), B, and C (selected)
        /// give ["A", "C"]; nothing selected gives an empty list.
        /// </summary>
        public static List<String> GetDeviceSelectedListFromPostedData(HttpRequest PageRequest, NetworkGridControl networksGrid)
        {
            //initial page state
            IList<NetworkGridNetworkDto> networks                        = networksGrid.Networks;
            // LoadPostedItems returns null for invalid posted data, and then this returns null.
            NetworkGridPostedSiteInfo    postedSiteInfo                  = NetworkGridControl.LoadPostedItems(PageRequest, networks, 2);
            if (postedSiteInfo == null)
            {
                return null;
            }

            //loading the list of selected devices that we want to copy
            List<String>                 selectedDevicesPostedIdList     = new List<string>();

            // Only the Selected flag is checked; ids are added as posted, with no lookup in the
            // hierarchy.
            foreach (NetworkGridPostedNetworkInfo postedNetwork in postedSiteInfo.PostedNetworks)
            {
                foreach (NetworkGridPostedDeviceInfo postedDevice in postedNetwork.PostedDevices)
                {
                    if (postedDevice.Selected)
                    {
                        selectedDevicesPostedIdList.Add(postedDevice.Id);
                    }
                }
            }

            return selectedDevicesPostedIdList;
        }

        /// <summary>
        /// Reads the standard ASP.NET __EVENTARGUMENT field, removes every occurrence of the key
        /// and parses the rest. For example "templateId:4" gives "4" and returns 4, while
        /// "templateId:x" or an argument without the key returns -1.
        /// </summary>
        public static int ParseIntFromSingleParameterEventArgument(HttpRequest PageRequest, string keyToDetectAndRemove)
        {
            string eventArgument = PageRequest["__EVENTARGUMENT"].ToString();
            if (eventArgument != null && eventArgument.Contains(keyToDetectAndRemove))
            {
                string eventArgumentWithOnlyValue = eventArgument.Replace(keyToDetectAndRemove, "");

                int intvalue = 0;
                // Int32.TryParse uses the current culture and allows surrounding whitespace, so
                // "templateId: 4 " also yields 4.
                if (Int32.TryParse(eventArgumentWithOnlyValue, out intvalue))
                {
                    return intvalue;
                }
            }
            return -1;
        }
        /// <summary>
        /// Same key stripping as the int parser, e.g. "deviceId:&lt;coords&gt;" becomes
        /// "&lt;coords&gt;", with the conversion to coordinates left to the provider. Returns null
        /// when the key is absent.
        /// </summary>
        public static DeviceCoordinates ParseDeviceCoordinatesFromSingleParameterEventArgument(HttpRequest PageRequest, string keyToDetectAndRemove)
        {
            string eventArgument = PageRequest["__EVENTARGUMENT"].ToString();
            if (eventArgument != null && eventArgument.Contains(keyToDetectAndRemove))
            {
                string eventArgumentWithOnlyValue = eventArgument.Replace(keyToDetectAndRemove, "");
                DeviceCoordinates deviceToCopy = NetworkGridProvider.ConvertToDeviceCoordinates(eventArgumentWithOnlyValue);
                return deviceToCopy;
            }
            return null;
        }

        /// <summary>
        /// For each posted id, resources whose id appears in the template get both aliases, alarm
        /// delay, color, thresholds and online flag from the template entry. Resources not in the
        /// template and ids that do not resolve to a device are left alone.
        /// </summary>
        public static void ApplyTemplateToDeviceIdList(ResourceSetTemplate template, List<String> deviceIdToApplyTemplateList)
        {
            //let's read the site
            IGeneralHierarchy site = TheSupervisor.Instance.GetCurrentHierarchy();
            //loading the devices
            List<DeviceCoordinates> postedDevices = new List<DeviceCoordinates>();

            foreach (string postedDeviceId in deviceIdToApplyTemplateList)
            {
                // Ids that do not convert to coordinates are skipped rather than failing the whole
                // batch.
                DeviceCoordinates postedDeviceCoordinates = NetworkGridProvider.ConvertToDeviceCoordinates(postedDeviceId);
                if (postedDeviceCoordinates == null)
                {
                    continue;
                }
                // Coordinates that convert but match no device in the current hierarchy are also
                // skipped.
                IGeneralDevice realDevice = DeviceOf(site, postedDeviceCoordinates);
                if (realDevice == null)
                {
                    continue;
                }
                postedDevices.Add(postedDeviceCoordinates);

                //applying template

                //Template resource processing        
                foreach (IGeneralResource realResource in realDevice.Resources)
                {
                    //look if the template contains the resource of the device
                    ResourceSetTemplateResource templateResource = template.ResourceList.FirstOrDefault(x => x.ResourceId == realResource.Coordinates.ResourceId.ToString());

                    // The template stores resource ids as strings, so the match compares against
                    // ResourceId.ToString() and takes the first entry that matches.
                    if (templateResource != null)
                    {
                        realResource.LongAlias = templateResource.ResourceDescription;
                        realResource.ShortAlias = templateResource.ResourceDescription;
                        // The template's delay is in minutes, e.g. 5 becomes a TimeSpan of
                        // 00:05:00.
                        realResource.ComputedAlarmDelay = TimeSpan.FromMinutes(templateResource.ResourceAlarmDelay);
                        realResource.Color = templateResource.ResourceColor;
                        realResource.ThresholdHigh = templateResource.ResourceUserDefinedAlarmThresholdHigh;
                        realResource.ThresholdLow = templateResource.ResourceUserDefinedAlarmThresholdLow;
                        realResource.IsOnline = templateResource.ResourceOnLine;
                    }
                }
            }
            {
                foreach (DeviceCoordinates postedDeviceId in postedDevices)
                {
                    IGeneralDevice realDevice = DeviceOf(site, postedDeviceId);
                    if (realDevice == null)
                    {
                        continue;
                    }

                    //applying template

                    //Template resource processing        
                    foreach (IGeneralResource realResource in realDevice.Resources)
                    {
                        //look if the template contains the resource of the device
                        ResourceSetTemplateResource templateResource = template.ResourceList.FirstOrDefault(x => x.ResourceId == realResource.Coordinates.ResourceId.ToString());

                        if (templateResource != null)
                        {
                            realResource.LongAlias = templateResource.ResourceDescription;
                            realResource.ShortAlias = templateResource.ResourceDescription;
                            realResource.ComputedAlarmDelay = TimeSpan.FromMinutes(templateResource.ResourceAlarmDelay);
                            realResource.Color = templateResource.ResourceColor;
                            realResource.ThresholdHigh = templateResource.ResourceUserDefinedAlarmThresholdHigh;
                            realResource.ThresholdLow = templateResource.ResourceUserDefinedAlarmThresholdLow;
                            realResource.IsOnline = templateResource.ResourceOnLine;
                        }
                    }
                }
            }

            // Called once, after all devices have been updated.
            TheSupervisor.Instance.Lean.InvalidateAndSave();
        }
        /// <summary>
        /// Copies the source device's online flag and its resources' user settings (aliases, alarm
        /// delay, color, thresholds, online flag) onto each target device's resources with the same
        /// ResourceId. Physical descriptor data is not copied.
        /// </summary>
        public static void CopyDeviceToDevices(DeviceCoordinates deviceCoordinateSource, List<String> deviceIdListTarget)
        {
            //let's read the site
            IGeneralHierarchy site = TheSupervisor.Instance.GetCurrentHierarchy();
            IGeneralDevice deviceToCopy    = DeviceOf(site, deviceCoordinateSource);


            List<DeviceCoordinates>       postedDevices        = new List<DeviceCoordinates>();
            //adding the source to the devices to save
            postedDevices.Add(deviceToCopy.Coordinates);

            // === copy ONLY the USER section (User) from the source
            //     we don't have to copy the pure PhysicalDescriptor               
            var sourceUserDefinedByResourceId = new Dictionary<ResourceId, (string LongName, string ShortName, TimeSpan? AlarmDelay, string Color, decimal? HighThreshold, decimal? LowThreshold)>();
            // Snapshot of the source's user values, taken before any target changes.
            // Dictionary.Add throws ArgumentException if two source resources share an Id.
            foreach (var deviceResource in deviceToCopy.Resources)
                sourceUserDefinedByResourceId.Add(deviceResource.Id, (deviceResource.LongAlias, deviceResource.ShortAlias, deviceResource.ComputedAlarmDelay, deviceResource.Color, deviceResource.ThresholdHigh, deviceResource.ThresholdLow));


            //loading the devices 
            foreach (string deviceId in deviceIdListTarget)
            {
                // Target ids that do not convert, or that match no device, are skipped.
                DeviceCoordinates postedDeviceCoordinates = NetworkGridProvider.ConvertToDeviceCoordinates(deviceId);
                if (postedDeviceCoordinates == null)
                {
                    continue;
                }

                IGeneralDevice deviceTarget = DeviceOf(site, postedDeviceCoordinates);
                if (deviceTarget == null)
                {
                    continue;
                }
                postedDevices.Add(deviceTarget.Coordinates);

                //applying template           
                deviceTarget.IsOnline = deviceToCopy.IsOnline;

                //Template resource processing        
                foreach (IGeneralResource resourceTarget in deviceTarget.Resources)
                {
                    // Matches by ResourceId equality; target resources without a counterpart in
                    // the source keep their values.
                    var resSource = deviceToCopy.Resources.FirstOrDefault(x => x.Coordinates.ResourceId == resourceTarget.Coordinates.ResourceId);
                    if (resSource != null)
                    {
                        resourceTarget.IsOnline                         = resSource.IsOnline;

                        resourceTarget.LongAlias             = resSource.LongAlias;
                        resourceTarget.ShortAlias            = resSource.ShortAlias;
                        resourceTarget.ComputedAlarmDelay           = resSource.ComputedAlarmDelay;
                        resourceTarget.Color                = resSource.Color;
                        resourceTarget.ThresholdHigh        = resSource.ThresholdHigh;
                        resourceTarget.ThresholdLow         = resSource.ThresholdLow;

                    }
                }
            }
            {
                //applying the copy to all the devices
                foreach (DeviceCoordinates postedDeviceId in postedDevices)
                {
                    // Walks the source and every resolved target and writes the snapshot values
                    // onto resources whose ResourceId is a key in it; the online flags are not
                    // part of the snapshot.
                    IGeneralDevice deviceTarget = DeviceOf(site, postedDeviceId);

                    if (deviceTarget == null)
                        continue;

                    //applying 
                    //Resource processing        
                    foreach (IGeneralResource resourceTarget in deviceTarget.Resources)
                    {
                        if (sourceUserDefinedByResourceId.ContainsKey(resourceTarget.Coordinates.ResourceId))
                        {
                            // The entry is found by comparing the string forms of the key and the
                            // resource's ResourceId.
                            var kvp = sourceUserDefinedByResourceId.FirstOrDefault(x => x.Key.ToString() == resourceTarget.Coordinates.ResourceId.ToString());
                            var copyFrom = kvp.Value;

                            resourceTarget.LongAlias = copyFrom.LongName;
                            resourceTarget.ShortAlias = copyFrom.ShortName;
                            resourceTarget.ComputedAlarmDelay = copyFrom.AlarmDelay;
                            resourceTarget.Color = copyFrom.Color;
                            resourceTarget.ThresholdHigh = copyFrom.HighThreshold;
                            resourceTarget.ThresholdLow = copyFrom.LowThreshold;
                        }
                    }
                }
            }

            // Called once, after the source and all targets have been processed.
            TheSupervisor.Instance.Lean.InvalidateAndSave();
        }

        /// <summary>The device of the hierarchy at these coordinates (null if it holds none).</summary>
        private static IGeneralDevice DeviceOf(IGeneralHierarchy site, DeviceCoordinates coordinates)
        {
            // Flattens the devices of all networks and scans them in order on every call, so a
            // loop of n lookups makes n full scans.
            return site.Networks.SelectMany(n => n.Devices).FirstOrDefault(d => d.Coordinates.Equals(coordinates));
        }
    }
}
