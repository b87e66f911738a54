/*
 * Runs a popup that edits the resources of one device and manages reusable resource templates.
 * Page_Load finds the device id in the request or the session, stores it in the session and calls
 * LoadData. LoadData trims the network grid to that device and writes a startUpData script. The
 * script holds the device's current values as a template, the saved template list and which
 * template to preselect. On postback the button handlers run after this load and read the posted
 * grid values at level 3. They then either save those values to the device or turn them into a
 * template through ResourceSetTemplateManager.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Trace;
using System.Globalization;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Supervisor;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.ResourceSetTemplate;
using Dalvato.Go.Business.UserActivityLogging;

namespace Dalvato.Go.Presentation.Web.Settings
{
    // The popup's buttons are the product's link buttons (045's control tree builds UC.LinkButton).
    using LinkButton = Dalvato.Go.Presentation.Web.UC.LinkButton;
    using User = Dalvato.Go.Business.Users.User;

    /// <summary>
    /// Each request rebuilds its state from the session and the posted form, because Page_Load
    /// switches view state off.
    /// </summary>
    public class Networks_Physical_PopupEditDevice : WebPage
    {
        #region private fields
        /// <summary>
        /// All requests share this one serializer through the static field; here it only turns the
        /// startup data object into JSON.
        /// </summary>
        internal static readonly JavaScriptSerializer JsSerializer = new JavaScriptSerializer();
        #endregion

        #region private const
        /// <summary>
        /// The same name is both the request parameter and the session key, so the device chosen
        /// when the popup opens persists across its postbacks.
        /// </summary>
        private static readonly string SESSION_AND_URL_KEY_deviceIdForEdit = "deviceIdForEdit";
        #endregion

        #region private fields
        /// <summary>
        /// This is the device id as Page_Load resolves it; LoadData reads the session value
        /// instead, which Page_Load has just written.
        /// </summary>
        private string _device_id;
        /// <summary>
        /// OnInit sets this from ResourceSetTemplateManager.Instance, so it is ready for every
        /// click handler and for SetJsStartupData.
        /// </summary>
        private ResourceSetTemplateManager _templateManager;
        #endregion

        #region protected fields -> designer
        protected System.Web.UI.WebControls.Content Script1;
        protected System.Web.UI.WebControls.Content Content2;
        protected System.Web.UI.WebControls.Content Content1;
        protected System.Web.UI.WebControls.Label LabelWaitMessage;
        protected LinkButton LinkButtonApplyValuesToDevice;
        protected LinkButton LinkButtonGotoSaveTemplateMode;
        protected LinkButton LinkButtonSaveNewTemplate;
        protected LinkButton LinkButtonSaveTemplate;
        protected LinkButton LinkButtonDeleteTemplate;
        protected LinkButton LinkButtonCancel;
        protected LinkButton ilbClose;
        protected System.Web.UI.WebControls.Content Content3;
        protected Literal LiteralJsStartupData;
        protected System.Web.UI.WebControls.Label LabelForTemplateSelection;
        protected Dalvato.Go.Presentation.Web.UC.NetworkFilter NetworkFilter1;
        protected Dalvato.Go.Presentation.Web.UC.GeneralMessage GeneralMessage1;
        protected Dalvato.Go.Presentation.Web.UC.NetworkGridControl NetworksGrid1;
        protected System.Web.UI.WebControls.Label LabelForTemplateName;
        protected System.Web.UI.WebControls.TextBox TextboxTemplateName;
        protected System.Web.UI.WebControls.Label LabelTemplateToUpdateColumnHeader;
        protected System.Web.UI.WebControls.Content Content5;
        protected Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
        #endregion  

        /// <summary>
        /// Turns the device as currently loaded into an unsaved template named "-- " plus the
        /// translated original-configuration label. The client can then offer the device's present
        /// values beside the saved templates. TemplateIndex is not set here.
        /// </summary>
        ResourceSetTemplate getTemplateFromDevice(NetworkGridDeviceDTO deviceDto)
        {
            ResourceSetTemplate newTemplate = new ResourceSetTemplate
                                                  {
                                                      TemplateName = "-- " + Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_ORIGINAL_CONFIGURATION)
                                                  };
            foreach (NetworkGridResourceDTO resourceDto in deviceDto.Resources)
            {
                // The grid id of a resource encodes its coordinates. Only the ResourceId part is
                // kept, as a string.
                ResourceCoordinates resCoords = NetworkGridProvider.ConvertToResourceCoordinates(resourceDto.Id);
                ResourceSetTemplateResource newTemplateResource = new ResourceSetTemplateResource
                                                                      {
                                                                          ResourceAlarmDelay = resourceDto.AlarmDelay,
                                                                          ResourceDescription = resourceDto.LogicalName,
                                                                          ResourceId = resCoords.ResourceId.ToString(),
                                                                          ResourceColor = resourceDto.Color,
                                                                          ResourceOnLine = resourceDto.Enabled,
                                                                          ResourceUserDefinedAlarmThresholdLow = resourceDto.UserDefinedAlarmThresholdLow,
                                                                          ResourceUserDefinedAlarmThresholdHigh = resourceDto.UserDefinedAlarmThresholdHigh
                                                                      };
                newTemplate.ResourceList.Add(newTemplateResource);
            }
            return newTemplate;
        }

        /// <summary>
        /// Same mapping as getTemplateFromDevice, but it takes the values the user posted in the
        /// grid and a name chosen by the caller. The posted Selected flag becomes ResourceOnLine,
        /// and the posted Delay becomes the alarm delay.
        /// </summary>
        ResourceSetTemplate getTemplateFromPostedDevice(NetworkGridPostedDeviceInfo postedDeviceInfo, string templateName)
        {
            ResourceSetTemplate newTemplate = new ResourceSetTemplate
            {
                TemplateName = templateName
            };

            foreach (NetworkGridPostedResourceInfo resourcePostedInfo in postedDeviceInfo.PostedResources)
            {
                ResourceCoordinates resCoords = NetworkGridProvider.ConvertToResourceCoordinates(resourcePostedInfo.Id);
                ResourceSetTemplateResource newTemplateResource = new ResourceSetTemplateResource
                {
                    ResourceAlarmDelay = resourcePostedInfo.Delay,
                    ResourceDescription = resourcePostedInfo.Name,
                    ResourceId = resCoords.ResourceId.ToString(),
                    ResourceColor = resourcePostedInfo.Color,
                    ResourceOnLine = resourcePostedInfo.Selected,
                    ResourceUserDefinedAlarmThresholdLow = resourcePostedInfo.UserDefinedAlarmThresholdLow,
                    ResourceUserDefinedAlarmThresholdHigh = resourcePostedInfo.UserDefinedAlarmThresholdHigh
                };
                newTemplate.ResourceList.Add(newTemplateResource);
            }
            return newTemplate;
        }

        protected void ilbClose_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saves the posted grid values to the device. It then closes the popup and redirects to
        /// Networks_Physical.aspx, or, if any value had to be corrected, stays open and reloads
        /// with a message.
        /// </summary>
        protected void LinkButtonApplyValuesToDevice_Click(object sender, EventArgs e)
        {
            if (OperationForbiddenWhileAcquisitionRunning_closePopup())
                return;

            var networks = NetworksGrid1.Networks;
            // Level 3 asks for the posted items down to resources, matching the GridLevel.Three
            // used when the grid is loaded.
            var postedSiteInfo = NetworkGridControl.LoadPostedItems(Request, networks, 3);

            bool alarmDelaysAreValid = true;

            // If nothing was posted, no save happens and the flag stays true, so the popup just
            // closes.
            if (postedSiteInfo != null)
            {
                // Out-of-range delays are normalized and still saved below; the flag only keeps
                // the popup open so the user sees the message. The limit is
                // DefaultAlarmDelay.Maximum minutes shown in hours and minutes: a maximum of 90
                // becomes TimeSpan 01:30.
                if (!postedSiteInfo.AreAlarmDelaysValid())
                {
                    alarmDelaysAreValid = false;
                    postedSiteInfo.NormalizeAlarmDelays();
                    GeneralMessage1.Text = String.Format(Translate(DictionaryConstants.ALARM_DELAY_MUST_BE_NONNEGATIVE_AND_LESS_THAN_OR_EQUAL_TO_MINUTES_FORMAT),
                                                         Translation.TimeSpan(CultureInfo,
                                                                              TimeSpan.FromMinutes(GenericSettings.DefaultAlarmDelay.Maximum),
                                                                              new TimeSpanFormat(TimeSpanElement.Hours, TimeSpanElement.Minutes, true, true)));
                }

                // Same pattern for thresholds. If both checks fail, this message replaces the
                // delay message, because both assign GeneralMessage1.Text.
                if (!postedSiteInfo.AreUserDefinedAlarmsThresholdValid())
                {
                    alarmDelaysAreValid = false;
                    postedSiteInfo.NormalizeUserDefinedAlarmsThresholds();
                    GeneralMessage1.Text = String.Format(Translate((short)30055));
                }

                // This runs for valid and normalized input alike. The user action is logged under
                // the session's WebUser, which is null if the session holds no User.
                NetworkGridProvider.SaveSite(postedSiteInfo);
                var currentUser = Session["WebUser"] as User;
                UserAction.Instance.Trace(currentUser, UserActivityLoggingType.SettingModify, UserActivityLoggingMessages.DevicesNamingModifyAndSave);


                // No automatic profiles to re-create: the lean hierarchy keeps none (its conversion turns
                // historical profiles into device tags and drops the automatic ones).
            }

            if (alarmDelaysAreValid)
            {
                const string refreshPageUrl = "/Settings/Networks_Physical.aspx";
                PopupGenericFrame.RegisterClosePopupAndRedirectFromServerSideScript(ClientScript, GetType(), refreshPageUrl);

            }
            else
            {
                // Reloading after Page_Load's own LoadData makes the grid and startup script show
                // the saved, normalized values, with no template preselected.
                LoadData();
            }
        }

        /// <summary>
        /// Deletes the template whose id comes in the postback event argument, then reloads the
        /// popup with nothing preselected.
        /// </summary>
        protected void LinkButtonDeleteTemplate_Click(object sender, EventArgs e)
        {
            string methodName = "Networks_Physical_PopupEditDevice DeleteTemplate_Click";
            Tracer.Trace(TraceLevel.Highest,
                         methodName + " User is deleting a template.");

            if (OperationForbiddenWhileAcquisitionRunning_closePopup())
                return;

            // Networks_Physical's parser reads the id from the event argument using the
            // "templateId:" prefix, so the client must post the argument in that form.
            var toRemoveTemplateId = Networks_Physical.ParseIntFromSingleParameterEventArgument(Request, "templateId:");
            Tracer.Trace(TraceLevel.Highest,
                         String.Format("{0} User is deleting template:{1}", methodName,
                                       toRemoveTemplateId));
            // Uses the manager singleton directly; it is the same instance OnInit stores in
            // _templateManager.
            ResourceSetTemplateManager.Instance.RemoveAndDeleteTemplate(toRemoveTemplateId);
            Tracer.Trace(TraceLevel.Highest,
                         String.Format("{0} Deletion completed of template:{1}", methodName,
                                       toRemoveTemplateId));
            // Clearing the name box keeps a later "save as" from reusing text typed before the
            // deletion.
            TextboxTemplateName.Text = "";
            // Null resets preselection of grid and ResouceSetTemplate combobox
            LoadData();
        }

        /// <summary>
        /// Stores the posted values of the edited device as a new template named from the text box,
        /// reports success and reloads with that template preselected.
        /// </summary>
        protected void LinkButtonSaveNewTemplate_Click(object sender, EventArgs e)
        {
            if (OperationForbiddenWhileAcquisitionRunning_closePopup())
                return;
            var networks = NetworksGrid1.Networks;
            NetworkGridPostedSiteInfo postedSiteInfo = NetworkGridControl.LoadPostedItems(Request, networks, 3);
            // This needs the grid already trimmed by LoadData during Page_Load to one network
            // holding the edited device. ASP.NET raises postback click events after Load, so
            // Networks is set by now. With an empty grid this indexing fails.
            NetworkGridDeviceDTO deviceDto = NetworksGrid1.Networks[0].Devices[0];

            NetworkGridPostedDeviceInfo postedDeviceInfo = postedSiteInfo.GetPostedDeviceInfo(deviceDto.Id);

            // The name is passed on exactly as typed; nothing here checks for an empty or
            // duplicate name.
            string templateName = TextboxTemplateName.Text;
            ResourceSetTemplate newTemplate = getTemplateFromPostedDevice(postedDeviceInfo, templateName);
            
            _templateManager.SaveTemplate(newTemplate, false);

            var currentUser = Session["WebUser"] as User;
            UserAction.Instance.Trace(currentUser, UserActivityLoggingType.DeviceSettingsModifyAndSave, UserActivityLoggingMessages.DevicesOutOfConfigurationModifyAndSave);


            // Clear
            TextboxTemplateName.Text = null;

            GeneralMessage1.Text = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_SUCCESFULLY_SAVED);
            // The new template's TemplateIndex drives preselection: SetJsStartupData looks that
            // index up in the manager's list.
            LoadData(newTemplate.TemplateIndex);
        }

        /// <summary>
        /// Overwrites an existing template, chosen by the id in the event argument, with the posted
        /// values while keeping that template's name.
        /// </summary>
        protected void LinkButtonSaveTemplate_Click(object sender, EventArgs e)
        {
            if (OperationForbiddenWhileAcquisitionRunning_closePopup())
                return;
            
            var networks = NetworksGrid1.Networks;
            NetworkGridPostedSiteInfo postedSiteInfo = NetworkGridControl.LoadPostedItems(Request, networks, 3);
            NetworkGridDeviceDTO deviceDto = NetworksGrid1.Networks[0].Devices[0];
            NetworkGridPostedDeviceInfo postedDeviceInfo = postedSiteInfo.GetPostedDeviceInfo(deviceDto.Id);

            var templateIndex = Networks_Physical.ParseIntFromSingleParameterEventArgument(Request, "templateId:");

            var templateToOverwrite = _templateManager.TemplateList.FirstOrDefault(x => x.TemplateIndex == templateIndex);

            // If no template has that index, the error is traced and the handler returns without
            // saving or reloading. The page still renders from Page_Load's LoadData.
            if (templateToOverwrite == null)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.High, TraceScopes.Web), this, "LinkButtonSaveTemplate_Click", null,String.Format("Error: no template with template index = {0}", templateIndex));
                return;
            }

            // Only the name comes from the template found; every resource value comes from the
            // post.
            ResourceSetTemplate newTemplate = getTemplateFromPostedDevice(postedDeviceInfo, templateToOverwrite.TemplateName);

            _templateManager.SaveTemplate(newTemplate, false);

            var currentUser = Session["WebUser"] as User;
            UserAction.Instance.Trace(currentUser, UserActivityLoggingType.DeviceSettingsModifyAndSave, UserActivityLoggingMessages.DevicesOutOfConfigurationModifyAndSave);

            // Clear
            TextboxTemplateName.Text = null;

            GeneralMessage1.Text = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_SUCCESFULLY_SAVED);

            LoadData(newTemplate.TemplateIndex);
        }

        /// <summary>
        /// Rebuilds the grid and startup script for the device stored in the session. If the
        /// session has no id, or an empty one, it returns and leaves grid and script unset. A null
        /// templateIndexToPreSelect means nothing is preselected.
        /// </summary>
        private void LoadData(int? templateIndexToPreSelect = null)
        {
            if (Session[SESSION_AND_URL_KEY_deviceIdForEdit] == null)
                return;

            var guiString = Session[SESSION_AND_URL_KEY_deviceIdForEdit].ToString();

            if (String.IsNullOrEmpty(guiString))
                return;

            // The session string is the device's grid id; its coordinates pick the device out of
            // the site.
            DeviceCoordinates deviceCoordinatesOfEditedDevice = NetworkGridProvider.ConvertToDeviceCoordinates(guiString);
            
            // Columns are set up before the grid receives its data.
            SetGridColumns();

            var deviceDto = LoadNetworkAndGetSingleDevice(deviceCoordinatesOfEditedDevice);

            // This template is never saved; it only feeds the client as the original-configuration
            // entry.
            ResourceSetTemplate deviceResourceTemplate = getTemplateFromDevice(deviceDto);

            SetJsStartupData(deviceResourceTemplate, templateIndexToPreSelect);
        }

        /// <summary>
        /// Loads the whole site at level three and keeps only the networks that contain a device
        /// with the given coordinates, each cut down to that one device. Returns the matching
        /// device, or null if none matches; in that case the grid gets an empty network list. If
        /// several networks hold a match, the last one is returned.
        /// </summary>
        private NetworkGridDeviceDTO LoadNetworkAndGetSingleDevice(DeviceCoordinates deviceCoordinates)
        {
            var siteDto = NetworkGridProvider.GetSite(CultureInfo, false, GridLevel.Three);

            // Leave only 1 device.

            NetworkGridSiteDTO filteredSiteDto = new NetworkGridSiteDTO();
            NetworkGridDeviceDTO deviceDto = null;
            foreach (NetworkGridNetworkDto networkDto in siteDto.Networks)
            {
                // Coordinates are compared with ==, so the match depends on DeviceCoordinates'
                // equality operator.
                var newDeviceDto = networkDto.Devices.FirstOrDefault(x => x.Coordinates == deviceCoordinates);

                if (newDeviceDto == null)
                {
                    // No device for this network. So skip this network
                    continue;
                }

                // Preserve others object shared
                filteredSiteDto.Networks.Add(networkDto);
                // The network object from siteDto is changed in place, not copied; its Devices
                // list ends up holding only the matched device.
                networkDto.Devices.Clear(); // Remove all Devices
                networkDto.Devices.Add(newDeviceDto); // Add only one Device
                deviceDto = newDeviceDto;
            }

            // Update graphic
            NetworksGrid1.Networks = filteredSiteDto.Networks;

            return deviceDto;
        }

        /// <summary>
        /// Sets the template manager before base.OnInit so later stages can use it, and hides the
        /// master page's menu. Master must be a WorkingArea, or the cast throws.
        /// </summary>
        protected internal override void OnInit(EventArgs e)
        {
            _templateManager = ResourceSetTemplateManager.Instance;
            ((WorkingArea)Master).MenuVisible(false);
            base.OnInit(e);
        }

        /// <summary>
        /// If lean data acquisition is running, queues a client script that closes the popup and
        /// redirects to Networks_Physical.aspx, then returns true. Callers then return without
        /// changing anything. Any other status returns false, and the operation goes ahead.
        /// </summary>
        private bool OperationForbiddenWhileAcquisitionRunning_closePopup()
        {
            
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus != DataAcquisitionStatus.Running)
                return false;

            const string refreshPageUrl = "/Settings/Networks_Physical.aspx";

            PopupGenericFrame.RegisterClosePopupAndRedirectFromServerSideScript(ClientScript, GetType(), refreshPageUrl);

            return true;
        }

        /// <summary>
        /// Runs on every request, postbacks included, so the grid and startup data are rebuilt
        /// before any click handler reads them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();

            // With view state off, state between postbacks lives in the session key and the posted
            // grid values.
            EnableViewState = false;

            // A request parameter wins over the session, so opening the popup for a different
            // device replaces the stored id.
            _device_id = Request[SESSION_AND_URL_KEY_deviceIdForEdit] as string;
            if (String.IsNullOrEmpty(_device_id) &&
                Session[SESSION_AND_URL_KEY_deviceIdForEdit] != null)
                _device_id = Session[SESSION_AND_URL_KEY_deviceIdForEdit].ToString();

            // In this branch _device_id is null or empty, so the message ends with nothing after
            // "item ".
            if (String.IsNullOrEmpty(_device_id))
            {
                GeneralMessage1.Visible = true;
                GeneralMessage1.Text = "No device found for item " + _device_id;
            }
            else
            {
                // Written back so that LoadData, which reads only the session, and later postbacks
                // find the id.
                Session[SESSION_AND_URL_KEY_deviceIdForEdit] = _device_id;
            }

            LoadData();

            SetFilter();
        }

        /// <summary>
        /// Sets up the shared filter control. The devices section and visual helpers are hidden;
        /// resources are shown with a description filter; maintenance is shown as a checkbox. The
        /// visual helper options are set even though that section is hidden.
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

        /// <summary>
        /// Turns on the columns shown at each grid level, by ColumnType name. The level-3 edit
        /// columns are the fields that posted values and templates carry: color, logical name,
        /// alarm delay, and low and high thresholds.
        /// </summary>
        private void SetGridColumns()
        {
            NetworksGrid1.Level1Compressed = false;
            NetworksGrid1.Level2Compressed = false;
            NetworksGrid1.Level2CheckedOnOnLine = true;
            NetworksGrid1.Level3CheckedOnOnLine = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1License.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1DevicesCount.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2LogicalNameEdit.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2ResourcesCount.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;

            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3ColorEdit.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3PhysicalName.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3LogicalNameEdit.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3AlarmDelayEdit.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3UserDefinedAlarmThresholdLowEdit.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3UserDefinedAlarmThresholdHighEdit.ToString()].Visible = true;
        }

        protected override void SetImages()
        {
        }

        /// <summary>
        /// Serializes the device-as-template, the full template list and a preselection position
        /// into a script that defines startUpData for the client.
        /// </summary>
        private void SetJsStartupData(ResourceSetTemplate singleDeviceAsTemplate, int? templateIndexToPreSelect = null)
        {
            // Preselection is a position in TemplateList, not a TemplateIndex value. With indices
            // 5, 8 and 12 in that order, preselecting 8 gives 1. A null templateIndexToPreSelect
            // matches no template, since comparing an int with a null int? is false, so the result
            // is -1.
            var templateList = _templateManager.TemplateList;

            // The preselected one
            ResourceSetTemplate preselectedTemplate = _templateManager.TemplateList.FirstOrDefault(x => x.TemplateIndex == templateIndexToPreSelect);

            // Note that original device configuration now is not part of the template list!
            int indexOfPreselectedTemplate = preselectedTemplate != null ? _templateManager.TemplateList.IndexOf(preselectedTemplate) : -1;

            var jsData = new
            {
                SingleTemplateForDeviceOriginalConfiguration = ResourceSetTemplateDTO.CreateDTO(singleDeviceAsTemplate),
                TemplateList = ResourceSetTemplateDTO.CreateDTO(templateList),
                IndexOfPreselectedTemplate = indexOfPreselectedTemplate // Meaning when the popup is opened
            };

            string jsStartupData = JsSerializer.Serialize(jsData);
            // The JSON goes straight into a script element and defines the page-global startUpData
            // variable that the popup's client code reads.
            LiteralJsStartupData.TextUnsanitized = "<script> var startUpData = " + jsStartupData + ";</script>";
        }

        /// <summary>
        /// All button and label texts come from the translation dictionary. Page_Load calls this
        /// first, so the texts are set on postbacks too.
        /// </summary>
        protected override void SetLabels()
        {
            LabelWaitMessage.Text = Translate((short)1177);
            LabelForTemplateName.Text = Translate(DictionaryConstants.NEW);
            LabelForTemplateSelection.Text = Translate(DictionaryConstants.DEVICE_TEMPLATE);
            LinkButtonApplyValuesToDevice.Text = Translate(DictionaryConstants.SAVE);
            LinkButtonGotoSaveTemplateMode.Text = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_MANAGE_TEMPLATE);
            LinkButtonSaveTemplate.Text = Translate(DictionaryConstants.UPDATE);
            LinkButtonSaveNewTemplate.Text = Translate(DictionaryConstants.SAVE_AS);
            LinkButtonDeleteTemplate.Text = Translate((short)66);
            LinkButtonCancel.Text = Translate(DictionaryConstants.CANCEL);
            ilbClose.Text = Translate(DictionaryConstants.CLOSE);
            LabelTemplateToUpdateColumnHeader.Text = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_SELECT_TEMPLATE_TO_UPDATE);
        }

        /// <summary>
        /// Builds a three-level title: settings, interfaces, view summary.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.INTERFACES));
            PageTitle1.AddLevel(Translate(DictionaryConstants.VIEW_SUMMARY));
        }
    }
}
