/*
 * Runs a popup that edits one device of the offline site held in session, and lets the user save
 * its resources' names, colours, alarm delays, thresholds and online flags or store them as a
 * reusable resource template. Each request gets the device id from the request or the session, and
 * loadData rebuilds the grid so it holds only that device. loadData also serialises the device's
 * current values, plus the template list, into a script block for the client. ASP.NET runs the
 * click handlers after Page_Load, so they read the grid that loadData filled in the same request.
 * Each handler first checks that data acquisition is not running, then saves and calls loadData
 * again to refresh the startup data.
 */
namespace Dalvato.Go.Presentation.Web.Settings
{
    using System;
    using System.Linq;
    using Dalvato.Go.BusinessObjects.Ids;
    using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
    using Dalvato.Go.Presentation.Web.NetworkGrid;
    using Dalvato.Go.Presentation.Web.UC;
    using Dalvato.Go.Constants;
    using Dalvato.Go.Presentation.Common;
    using Dalvato.Go.Supervisor;
    using System.Web.UI.WebControls;
    using Dalvato.Go.Trace;
    using Dalvato.Go.Business.ResourceSetTemplate;
    using System.Web.Script.Serialization;
    using Dalvato.Go.Business.Offline;
    using Constants;
    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.Business.Users;
    using Dalvato.Go.Business;
    using Dalvato.Go.Business.UserActivityLogging;

    public partial class Networks_Offline_PopupEditDevice : WebPage
    {
        /// <summary>
        /// The same key names both the request parameter and the session slot, so an id that
        /// arrives once on the URL or form is remembered for later postbacks that do not carry it.
        /// </summary>
        private static string SESSION_AND_URL_KEY_deviceIdForEdit = "deviceIdForEdit";

        /// <summary>
        /// A single instance shared by all requests, used only to turn the anonymous startup-data
        /// object into a JSON literal.
        /// </summary>
        internal static readonly JavaScriptSerializer JsSerializer
            = new JavaScriptSerializer();

        /// <summary>
        /// Set in Page_Load only; loadData reads the id from the session instead, which Page_Load
        /// has just written whenever an id was found.
        /// </summary>
        private string _device_id = null;
        /// <summary>
        /// Taken from the singleton in OnInit, which runs before Page_Load and the click handlers
        /// that list and save templates through it.
        /// </summary>
        private ResourceSetTemplateManager _templateManager = null;

        /// <summary>
        /// Takes the template manager and hides the master page's menu before the base
        /// initialisation, so the popup renders without that menu.
        /// </summary>
        protected internal override void OnInit(EventArgs e)
        {
            _templateManager = ResourceSetTemplateManager.Instance;
            ((WorkingArea)Master).MenuVisible(false);
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();
            // Controls keep no view state on this page, so the grid, captions and startup script
            // must be rebuilt on every request, postbacks included, which SetLabels and loadData
            // do.
            EnableViewState = false;

            // get the _device_id from a FormParam of the request, in case we are 
            // callign an ASHX from AJAX (where we can't append a parameter on the url)
            // ... or from the ASPX parameter
            _device_id = Request[SESSION_AND_URL_KEY_deviceIdForEdit] as string;
            // ... or from the session.
            if (string.IsNullOrEmpty(_device_id) && Session[SESSION_AND_URL_KEY_deviceIdForEdit] != null)
                _device_id = Session[SESSION_AND_URL_KEY_deviceIdForEdit].ToString();

            // Reached only when neither the request nor the session gives an id; loadData below
            // then returns early because the session slot is null or empty, leaving the grid and
            // the startup script unset.
            if (string.IsNullOrEmpty(_device_id))
            {
                GeneralMessage1.Visible = true;
                GeneralMessage1.Text = "No device found for item " + _device_id;
            }
            else
            {
                // Writing the id back lets loadData, and later postbacks that lack the parameter,
                // find it.
                Session[SESSION_AND_URL_KEY_deviceIdForEdit] = _device_id;
            }

            loadData();
            SetFilter();
        }

        /// <summary>
        /// Rebuilds the grid and the client startup data for the device whose id is in the session:
        /// it converts the id to coordinates, shows the needed columns, narrows the grid to that
        /// device and serialises its current values as a template. The optional index is forwarded
        /// so that a freshly saved template can be pre-selected on the client; null means no
        /// pre-selection.
        /// </summary>
        private void loadData(int? templateIndexToPreSelect = null)
        {
            if (Session[SESSION_AND_URL_KEY_deviceIdForEdit] == null)
                return;

            var deviceIdAsString = Session[SESSION_AND_URL_KEY_deviceIdForEdit].ToString();

            if(string.IsNullOrEmpty(deviceIdAsString))
                return;

            var deviceCoordinates = NetworkGridProvider.ConvertToDeviceCoordinates(deviceIdAsString);

            SetGridColumns();

            var networkGridDeviceDto = LoadNetworkAndGetSingleDevice(deviceCoordinates);
            // The device's live values are wrapped as a template labelled as the original
            // configuration and sent to the client alongside the saved templates.
            var singleDeviceAsTemplate = getTemplateFromDevice(networkGridDeviceDto);

            SetJsStartupData(singleDeviceAsTemplate, templateIndexToPreSelect);
        }

        private void SetJsStartupData(ResourceSetTemplate singleDeviceAsTemplate, int? templateIndexToPreSelect = null)
        {
            var selectableTemplates = _templateManager.TemplateList;
            // templateIndexDefaultSelection is a position in TemplateList, not a TemplateIndex.
            // With templates whose TemplateIndex values are 4, 9 and 12 and a pre-select of 9, the
            // result is position 1. A null or unmatched value gives -1, because a null int? never
            // equals an int.
            var templatePreSelected = _templateManager.TemplateList.FirstOrDefault(x => x.TemplateIndex == templateIndexToPreSelect);
            var indexOfTemplatePreselected = templatePreSelected != null ? _templateManager.TemplateList.IndexOf(templatePreSelected) : -1;

            var startupData = new
            {
                singleDeviceAsTemplate = ResourceSetTemplateDTO.CreateDTO(singleDeviceAsTemplate),
                selectableTemplates = ResourceSetTemplateDTO.CreateDTO(selectableTemplates),
                templateIndexDefaultSelection = indexOfTemplatePreselected
            };

            string js = JsSerializer.Serialize(startupData);

            // The JSON is placed inline in a script tag as the global variable startUpData, which
            // the page's client script reads at start-up.
            LiteralJsStartupData.Text = @"<script> var startUpData = " + js + @";</script>";
        }

        /// <summary>
        /// Sets up the filter control for this popup: the device and visual-helper sections are
        /// hidden, and resources (with a description filter) and maintenance (as a checkbox) are
        /// shown.
        /// </summary>
        private void SetFilter()
        {
            NetworkFilter1.DevicesSection.Visible = false;

            NetworkFilter1.ResourcesSection.Visible = true;
            NetworkFilter1.ResourcesSection.HideLabels = true;
            NetworkFilter1.ResourcesSection.ShowDescriptionFilter = true;

            NetworkFilter1.MaintenanceSection.Visible = true;
            NetworkFilter1.MaintenanceSection.ShowAsCheckbox = true;

            NetworkFilter1.VisualHelpersSection.Visible = false;
            NetworkFilter1.VisualHelpersSection.ShowTableHeadersChecked = true;
            NetworkFilter1.VisualHelpersSection.ShowTableLegendChecked = false;
            NetworkFilter1.VisualHelpersSection.ShowNetworksElementLegend = true;
            NetworkFilter1.VisualHelpersSection.ShowElementStatusLegend = true;
        }

        protected override void SetImages()
        {
        }

        /// <summary>
        /// Called at the start of every Page_Load; with view state off, captions would otherwise be
        /// lost on postbacks.
        /// </summary>
        protected override void SetLabels()
        {
            LabelWaitMessage.Text = Translate(1177);
            LabelForTemplateName.Text = Translate(DictionaryConstants.NEW);
            LabelForTemplateSelection.Text = Translate(Dalvato.Go.Constants.DictionaryConstants.DEVICE_TEMPLATE);
            LinkButtonApplyValuesToDevice.Text = Translate(DictionaryConstants.SAVE);
            LinkButtonGotoSaveTemplateMode.Text = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_MANAGE_TEMPLATE);
            LinkButtonSaveTemplate.Text = Translate(DictionaryConstants.UPDATE);
            LinkButtonSaveNewTemplate.Text = Translate(DictionaryConstants.SAVE_AS);
            LinkButtonDeleteTemplate.Text = Translate(66);
            LinkButtonCancel.Text = Translate(DictionaryConstants.CANCEL);
            ilbClose.Text = Translate(DictionaryConstants.CLOSE);
            LabelTemplateToUpdateColumnHeader.Text = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_SELECT_TEMPLATE_TO_UPDATE);
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.INTERFACES));
            PageTitle1.AddLevel(Translate(DictionaryConstants.VIEW_SUMMARY));
        }

        /// <summary>
        /// Turns on the columns this popup needs at each of the grid's three levels and keeps the
        /// first two levels expanded. Each column is looked up by its ColumnType name, used as the
        /// dictionary key.
        /// </summary>
        private void SetGridColumns()
        {
            NetworksGrid1.Level1Compressed = false;
            NetworksGrid1.Level2Compressed = false;

            NetworksGrid1.Level2CheckedOnOnLine = true;
            NetworksGrid1.Level3CheckedOnOnLine = true;

            //Level1
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1License.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1DevicesCount.ToString()].Visible = true;

            //Level2
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2LogicalNameEdit.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2ResourcesCount.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;

            //Level3
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3ColorEdit.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3PhysicalName.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3LogicalNameEdit.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3AlarmDelayEdit.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3UserDefinedAlarmThresholdLowEdit.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3UserDefinedAlarmThresholdHighEdit.ToString()].Visible = true;
        }

        /// <summary>
        /// Builds the full offline site DTO, then keeps only the networks that contain a device
        /// with the given coordinates, and within each such network replaces the device list with
        /// just that device. The network DTOs are changed in place and handed to the grid. The
        /// returned device is the match from the last network that had one, or null when none
        /// matched. Example: networks A (devices d1, d2) and B (d3) with the coordinates of d2
        /// leave the grid with network A holding only d2.
        /// </summary>
        private NetworkGridDeviceDTO LoadNetworkAndGetSingleDevice(DeviceCoordinates deviceCoordinates)
        {
            var offlineSite = Networks_Offline.GetCurrentOfflineSiteFromSession(SessionHelper);

            // I need to build a NetworkGridSiteDTO containing only the ONLINE resources.
            // The grid that receives it will do the rest
            // Only the ONLINE resources will be visibile in the user interface, whilst
            // the non-selected items can be seen only in the filter's popup
            NetworkGridSiteDTO networkGridSiteDTO_allResourcesMarkedByOnlineYesNoFlag = NetworkGridProvider.TransformAndTranslateForOffline(offlineSite, CultureInfo, GridLevel.Three);
            NetworkGridSiteDTO networkGridSiteDTO_selectedNetworkAndResourcesOnly = new NetworkGridSiteDTO();

            NetworkGridDeviceDTO deviceDtoSelected = null;
            foreach (NetworkGridNetworkDto networkGridNetworkDto_pre in networkGridSiteDTO_allResourcesMarkedByOnlineYesNoFlag.Networks)
            {
                var deviceDTO = networkGridNetworkDto_pre.Devices.FirstOrDefault(x => x.Coordinates == deviceCoordinates);

                if (deviceDTO != null)
                {
                    networkGridSiteDTO_selectedNetworkAndResourcesOnly.Networks.Add(networkGridNetworkDto_pre);
                    // deviceDTO was captured before the clear, so it can be re-added as the only
                    // entry.
                    networkGridNetworkDto_pre.Devices.Clear();
                    networkGridNetworkDto_pre.Devices.Add(deviceDTO);
                    deviceDtoSelected = deviceDTO;
                }
            }

            // The click handlers later read this same list back through NetworksGrid1.Networks and
            // rely on its narrowed shape.
            NetworksGrid1.Networks = networkGridSiteDTO_selectedNetworkAndResourcesOnly.Networks;

            return deviceDtoSelected;
        }

        protected void ilbClose_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Removes a saved template chosen on the client. Its id is parsed from the postback event
        /// argument, marked by the "templateId:" prefix.
        /// </summary>
        protected void LinkButtonDeleteTemplate_Click(object sender, EventArgs e)
        {
            string logHeader = "Networks_Offline_PopupEditDevice DeleteTemplate_Click ";
            Tracer.Trace(TraceLevel.INFOR, logHeader + "User is deleting a template.");

            // Returns before touching any template while acquisition is running; the helper has
            // already queued the close-and-redirect script.
            if (operationForbiddenWhileAcquistionRunning_closePopup())
                return;

            var templatePostedAsTemplateId = Networks_Offline.ParseIntFromSingleParameterEventArgument(Request, "templateId:");
            Tracer.Trace(TraceLevel.INFOR, logHeader + "User is deleting template:"+ templatePostedAsTemplateId);

            Dalvato.Go.Supervisor.ResourceSetTemplateManager.Instance.RemoveAndDeleteTemplate(templatePostedAsTemplateId);

            Tracer.Trace(TraceLevel.INFOR, logHeader + "Deletion completed of template:" + templatePostedAsTemplateId);
            // Clears the name box, then rebuilds the startup data from the current template list
            // with no pre-selection, which gives index -1.
            TextboxTemplateName.Text = "";
            loadData();
        }

        /// <summary>
        /// Writes the posted resource values of the edited device into the offline site kept in the
        /// session. Then it either closes the popup with a redirect to the offline networks page
        /// or, if any value had to be normalised, reloads the popup showing a message.
        /// </summary>
        protected void LinkButtonApplyValuesToDevice_Click(object sender, EventArgs e)
        {
            if (operationForbiddenWhileAcquistionRunning_closePopup())
                return;

            // I need to check the posted elements in the list could contain some *add* of those elements
            // can be one of the template to be "edited"
            var originalNetworkDtos = NetworksGrid1.Networks;
            // Merges the posted form values over the grid's current DTOs, which Page_Load rebuilt
            // in this request before the click event ran.
            var postedSiteInfo = NetworkGridControl.LoadPostedItems(Request, originalNetworkDtos, 3);

            var allWentWellAskingForRefreshToParentPopup = true;

            // Inform user if some alarm delay value is not valid
            if (postedSiteInfo.AreAlarmDelaysValid() == false)
            {
                // If both checks fail, the threshold message below replaces this one, since both
                // assign GeneralMessage1.Text.
                allWentWellAskingForRefreshToParentPopup = false;
                // Invalid delays are normalised rather than rejected, so the save below still runs
                // with the adjusted values.
                postedSiteInfo.NormalizeAlarmDelays();

                // The limit shown is GenericSettings.DefaultAlarmDelay.Maximum, read as minutes
                // and formatted as minutes and seconds in the user's culture.
                GeneralMessage1.Text =
                  string.Format(
                      Translate(DictionaryConstants.ALARM_DELAY_MUST_BE_NONNEGATIVE_AND_LESS_THAN_OR_EQUAL_TO_MINUTES_FORMAT),
                      Translation.TimeSpan(CultureInfo,
                          TimeSpan.FromMinutes(GenericSettings.DefaultAlarmDelay.Maximum),
                          new TimeSpanFormat(TimeSpanElement.Minutes, TimeSpanElement.Seconds, true, true)));
            }

            if (postedSiteInfo.AreUserDefinedAlarmsThresholdValid() == false)
            {
                allWentWellAskingForRefreshToParentPopup = false;
                postedSiteInfo.NormalizeUserDefinedAlarmsThresholds();
                GeneralMessage1.Text = string.Format(Translate((short)30055));
            }

            // in the OFFLINE networking area, I need to update the single resource
            var offlineSite = Dalvato.Go.Presentation.Web.Settings.Networks_Offline.GetCurrentOfflineSiteFromSession(SessionHelper);
            // Descriptions and resource values are saved to the site with this OfflineSiteIndex
            // even when validation failed; only the follow-up differs.
            int siteId = offlineSite.OfflineSiteIndex;
            var dictionary = NetworkGridProvider.GetDeviceDescriptionsFlattened(postedSiteInfo);
            OfflineNetworksManager.Instance.UpdateDeviceDescriptions(siteId, dictionary);

            var dictionaryR = NetworkGridProvider.GetOfflineResourceFlattened(postedSiteInfo);
            OfflineNetworksManager.Instance.UdateResources(siteId, dictionaryR);

            // Update the original popup, without the asp round-trip cost
            if (allWentWellAskingForRefreshToParentPopup)
            {
                // Requesting the refresh AND close the popup, by redirecting to the orignial page (in read-only mode)
                var urlOriginalOfflinePage = "/Settings/Networks_Offline.aspx";
                // Registers a client script that closes the popup and sends the browser to the
                // offline page, instead of re-rendering this page.
                PopupGenericFrame.RegisterClosePopupAndRedirectFromServerSideScript(
                    ClientScript,
                    GetType(),
                    urlOriginalOfflinePage);
            }
            else
            {
                // reload template collections to show new template
                loadData();
            }
        }

        /// <summary>
        /// Stores the posted values of the edited device as a new template named from the text box
        /// and logs the change for the session user. It then reloads, passing the saved template's
        /// TemplateIndex for pre-selection.
        /// </summary>
        protected void LinkButtonSaveNewTemplate_Click(object sender, EventArgs e)
        {
            if (operationForbiddenWhileAcquistionRunning_closePopup())
                return;

            // I need to check the posted elements in the list could contain some *add* of those elements
            // can be one of the template to be "edited"
            var originalNetworkDtos = NetworksGrid1.Networks;
            var postedSiteInfo = NetworkGridControl.LoadPostedItems(Request, originalNetworkDtos, 3);
            // Networks[0].Devices[0] is the edited device, because LoadNetworkAndGetSingleDevice
            // left only that device in each network it kept; its Id selects that device's posted
            // values.
            var allTheNetworkDevicesDto = NetworksGrid1.Networks[0].Devices[0];
            var postedDeviceInfo = postedSiteInfo.GetPostedDeviceInfo(allTheNetworkDevicesDto.Id);
            // The name is sanitised inside getTemplateFromPostedDevice, not here.
            string newTemplateName = TextboxTemplateName.Text;
            var templateToBeSaved = getTemplateFromPostedDevice(postedDeviceInfo, newTemplateName);

            _templateManager.SaveTemplate(templateToBeSaved, false);

            // Log the action taken
            var userFromSession = Session["WebUser"] as User;
            // The user comes from the WebUser session entry; a missing entry or one that is not a
            // User gives null, which is passed on as it is.
            UserAction.Instance.Trace(userFromSession, UserActivityLoggingType.ModifiedSomeConfigurationValues, UserActivityLoggingMessages.DevicesOutOfConfigurationModifyAndSave);

            // reload template collections to show new template
            TextboxTemplateName.Text = null;
            GeneralMessage1.Text = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_SUCCESFULLY_SAVED);
            // Pre-selection matches on TemplateIndex; if no listed template carries that index,
            // the client receives -1.
            loadData(templateToBeSaved.TemplateIndex);
        }

        /// <summary>
        /// Overwrites an existing template, chosen by the id in the event argument, with the
        /// device's posted values. The existing entry is used only for its name; the saved object
        /// is built fresh from the posted data.
        /// </summary>
        protected void LinkButtonSaveTemplate_Click(object sender, EventArgs e)
        {
            if (operationForbiddenWhileAcquistionRunning_closePopup())
                return;

            // I need to check the posted elements in the list could contain some values that are
            // the one needed to be saved into the new template,
            // and check too the eventual displayed TEMPLATE_NAME_EXISTING_INFO is no more existing
            var originalNetworkDtos = NetworksGrid1.Networks;
            var postedSiteInfo = NetworkGridControl.LoadPostedItems(Request, originalNetworkDtos, 3);
            var allTheNetworkDevicesDto = NetworksGrid1.Networks[0].Devices[0];
            var postedDeviceInfo = postedSiteInfo.GetPostedDeviceInfo(allTheNetworkDevicesDto.Id);
            var templateIndex = Networks_Offline.ParseIntFromSingleParameterEventArgument(Request, "templateId:");
            var existingTemplate = _templateManager.TemplateList.FirstOrDefault(x => x.TemplateIndex == templateIndex);
            var templateToBeSaved = getTemplateFromPostedDevice(postedDeviceInfo, existingTemplate.TemplateName);

            _templateManager.SaveTemplate(templateToBeSaved, false);

            // Log the action taken
            var userFromSession = Session["WebUser"] as User;
            UserAction.Instance.Trace(userFromSession, UserActivityLoggingType.ModifiedSomeConfigurationValues, UserActivityLoggingMessages.DevicesOutOfConfigurationModifyAndSave);

            // reload template collections to show new template
            TextboxTemplateName.Text = null;
            GeneralMessage1.Text = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_SUCCESFULLY_SAVED);
            loadData(templateToBeSaved.TemplateIndex);
        }

        /// <summary>
        /// Captures the device's current resource values as a template named with a "-- " prefix
        /// and the translated original-configuration label. Each resource id is cut down to the
        /// ResourceId part of its parsed coordinates, Enabled becomes the online flag, and resource
        /// order follows deviceDTO.Resources.
        /// </summary>
        private ResourceSetTemplate getTemplateFromDevice(NetworkGridDeviceDTO deviceDTO)
        {
            var templateFromDeviceDto = new ResourceSetTemplate();
            templateFromDeviceDto.TemplateName = "-- " + Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_ORIGINAL_CONFIGURATION);
            foreach (var resourceDto in deviceDTO.Resources)
            {
                var resourceCoordinates = NetworkGridProvider.ConvertToResourceCoordinates(resourceDto.Id);

                var resourceTemplateEntity = new ResourceSetTemplateResource()
                {
                    ResourceAlarmDelay = resourceDto.AlarmDelay,
                    ResourceDescription = resourceDto.LogicalName,
                    ResourceId = resourceCoordinates.ResourceId.ToString(),
                    ResourceColor = resourceDto.Color,
                    ResourceOnLine = resourceDto.Enabled,
                    ResourceUserDefinedAlarmThresholdLow = resourceDto.UserDefinedAlarmThresholdLow,
                    ResourceUserDefinedAlarmThresholdHigh = resourceDto.UserDefinedAlarmThresholdHigh
                };

                templateFromDeviceDto.ResourceList.Add(resourceTemplateEntity);
            }

            return templateFromDeviceDto;
        }

        /// <summary>
        /// Does the same as getTemplateFromDevice but for posted values. The template name is
        /// sanitised, and each resource's Selected flag, Delay and Name become its online flag,
        /// alarm delay and description.
        /// </summary>
        private ResourceSetTemplate getTemplateFromPostedDevice(NetworkGridPostedDeviceInfo postedDeviceInfo, string templateName)
        {
            var templateFromDeviceDto = new ResourceSetTemplate();
            templateFromDeviceDto.TemplateName = SanitizationHelper.Sanitize(templateName);
            foreach (var postedResourceInfo in postedDeviceInfo.PostedResources)
            {
                var resourceCoordinates = NetworkGridProvider.ConvertToResourceCoordinates(postedResourceInfo.Id);

                var resourceTemplateEntity = new ResourceSetTemplateResource()
                {
                    ResourceAlarmDelay = postedResourceInfo.Delay,
                    ResourceDescription = postedResourceInfo.Name,
                    ResourceId = resourceCoordinates.ResourceId.ToString(),
                    ResourceColor = postedResourceInfo.Color,
                    ResourceOnLine = postedResourceInfo.Selected,
                    ResourceUserDefinedAlarmThresholdLow = postedResourceInfo.UserDefinedAlarmThresholdLow,
                    ResourceUserDefinedAlarmThresholdHigh = postedResourceInfo.UserDefinedAlarmThresholdHigh
                };

                templateFromDeviceDto.ResourceList.Add(resourceTemplateEntity);
            }

            return templateFromDeviceDto;
        }

        /// <summary>
        /// Gate called first by the delete, apply and both save handlers. When lean data
        /// acquisition reports Running, it queues a script that closes the popup and redirects to
        /// the physical networks page. It then returns true, so the caller stops before reading or
        /// saving anything.
        /// </summary>
        private bool operationForbiddenWhileAcquistionRunning_closePopup()
        {
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == Dalvato.Go.Constants.Enums.DataAcquisitionStatus.Running)
            {
                // Requesting the refresh AND close the popup, by redirecting to the orignial page (in read-only mode)
                var urlOriginalOfflinePage = "/Settings/Networks_Physical.aspx";
                PopupGenericFrame.RegisterClosePopupAndRedirectFromServerSideScript(
                    ClientScript,
                    GetType(),
                    urlOriginalOfflinePage);
                return true;
            }

            return false;
        }
    }
}
