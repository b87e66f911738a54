/*
 * Settings page that shows the devices and resources of one offline site in a three-level network
 * grid and lets the user edit them. On each load it may first flip the session's offline mode and
 * redirect. Otherwise it reads the data-acquisition status once and uses it to set the toolbar,
 * the filter, the JSON startup data and the grid columns, then binds the site dropdown and the
 * grid. The current site is kept in session by id and resolved by
 * GetCurrentOfflineSiteFromSession. Toolbar actions read their arguments from __EVENTARGUMENT or
 * from the grid's posted data, convert device id strings to DeviceCoordinates, call a manager
 * singleton and then rebind, so the grid shows the result.
 */
using Dalvato.Go.Business.Offline;
using Dalvato.Go.Business.ResourceSetTemplate;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using ResoluceKeys = Dalvato.Go.Constants.DictionaryConstants;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Offline : WebPage
    {
        /// <summary>
        /// Query text whose presence anywhere in the raw URL makes Page_Load flip between offline
        /// and physical network mode. It is matched with Contains, so a URL such as
        /// "...?a=b&amp;toggle_offline=1" also triggers the toggle.
        /// </summary>
        public static string URL_PARAMETER_ONLINE_OFFLINE_MODE_TOGGLE = "toggle_offline=1";

        protected override int BusinessFunctionId
        {
            get { return 3; }
        }

        /// <summary>
        /// Both managers are process-wide singletons, captured in OnInit. Load and the toolbar
        /// handlers use them without a null check.
        /// </summary>
        ResourceSetTemplateManager _resourceSetTemplateManager = null;
        OfflineNetworksManager _offlineNetworkManager = null;


        // ###############################
        // #  Page OnInit Override       #
        // ###############################
        protected internal override void OnInit(EventArgs e)
        {
            // Assigned before base.OnInit runs, so the managers are already set when later
            // lifecycle stages and postback handlers use them.
            _resourceSetTemplateManager = ResourceSetTemplateManager.Instance;
            _offlineNetworkManager = OfflineNetworksManager.Instance;
            base.OnInit(e);
        }

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The toggle runs before anything else. Response.Redirect ends the current response,
            // so none of the setup below runs on a toggle request. Each toggle inverts the session
            // flag and sends the browser to the page that matches the new mode.
            if (Request.RawUrl.Contains(URL_PARAMETER_ONLINE_OFFLINE_MODE_TOGGLE))
            {
                // route to online page
                if (SessionHelper.IsInOfflineNetworkMode)
                {
                    SessionHelper.IsInOfflineNetworkMode = false;
                    Response.Redirect("/Settings/Networks_Physical.aspx");
                }
                // route to offline page
                else
                {
                    SessionHelper.IsInOfflineNetworkMode = true;
                    Response.Redirect("/Settings/Networks_Offline.aspx");
                }
            }
            
            // Emits the modal popup stylesheet into the modalPopupCSSLink literal on every
            // request, postbacks included.
            PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);

            SetLabels();
            EnableViewState = false;

            

            // The acquisition status is read once here and passed to the toolbar, the filter and
            // the startup data, so they all agree for this request. bindData reads the status
            // again for the grid columns.
            bool acquisitionRunning = (Supervisor.TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running);

            // While acquisition is running, the toolbar shows the button type named for editing
            // during a running acquisition; otherwise that button is hidden.
            ToolBar1.SetButtonVisibility(Networks_Offline_UcToolbar.ToolbarButtonType.EditPageWhenDataAcquisitionRunning, acquisitionRunning);


            // The handler is attached on every load, postbacks included. Without this line the
            // toolbar's button clicks would not reach ToolBar1_ButtonClickEvent.
            ToolBar1.ButtonClickEvent += ToolBar1_ButtonClickEvent;

            // SHOW if redirect by applic template import/export
            string justSaved = Request["justSaved"] as string;
            // The saved message is shown only when the justSaved request value is exactly "true".
            // Any other value, or no value at all, hides the message.
            if (!string.IsNullOrEmpty(justSaved) && justSaved == "true")
            {
                GeneralMessage1.Text = Translate((short)1182);
                GeneralMessage1.Visible = true;
            }
            else
                GeneralMessage1.Visible = false;

            SetFilter(acquisitionRunning);
            SetJsStartupData(acquisitionRunning);

            // Binding happens on every load, including postbacks. Each toolbar action and a
            // dropdown change bind again after changing data, so one request can bind the grid
            // twice.
            bindData();
        }



        /// <summary>
        /// Resolves the current site from session, which may fall back to the first site and throws
        /// if there are none. It then fills the dropdown with that site selected, sets the grid
        /// columns for the current acquisition status and loads the grid with the site's networks.
        /// </summary>
        private void bindData()
        {
            bool acquisitionRunning = (Supervisor.TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running);
            OfflineSite siteToLoad = GetCurrentOfflineSiteFromSession(SessionHelper);
            this.bindOfflineSiteDropdownList(siteToLoad.OfflineSiteIndex);

            this.SetGridColumns(acquisitionRunning);
            this.loadNetworksGrid(siteToLoad);

        }

        /// <summary>
        /// Builds an anonymous object and hands it to the LiteralJsStartupData control under the
        /// name "startUpData" for client script. It carries the offline flag, the full template
        /// list, an extra "--" template with an empty resource list, the acquisition flag and the
        /// translated scan confirmation message.
        /// </summary>
        private void SetJsStartupData(bool acquisitionRunning)
        {
            // Funzioni dello startupp per la pagina
            List<ResourceSetTemplate> templist = _resourceSetTemplateManager.TemplateList;
            
            // This entry is created fresh on each call and is not added to templist. It is passed
            // beside the real templates as its own property.
            ResourceSetTemplate fakeTemplateTopInsertEmptyToDisableButtons = new ResourceSetTemplate()
            {
                TemplateName = "--",
                ResourceList = new List<ResourceSetTemplateResource>()
            };

            var startupData = new
            {
                isOffline = SessionHelper.IsInOfflineNetworkMode,
                fakeTemplateTopInsertEmptyToDisableButtons = fakeTemplateTopInsertEmptyToDisableButtons,
                templates = templist,
                acquisitionRunning = acquisitionRunning,
                translatedConfirmMessage = Translate(DictionaryConstants.OFFLINE_SCAN_START_CONFIRM_MESSAGE)
                
            };

            LiteralJsStartupData.SetStartUpData(startupData, "startUpData");
            
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            LabelApplicationTemplateHeader.Text = Translate(ResoluceKeys.DEVICE_TEMPLATE);
            LabelOfflineSite.Text = Translate(ResoluceKeys.OFFLINE_SITE_AKA_OFFLINE_CONFIGURATION);
            ButtonTemplateImportExport.Text = Translate(ResoluceKeys.TEMPLATES_MANAGEMENT);
            ButtonManageOfflineSite.Text = Translate(ResoluceKeys.OFFLINE_SITES_MANAGEMENT);
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(ResoluceKeys.SETTINGS));
            PageTitle1.AddLevel(Translate(ResoluceKeys.INTERFACES));
            PageTitle1.AddLevel(Translate(ResoluceKeys.VIEW_SUMMARY));
        }


        /// <summary>
        /// Configures which filter sections the NetworkFilter control shows and how. The devices
        /// section gets 1-based column positions that change with the acquisition flag.
        /// </summary>
        private void SetFilter(bool acquisitionRunning)
        {

            NetworkFilter1.DevicesSection.Visible = true;
            if (acquisitionRunning)
            {
                // These positions change with the same flag that hides the level-2 edit and copy
                // columns in SetGridColumns. If grid columns are added or reordered, both lists
                // here must be kept in step.
                NetworkFilter1.DevicesSection.ColumnPosition1BasedList = new List<int> { 3, 4, 5 };
            }
            else
            {
                NetworkFilter1.DevicesSection.ColumnPosition1BasedList = new List<int> { 3, 6, 7 };
            }


            NetworkFilter1.ResourcesSection.Visible = true;
            NetworkFilter1.ResourcesSection.HideLabels = true;
            NetworkFilter1.ResourcesSection.ShowDescriptionFilter = true;

            NetworkFilter1.MaintenanceSection.Visible = true;
            NetworkFilter1.MaintenanceSection.ShowAsCheckbox = true;

            // The visual helpers section is hidden, but its options are still set.
            NetworkFilter1.VisualHelpersSection.Visible = false;
            NetworkFilter1.VisualHelpersSection.ShowTableHeadersChecked = true;
            NetworkFilter1.VisualHelpersSection.ShowTableLegendChecked = false;
            NetworkFilter1.VisualHelpersSection.ShowNetworksElementLegend = true;
            NetworkFilter1.VisualHelpersSection.ShowElementStatusLegend = true;
        }


        /// <summary>
        /// Imposta le colonne da mostrare nei livelli vari. questa discrezionalità è demandata alla pagina
        /// </summary>
        /// <param name="acquisitionRunning"></param>
        private void SetGridColumns(bool acquisitionRunning)
        {
            // LIVELLO 1
            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Icon.ToString()].Visible = true;
            // Columns are looked up by the ColumnType enum name, so each name used here must exist
            // in that level's ColumnsDictionary.
            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1License.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1DevicesCount.ToString()].Visible = true;

            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1EditButton.ToString()].Visible = true;

            // LIVELLO 2
            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2Address.ToString()].Visible = true;
            // The level-2 edit and copy columns are shown only when acquisition is not running, so
            // devices cannot be edited or copied from the grid during acquisition.
            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2EditButton.ToString()].Visible = !acquisitionRunning;
            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2CopyButton.ToString()].Visible = !acquisitionRunning;
            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2LogicalNameEdit.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2ResourcesCount.ToString()].Visible = true;


            // LIVELLO 3
            NetworksGrid1.Level3.ColumnsDictionary[NetworkGrid.ColumnType.Level3Color.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[NetworkGrid.ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[NetworkGrid.ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[NetworkGrid.ColumnType.Level3CalculatedName.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[NetworkGrid.ColumnType.Level3AlarmDelay.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[NetworkGrid.ColumnType.Level3UserDefinedAlarmThresholdLow.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[NetworkGrid.ColumnType.Level3UserDefinedAlarmThresholdHigh.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[NetworkGrid.ColumnType.Level3PhysicalShortName_showsResourceCode.ToString()].Visible = true;

            // OPTIONS
            NetworksGrid1.Level1Compressed = false;
            NetworksGrid1.Level2Compressed = true;
        }


        private void loadNetworksGrid(OfflineSite offlineSite)
        {
            // Converts the offline site into grid DTOs for three levels, using the page's
            // CultureInfo, and gives only the resulting networks to the grid control.
            NetworkGridSiteDTO networkGridSiteDto = NetworkGridProvider.TransformAndTranslateForOffline(offlineSite, CultureInfo, GridLevel.Three);
            NetworksGrid1.Networks = networkGridSiteDto.Networks;
        }


        /// <summary>
        /// Rebuilds the dropdown from the manager's current site list each time, using each site's
        /// index as the item value. On the first request it preselects the given site. On postbacks
        /// the selection is not forced from that argument.
        /// </summary>
        private void bindOfflineSiteDropdownList(int offlineSiteIdToSelect)
        {
            DropDownListOfflineSiteSelection.Items.Clear();

            foreach (OfflineSite site in _offlineNetworkManager.OfflineSiteList)
            {
                ListItem networkItem = new ListItem(site.OfflineSiteName, site.OfflineSiteIndex.ToString());
                DropDownListOfflineSiteSelection.Items.Add(networkItem);
            }

            if (!IsPostBack)
                DropDownListOfflineSiteSelection.SelectedValue = offlineSiteIdToSelect.ToString();

        }

        private void ToolBar1_ButtonClickEvent(Networks_Offline_UcToolbar.ToolbarButtonType buttonType)
        {
            // Each branch below traces at WARNING level, runs one action against the site
            // currently stored in session, and rebinds.
            string tracePrefix = "Networks_Offline Page ";
            
            // arguments
            OfflineSite selectedOfflineSite = GetCurrentOfflineSiteFromSession(this.SessionHelper);

            if (buttonType == Networks_Offline_UcToolbar.ToolbarButtonType.ContextActionSaveDevicesDescription)
            {
                Tracer.Trace(TraceLevel.WARNING, tracePrefix + "User is saving device description.");

                IList<NetworkGridNetworkDto> networksOfDevice = NetworksGrid1.Networks;
                // Reads the posted grid values against the networks currently bound to the grid.
                // It then flattens them to a map from device coordinates to description and stores
                // those descriptions for the selected site.
                var siteInfoWithDescriptionsModified = UC.NetworkGridControl.LoadPostedItems(Request, networksOfDevice, 3);
                Dictionary<DeviceCoordinates, string> deviceDescriptionsModified = NetworkGridProvider.GetDeviceDescriptionsFlattened(siteInfoWithDescriptionsModified);
                _offlineNetworkManager.UpdateDeviceDescriptions(selectedOfflineSite.OfflineSiteIndex, deviceDescriptionsModified);

                Tracer.Trace(TraceLevel.WARNING, tracePrefix + "Descriptions change completed.");

                this.bindData();

            }
            // apply template on devices
            else if (buttonType == Networks_Offline_UcToolbar.ToolbarButtonType.ContextActionApplyTemplateToDevices)
            {
                Tracer.Trace(TraceLevel.WARNING, tracePrefix + "User is applying a template to devices...");

                // If the argument is missing or not a number, the index is -1. The lookup then
                // normally finds no template, and the branch returns without changing anything or
                // rebinding again.
                int templateIndex = ParseIntFromSingleParameterEventArgument(Request, "templateId:");
                var template = _resourceSetTemplateManager.TemplateList.FirstOrDefault(x => x.TemplateIndex == templateIndex);
                if (template == null) return;

                Tracer.Trace(TraceLevel.WARNING, tracePrefix + "User is applying template " + template.TemplateIndex + " " + template.TemplateName);

                // Only devices ticked in the posted grid are targeted. An empty selection passes
                // an empty list on to the manager.
                var deviceIdStringList = GetDeviceSelectedListFromPostedData(Request, NetworksGrid1);

                Tracer.Trace(TraceLevel.WARNING, tracePrefix + "User is applying template to devices: " + string.Join(", ", deviceIdStringList.ToArray()));

                applyTemplateToDeviceIdList(selectedOfflineSite.OfflineSiteIndex, template, deviceIdStringList);

                Tracer.Trace(TraceLevel.WARNING, tracePrefix + "Template application to devices was succesfull ");
                this.bindData();
            }
            else if (buttonType == Networks_Offline_UcToolbar.ToolbarButtonType.ContextActionDeleteTemplate)
            {

                Tracer.Trace(TraceLevel.WARNING, tracePrefix + "User is deleting a template ");

                int templateToDeleteIndex = ParseIntFromSingleParameterEventArgument(Request, "templateId:");
                var template = _resourceSetTemplateManager.TemplateList.FirstOrDefault(x => x.TemplateIndex == templateToDeleteIndex);
                if (template == null) return;

                Tracer.Trace(TraceLevel.WARNING, tracePrefix + "User is deleting template " + template.TemplateIndex + " " + template.TemplateName + " file: " + template.FileName);
                // The template is removed through the singleton by its index. Because the branch
                // rebinds afterwards, the startup data sent to the client no longer lists it.
                ResourceSetTemplateManager.Instance.RemoveAndDeleteTemplate(template.TemplateIndex);
                
                Tracer.Trace(TraceLevel.WARNING, tracePrefix + "Template deletion completed");
                this.bindData();
            }
            else if (buttonType == Networks_Offline_UcToolbar.ToolbarButtonType.ContextActionCopyDevice)
            {

                Tracer.Trace(TraceLevel.WARNING, tracePrefix + "User is copying device resources configuration ");

                // A missing "deviceId:" argument gives null, and the copy is abandoned before any
                // selection is read.
                DeviceCoordinates deviceCoordinateSource = ParseDeviceCoordinatesFromSingleParameterEventArgument(Request, "deviceId:");
                if (deviceCoordinateSource == null) return;

                Tracer.Trace(TraceLevel.WARNING, tracePrefix + "Device to copy is " + (deviceCoordinateSource.DeviceId).ToString());


                var deviceIdStringList = GetDeviceSelectedListFromPostedData(Request, NetworksGrid1);

                Tracer.Trace(TraceLevel.WARNING, tracePrefix + "Devices to copy to are "   + string.Join(", ", deviceIdStringList.ToArray()));


                // The source device and the selected target devices are all taken from the site
                // stored in session.
                copyDeviceToDevices(selectedOfflineSite.OfflineSiteIndex, deviceCoordinateSource, deviceIdStringList);


                Tracer.Trace(TraceLevel.WARNING, tracePrefix + "Device copy completed");
                this.bindData();
            }
            else if (buttonType == Networks_Offline_UcToolbar.ToolbarButtonType.ContextActionDeleteDevices)
            {

                Tracer.Trace(TraceLevel.WARNING, tracePrefix + "User is deleting devices...");

                var deviceIdStringList = GetDeviceSelectedListFromPostedData(Request, NetworksGrid1);

                Tracer.Trace(TraceLevel.WARNING, tracePrefix + "User is deleting devices " + string.Join(", ", deviceIdStringList.ToArray()));

                deleteDevices(selectedOfflineSite.OfflineSiteIndex, deviceIdStringList);


                Tracer.Trace(TraceLevel.WARNING, tracePrefix + "Device deletion completed");
                this.bindData();
            }
        }



        /// <summary>
        /// Stores the chosen site index in session and rebinds. Page_Load has already bound once
        /// with the previous session value on this request. int.Parse throws on a non-numeric
        /// value, but the item values come from OfflineSiteIndex.ToString().
        /// </summary>
        protected void DropDownListOfflineSiteSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selectedValue = DropDownListOfflineSiteSelection.SelectedValue;
            SessionHelper.CurrentOfflineNetworkId = int.Parse(selectedValue);

            this.bindData();
        }


        /// <summary>
        /// E' quella che è stata selezionata precedentemente oppure la prima in lista
        /// </summary>
        /// <param name="sessionHelper"></param>
        /// <returns></returns>
        public static OfflineSite GetCurrentOfflineSiteFromSession(SessionHelper sessionHelper)
        {
            // Resolution order: first the session id, if a site with that index still exists. Then
            // the first site in the list, whose index is written back to session. For example, a
            // session id of 5 whose site has been deleted falls through, and the session then
            // holds the first site's index. With no sites at all the method throws.
            if (sessionHelper.CurrentOfflineNetworkId != null)
            {
                OfflineSite site = OfflineNetworksManager.Instance.OfflineSiteList.FirstOrDefault(x => x.OfflineSiteIndex == sessionHelper.CurrentOfflineNetworkId.Value);
                if (site != null)
                {
                    return site;
                }
            }

            var firstSite = OfflineNetworksManager.Instance.OfflineSiteList.FirstOrDefault();
            if (firstSite != null)
            {
                sessionHelper.CurrentOfflineNetworkId = firstSite.OfflineSiteIndex;
                return firstSite;
            }

            throw new ApplicationException("Offline Site Manager must have at least one offline site.");
        }

        /// <summary>
        /// List of devices identifierd as string (with coordinates so it is unique)
        /// </summary>
        /// <param name="PageRequest"></param>
        /// <returns></returns>
        public static List<string> GetDeviceSelectedListFromPostedData(HttpRequest PageRequest, UC.NetworkGridControl networksGrid)
        {
            // Only devices marked Selected in the posted grid data are returned, as their string
            // ids; an empty selection, or a post without the grid's data, yields an empty list.
            var networks = networksGrid.Networks;
            // Posted grid data is matched against the networks currently bound to NetworksGrid1. A
            // null result, such as a request without grid data, returns an empty list.
            var postedNetworks = UC.NetworkGridControl.LoadPostedItems(PageRequest, networks, 3);

            List<string> result = new List<string>();
            if (postedNetworks == null) return result;

            // Only devices flagged Selected are kept, in network order and then device order.
            // Their string ids can be converted back with
            // NetworkGridProvider.ConvertToDeviceCoordinates.
            foreach (var network in postedNetworks.PostedNetworks)
                foreach (var device in network.PostedDevices)
                    if (device.Selected)
                        result.Add(device.Id);

            return result;
        }

        /// <summary>
        /// Read the arguments of the page when a command is sent
        /// </summary>
        /// <param name="PageRequest">The current page request</param>
        /// <param name="keyToDetectAndRemove">The key of the value to be searched</param>
        /// <returns></returns>
        public static int ParseIntFromSingleParameterEventArgument(HttpRequest PageRequest, string keyToDetectAndRemove)
        {
            // Uses the standard ASP.NET __EVENTARGUMENT form field. Replace removes every
            // occurrence of the key, not only a prefix: "templateId:12" gives 12, while
            // "templateId:abc", a missing argument or an argument without the key all give -1.
            string eventArgument = PageRequest["__EVENTARGUMENT"] as string;
            if (eventArgument != null && eventArgument.Contains(keyToDetectAndRemove))
            {
                string indexStringified = eventArgument.Replace(keyToDetectAndRemove, "");
                int discoveredNumber = 0;
                if (int.TryParse(indexStringified, out discoveredNumber))
                {
                    return discoveredNumber;
                }
            }
            return -1;
        }
        /// <summary>
        /// Read the arguments of the page when a command is sent
        /// </summary>
        /// <param name="PageRequest">The current page request</param>
        /// <param name="keyToDetectAndRemove">The key of the value to be searched</param>
        /// <returns></returns>
        public static DeviceCoordinates ParseDeviceCoordinatesFromSingleParameterEventArgument(HttpRequest PageRequest, string keyToDetectAndRemove)
        {
            // Uses the same key removal as ParseIntFromSingleParameterEventArgument. Null is
            // returned only when the argument is absent or lacks the key. Otherwise the result is
            // whatever ConvertToDeviceCoordinates makes of the remaining text.
            string eventArgument = PageRequest["__EVENTARGUMENT"] as string;
            if (eventArgument != null && eventArgument.Contains(keyToDetectAndRemove))
            {
                string serializedDeviceCoordinates = eventArgument.Replace(keyToDetectAndRemove, "");
                var deviceCoordinates = NetworkGridProvider.ConvertToDeviceCoordinates(serializedDeviceCoordinates);
                return deviceCoordinates;

            }
            return null;
        }



        /// <summary>
        /// Converts the selected id strings to coordinates and turns the template's resources into
        /// a map from resource id to user-defined settings. The same settings are applied to every
        /// listed device of the site.
        /// </summary>
        public void applyTemplateToDeviceIdList(int offlineSiteId, ResourceSetTemplate template, List<string> deviceIdToApplyTemplateList)
        {
            List<DeviceCoordinates> deviceCoordinatesList = new List<DeviceCoordinates>();
            foreach (var deviceIdString in deviceIdToApplyTemplateList)
            {
                var deviceCoordinates = NetworkGridProvider.ConvertToDeviceCoordinates(deviceIdString);
                deviceCoordinatesList.Add(deviceCoordinates);
            }

            Dictionary<string, OfflineResource.UserDefined> deviceCoordinatesUserDefinedResourceToApply = new Dictionary<string, OfflineResource.UserDefined>();
            foreach (ResourceSetTemplateResource templateResource in template.ResourceList)
            {
                // LongName and ShortName both take the template's ResourceDescription.
                OfflineResource.UserDefined ud = new OfflineResource.UserDefined()
                {
                    AlarmDelay = templateResource.ResourceAlarmDelay,
                    Color = templateResource.ResourceColor,
                    LongName = templateResource.ResourceDescription,
                    ShortName = templateResource.ResourceDescription,
                    IsOnline = templateResource.ResourceOnLine,
                    UserDefinedAlarmThresholdLow = templateResource.ResourceUserDefinedAlarmThresholdLow,
                    UserDefinedAlarmThresholdHigh = templateResource.ResourceUserDefinedAlarmThresholdHigh
                };

                // If the template lists a resource id more than once, the first entry wins and
                // later duplicates are ignored.
                if (!deviceCoordinatesUserDefinedResourceToApply.ContainsKey(templateResource.ResourceId))
                    deviceCoordinatesUserDefinedResourceToApply.Add(templateResource.ResourceId, ud);
            }

            _offlineNetworkManager.UpdateResourcesOfDevices(offlineSiteId, deviceCoordinatesList, deviceCoordinatesUserDefinedResourceToApply);
        }

        /// <summary>
        /// Converts each target id string to coordinates. The manager then copies the source
        /// device's resources onto every target in the site.
        /// </summary>
        public void copyDeviceToDevices(int offlineSiteId, DeviceCoordinates deviceCoordinateSource, List<string> deviceIdListTarget)
        {
            List<DeviceCoordinates> deviceCoordinatesList = new List<DeviceCoordinates>();
            foreach (var deviceIdString in deviceIdListTarget)
            {
                var deviceCoordinates = NetworkGridProvider.ConvertToDeviceCoordinates(deviceIdString);
                deviceCoordinatesList.Add(deviceCoordinates);
            }

            _offlineNetworkManager.CopyDeviceResourcesToDevices(offlineSiteId, deviceCoordinateSource, deviceCoordinatesList);
        }

        /// <summary>
        /// Converts each selected id string to coordinates and deletes those devices from the given
        /// site in one manager call. An empty list is passed through unchanged.
        /// </summary>
        public void deleteDevices(int offlineSiteId, List<string> deviceIdListTarget)
        {
            List<DeviceCoordinates> deviceCoordinatesList = new List<DeviceCoordinates>();
            foreach (var deviceIdString in deviceIdListTarget)
            {
                var deviceCoordinates = NetworkGridProvider.ConvertToDeviceCoordinates(deviceIdString);
                deviceCoordinatesList.Add(deviceCoordinates);
            }

            _offlineNetworkManager.DeleteDevices(offlineSiteId, deviceCoordinatesList);
        }





    }
}
