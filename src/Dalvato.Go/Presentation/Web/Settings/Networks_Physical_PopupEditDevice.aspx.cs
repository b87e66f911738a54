/*
 * Runs a popup page for editing the resources of one physical network device and for managing
 * named resource-set templates built from them. Each request finds the device id in the request or
 * the session, keeps it in the session, loads the device and its templates from the backend, and
 * binds them to a three-level grid. The template list is also sent to the browser as a script
 * variable. Because view state is off, Page_Load must reload the data on every request before any
 * click handler runs, since the handlers read the grid networks and the loaded DTO. Each click
 * handler stops and closes the popup while acquisition is running, then posts the grid values
 * either to the device or to a template, and then either closes the popup or reloads the data.
 */
using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.DataAccess;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.ResourceSetTemplate;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;
using LinkButton = Dalvato.Go.Presentation.Web.UC.LinkButton;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class Networks_Physical_PopupEditDevice : WebPage
    {
        /// <summary>
        /// Serves as the request parameter name and as the session key, so the device id given once
        /// in the URL survives later postbacks that lack it.
        /// </summary>
        static string SESSION_AND_URL_KEY_deviceIdForEdit = "deviceIdForEdit";

        private string _device_id;

        /// <summary>
        /// Filled by loadData on every request; the click handlers use it for the acquisition
        /// check, the interface identifier and the template lookup, so they rely on Page_Load
        /// having run first.
        /// </summary>
        private Dto<PhysicalNetworkDeviceDto> _dto;

        #region Controls

        protected Label LabelWaitMessage;

        protected LinkButton LinkButtonApplyValuesToDevice;
        protected LinkButton LinkButtonGotoSaveTemplateMode;
        protected LinkButton LinkButtonSaveNewTemplate;
        protected LinkButton LinkButtonSaveTemplate;
        protected LinkButton LinkButtonDeleteTemplate;
        protected LinkButton LinkButtonCancel;
        protected LinkButton ilbClose;

        /// <summary>
        /// Receives the script block written by SetJsStartupData that defines the startUpData
        /// variable for the page script.
        /// </summary>
        protected Literal LiteralJsStartupData;
        protected Label LabelForTemplateSelection;

        protected NetworkFilter NetworkFilter1;

        protected GeneralMessage GeneralMessage1;
        protected NetworkGridControl NetworksGrid1;

        protected Label LabelForTemplateName;
        /// <summary>
        /// Holds the name for a template saved with "save as"; both template save handlers clear it
        /// afterwards.
        /// </summary>
        protected TextBox TextboxTemplateName;
        protected Label LabelTemplateToUpdateColumnHeader;

        protected PageTitle PageTitle1;
        #endregion

        protected override void OnInit(EventArgs e)
        {
            // The page runs inside a popup frame (its handlers close it through
            // PopupGenericFrame), so the master page's general menu is hidden before base
            // initialisation runs.
            Master.FindControl("MenuGeneralArea").Visible = false;

            base.OnInit(e);
        }

        protected void Page_Load(
            object sender,
            EventArgs e)
        {
            SetLabels();

            // With view state off, controls keep nothing between postbacks, which is why the grid
            // data is reloaded below on every request, postbacks included.
            this.EnableViewState = false;

            // Request[...] looks in the query string, form, cookies and server variables; if none
            // has the id, the value last stored in the session is used.
            _device_id = Request[SESSION_AND_URL_KEY_deviceIdForEdit];

            if (string.IsNullOrEmpty(_device_id))
            {
                if (this.Session[SESSION_AND_URL_KEY_deviceIdForEdit] != null)
                {
                    _device_id = this.Session[SESSION_AND_URL_KEY_deviceIdForEdit].ToString();
                }
            }

            if (string.IsNullOrEmpty(_device_id))
            {
                GeneralMessage1.Visible = true;
                // Only shows the message; loadData still runs, but it returns early because it
                // reads the id from the session, not from this field.
                GeneralMessage1.Text = "No device found for item "+_device_id;
            }
            else
            {
                // Stored back so loadData, which reads only the session, sees the id from the URL
                // on this request and on later postbacks.
                this.Session[SESSION_AND_URL_KEY_deviceIdForEdit] = _device_id;
            }

            this.loadData();

            SetFilter();
        }

        /// <summary>
        /// Fetches the device DTO for the session device id, binds its networks to the grid and
        /// emits the startup script. The optional index names a template to preselect after a save.
        /// When no id is stored, nothing is loaded and _dto stays unset.
        /// </summary>
        private void loadData(int? templateIndexToPreSelect = null)
        {
            if (this.Session[SESSION_AND_URL_KEY_deviceIdForEdit] == null)
                return;
            var deviceId = this.Session[SESSION_AND_URL_KEY_deviceIdForEdit].ToString();
            if (string.IsNullOrEmpty(deviceId))
                return;


            // Columns are configured before the networks are assigned to the grid.
            this.SetGridColumns();

            this._dto = this.Get<Dto<PhysicalNetworkDeviceDto>>(
                 "settings-interfaces",
                 "newtwork-any",
                 "devices",
                 deviceId).Data;

            this.NetworksGrid1.Networks = this._dto.Data.SingleDeviceSite.Networks;


            // The page edits a single device, so the first device of the first network is taken as
            // that device.
            var deviceDto = _dto?.Data?.SingleDeviceSite?.Networks?.FirstOrDefault()?.Devices?.FirstOrDefault();

            // The device's current values become a pseudo-template, so the browser can offer the
            // live configuration next to the saved templates.
            var templateForDevice = this.getTemplateFromDevice(deviceDto);

            this.SetJsStartupData(templateForDevice, _dto.Data.Templates, templateIndexToPreSelect);

        }

        /// <summary>
        /// Converts the templates to their client shape and writes them as one JSON object into a
        /// script block. The preselection value is a position in the list, not a TemplateIndex. For
        /// example, with templates whose TemplateIndex values are 4, 7 and 9 and a request to
        /// preselect 7, the value is 1. When no template matches, it is -1.
        /// </summary>
        private void SetJsStartupData(ResourceSetTemplateDto singleDeviceAsTemplate, List<ResourceSetTemplateDto> templateList, int? templateIndexToPreSelect = null)
        {
            // Find of the pre-selection

            var templateForPreselection = templateList.FirstOrDefault(x => x.TemplateIndex == templateIndexToPreSelect);
            var templateIndexForPreselection = templateForPreselection != null
                ? templateList.IndexOf(templateForPreselection)
                : -1;

            // Build Json startup data

            var startupData = new
            {
                SingleDeviceAsTemplate = ResourceSetTemplateDTO.CreateDTO(singleDeviceAsTemplate),
                TemplateList = ResourceSetTemplateDTO.CreateDTO(templateList),
                TemplateIndexForPreselection = templateIndexForPreselection
            };

            // The anonymous object's property names become the JSON keys that the page script
            // reads from startUpData.
            var startupDataJsonString = JsSerializer.Serialize(startupData);

            var startupScriptFormatString = "<script> var startUpData = {0};</script>";
            LiteralJsStartupData.Text = string.Format(startupScriptFormatString, startupDataJsonString);

        }


        /// <summary>
        /// Shows the resource and maintenance filters and hides the devices and visual-helper
        /// sections. The helper settings are still set while that section is hidden.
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

        protected override void SetLabels()
        {
            // Every label here is translated and then passed through SanitizationHelper.Sanitize
            // before it is assigned, except the close button text.
            LabelWaitMessage.Text = SanitizationHelper.Sanitize(this.Translate(1177));
            LabelForTemplateName.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.NEW));
            LabelForTemplateSelection.Text = SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.DEVICE_TEMPLATE));

            this.LinkButtonApplyValuesToDevice.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.SAVE));

            this.LinkButtonGotoSaveTemplateMode.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_MANAGE_TEMPLATE));
            this.LinkButtonSaveTemplate.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.UPDATE));
            this.LinkButtonSaveNewTemplate.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.SAVE_AS));
            this.LinkButtonDeleteTemplate.Text = SanitizationHelper.Sanitize(Translate(66));
            this.LinkButtonCancel.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.CANCEL));

            this.ilbClose.Text = (this.Translate(DictionaryConstants.CLOSE));
            LabelTemplateToUpdateColumnHeader.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_SELECT_TEMPLATE_TO_UPDATE));
        }

        /// <summary>
        /// Adds three translated title levels in this order.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.INTERFACES));
            PageTitle1.AddLevel(Translate(DictionaryConstants.VIEW_SUMMARY));
        }

        /// <summary>
        /// Turns on the columns each grid level shows. Level 3 includes the editable color, name,
        /// alarm delay and threshold columns whose values the click handlers read back from the
        /// posted form.
        /// </summary>
        void SetGridColumns()
        {
            // impostare le colonne in base alla sezione di livello

            this.NetworksGrid1.Level1Compressed = false;
            // Both upper levels are shown expanded rather than compressed.
            this.NetworksGrid1.Level2Compressed = false;
            this.NetworksGrid1.Level2CheckedOnOnLine = true;
            this.NetworksGrid1.Level3CheckedOnOnLine = true;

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


        protected void ilbClose_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Deletes the template whose index arrives in the postback event argument after the
        /// "templateId:" prefix, then reloads with no preselection so the list reflects the
        /// deletion.
        /// </summary>
        protected void LinkButtonDeleteTemplate_Click(object sender, EventArgs e)
        {
            // Returns at once after registering the close-and-redirect script if acquisition is
            // running, so nothing is posted.
            if (operationForbiddenWhileAcquistionRunning_closePopup()) return;

            var templateIndex = Networks_Physical.ParseIntFromSingleParameterEventArgument(Request, "templateId:");

            this.Post<int, int>(
               templateIndex,
               "settings-interfaces",
               "templates",
               "delete");

            this.TextboxTemplateName.Text = "";

            this.loadData();
        }



        /// <summary>
        /// Posts the edited grid values to the device. A null result from LoadPostedItems is
        /// treated as success, so the popup then closes without a save call. A backend error keeps
        /// the popup open with the message and reloaded data.
        /// </summary>
        protected void LinkButtonApplyValuesToDevice_Click(object sender, EventArgs e)
        {
            if (operationForbiddenWhileAcquistionRunning_closePopup()) return;

            var networksFromServer = this.NetworksGrid1.Networks;
            // Posted form values are matched against the networks loaded in Page_Load on this same
            // request.
            var networkGridPostedSiteInfo = NetworkGridControl.LoadPostedItems(Request, networksFromServer, 3, this._dto.GenericSettings.AlgorithmsInterfaceIdentifier);

            var successfullyPosted = true;
            if (networkGridPostedSiteInfo != null)
            {
                var dtoPosted = NetworkGridControl.MapToDto(networkGridPostedSiteInfo);
                var saveResult = this.Post<NetworkGridPostedSiteDto, PhysicalNetworkDeviceDto>(
                    dtoPosted,
                    "settings-interfaces",
                    "newtwork-any",
                    "devices");
                var saveResultData = saveResult.Data;

                if (saveResultData.IsError)
                {
                    successfullyPosted = false;
                    this.GeneralMessage1.Text = saveResultData.Message;
                }
            }

            if (successfullyPosted)
            {
                var currentStaticPath = "/Settings/Networks_Physical.aspx";
                // Registers client script that closes the popup and sends the parent to the
                // physical networks page.
                Dalvato.Go.Presentation.Web.UC.PopupGenericFrame.RegisterClosePopupAndRedirectFromServerSideScript(this.ClientScript, this.GetType(), currentStaticPath);
            }
            else
            {
                this.loadData();
            }

        }

        /// <summary>
        /// Saves the current grid values of the edited device as a new template named by the text
        /// box, then reloads and preselects the template the backend returns.
        /// </summary>
        protected void LinkButtonSaveNewTemplate_Click(object sender, EventArgs e)
        {
            if (operationForbiddenWhileAcquistionRunning_closePopup()) return;

            var networksFromServer = this.NetworksGrid1.Networks;
            var networkGridPostedSiteInfo = NetworkGridControl.LoadPostedItems(Request, networksFromServer, 3, this._dto.GenericSettings.AlgorithmsInterfaceIdentifier);

            // The first device of the first network is the device being edited, the same one
            // loadData uses.
            NetworkGridDeviceDto deviceDto = NetworksGrid1.Networks[0].Devices[0];

            var deviceFromPosted = networkGridPostedSiteInfo.GetPostedDeviceInfo(deviceDto.Id);

            var templateName = TextboxTemplateName.Text;
            var template = this.getTemplateFromPostedDevice(deviceFromPosted, templateName);

            var saveResult = this.Post<ResourceSetTemplateDto, ResourceSetTemplateDto>(
                template,
                "settings-interfaces",
                "templates");
            var saveResultData = saveResult.Data;

            this.TextboxTemplateName.Text = null;
            this.GeneralMessage1.Text = saveResultData.Message;
            template = saveResultData.Data;
            // The TemplateIndex comes from the backend's returned template, so the new entry is
            // preselected after the reload.
            this.loadData(templateIndexToPreSelect: template.TemplateIndex);
        }

        
        /// <summary>
        /// Saves the current grid values of the edited device under the name of the existing
        /// template chosen in the event argument, then reloads and preselects the returned
        /// template.
        /// </summary>
        protected void LinkButtonSaveTemplate_Click(object sender, EventArgs e)
        {
            if (operationForbiddenWhileAcquistionRunning_closePopup()) return;

            var networksFromServer = this.NetworksGrid1.Networks;
            var networkGridPostedSiteInfo = NetworkGridControl.LoadPostedItems(Request, networksFromServer, 3, this._dto.GenericSettings.AlgorithmsInterfaceIdentifier);

            NetworkGridDeviceDto deviceDto = NetworksGrid1.Networks[0].Devices[0];

            var deviceFromPosted = networkGridPostedSiteInfo.GetPostedDeviceInfo(deviceDto.Id);

            var templateIndex = Networks_Physical.ParseIntFromSingleParameterEventArgument(Request, "templateId:");

            // The name is looked up in the templates loaded by Page_Load on this request.
            var currentTemplate = _dto.Data.Templates.FirstOrDefault(x => x.TemplateIndex == templateIndex);

            // The template built here has no TemplateIndex set; only the reused name links it to
            // the chosen template.
            var templateToSave = this.getTemplateFromPostedDevice(deviceFromPosted, currentTemplate.TemplateName);

            var saveResult = this.Post<ResourceSetTemplateDto, ResourceSetTemplateDto>(
                templateToSave,
                "settings-interfaces",
                "templates");
            var saveResultData = saveResult.Data;

            this.TextboxTemplateName.Text = null;
            this.GeneralMessage1.Text = saveResultData.Message;
            templateToSave = saveResultData.Data;
            this.loadData(templateIndexToPreSelect: templateToSave.TemplateIndex);
        }



        /// <summary>
        /// Builds the pseudo-template from the device's live resources. Null names and colors
        /// become empty strings, and each resource's enabled flag becomes its on-line value.
        /// </summary>
        ResourceSetTemplateDto getTemplateFromDevice(NetworkGridDeviceDto deviceDto)
        {
            var result = new ResourceSetTemplateDto();
            // In javascript, trailing spaces are not trimmed. Let's add "-- " marker characters.
            result.TemplateName = "-- " + this.Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_ORIGINAL_CONFIGURATION);
            result.ResourceList = new List<ResourceSetTemplateResourceDto>();

            foreach (var resource in deviceDto.Resources)
            {
                var newTemplateResource = new ResourceSetTemplateResourceDto
                {
                    ResourceAlarmDelay = resource.AlarmDelay,
                    ResourceDescription = resource.LogicalName ?? "",
                    ResourceId = resource.Coordinates.ResourceId,
                    ResourceIdForWeb = resource.Coordinates.ResourceIdForWeb,
                    ResourceColor = resource.Color ?? "",
                    ResourceOnLine = resource.Enabled,

                    ResourceUserDefinedAlarmThresholdLow = resource.UserDefinedAlarmThresholdLow,
                    ResourceUserDefinedAlarmThresholdHigh = resource.UserDefinedAlarmThresholdHigh
                };
                result.ResourceList.Add(newTemplateResource);
            }

            return result;
        }

        /// <summary>
        /// Builds a template from the values posted for one device, in posted order. The posted
        /// resource id is the web form of the id and goes into ResourceId, while ResourceIdForWeb
        /// is left unset.
        /// </summary>
        ResourceSetTemplateDto getTemplateFromPostedDevice(NetworkGridPostedDeviceInfo postedDeviceInfo, string templateName)
        {
            var result = new ResourceSetTemplateDto();
            result.TemplateName = templateName;
            result.ResourceList = new List<ResourceSetTemplateResourceDto>();

            foreach (var postedResource in postedDeviceInfo.PostedResources)
            {
                var resourceIdForWeb = postedResource.ResourceId;

                var newTemplateResource = new ResourceSetTemplateResourceDto
                {
                    ResourceAlarmDelay = postedResource.Delay,
                    ResourceDescription = postedResource.Name,
                    ResourceId = resourceIdForWeb,
                    ResourceColor = postedResource.Color,
                    ResourceOnLine = postedResource.Selected,

                    ResourceUserDefinedAlarmThresholdLow = postedResource.UserDefinedAlarmThresholdLow,
                    ResourceUserDefinedAlarmThresholdHigh = postedResource.UserDefinedAlarmThresholdHigh
                };
                result.ResourceList.Add(newTemplateResource);
            }

            return result;
        }


        /// <summary>
        /// Checks the supervisor status in the loaded DTO. When acquisition is running, it
        /// registers the same close-and-redirect script as a successful apply and returns true, so
        /// the caller must return at once.
        /// </summary>
        bool operationForbiddenWhileAcquistionRunning_closePopup()
        {
            if (SupervisorStatusHelper.IsAcquisitionRunning(this._dto))
            {
                var currentStaticPath = "/Settings/Networks_Physical.aspx";
                Dalvato.Go.Presentation.Web.UC.PopupGenericFrame.RegisterClosePopupAndRedirectFromServerSideScript(this.ClientScript, this.GetType(), currentStaticPath);

                return true;
            }

            return false;
        }

        #region JSON Serialization helper
        /// <summary>
        /// A single static instance shared by all requests of this page.
        /// </summary>
        internal static readonly JavaScriptSerializer JsSerializer = new JavaScriptSerializer();
        #endregion
    }

    /// <summary>
    /// Client-side shape of a template that is serialized into startUpData. It differs from the
    /// backend DTO mainly in its resource entries.
    /// </summary>
    public class ResourceSetTemplateDTO
    {
        public ResourceSetTemplateDTO()
        {
            // Starts with an empty list so CreateDTO can add resources without a null check.
            ResourceList = new List<ResourceSetTemplateResourceDTO>();
        }

        public int TemplateIndex { get; set; }
        public string FileName { get; set; }
        public string TemplateName { get; set; }
        public List<ResourceSetTemplateResourceDTO> ResourceList { get; set; }


        /// <summary>
        /// Keeps the input order, which matters because the preselection value is a position in
        /// this list.
        /// </summary>
        public static List<ResourceSetTemplateDTO> CreateDTO(List<ResourceSetTemplateDto> originalList)
        {
            var resultList = new List<ResourceSetTemplateDTO>();

            foreach (var originalItem in originalList)
            {
                var resultItem = CreateDTO(originalItem);
                resultList.Add(resultItem);
            }

            return resultList;
        }


        /// <summary>
        /// Copies the header fields and converts each resource. A null ResourceList on the source
        /// would throw in the loop.
        /// </summary>
        public static ResourceSetTemplateDTO CreateDTO(ResourceSetTemplateDto original)
        {
            ResourceSetTemplateDTO result = new ResourceSetTemplateDTO
            {
                FileName = original.FileName,
                TemplateIndex = original.TemplateIndex,
                TemplateName = original.TemplateName
            };
            foreach (ResourceSetTemplateResourceDto resourceOriginal in original.ResourceList)
            {
                ResourceSetTemplateResourceDTO resourceResult = ResourceSetTemplateResourceDTO.CreateDTO(resourceOriginal);
                result.ResourceList.Add(resourceResult);
            }
            return result;
        }
    }

    /// <summary>
    /// Client-side resource entry. Its id is always the web form of the id, and thresholds are
    /// strings.
    /// </summary>
    public class ResourceSetTemplateResourceDTO
    {
        public string ResourceId { get; set; }
        public string ResourceDescription { get; set; }
        public int ResourceAlarmDelay { get; set; }
        public string ResourceColor { get; set; }
        public bool ResourceOnLine { get; set; }
        public string ResourceUserDefinedAlarmThresholdLow { get; set; }
        public string ResourceUserDefinedAlarmThresholdHigh { get; set; }

        public static ResourceSetTemplateResourceDTO CreateDTO(ResourceSetTemplateResourceDto original)
        {
            return new ResourceSetTemplateResourceDTO
            {
                ResourceId = original.ResourceIdForWeb,
                ResourceDescription = original.ResourceDescription,
                ResourceAlarmDelay = original.ResourceAlarmDelay,
                ResourceColor = original.ResourceColor,
                ResourceOnLine = original.ResourceOnLine,
                ResourceUserDefinedAlarmThresholdLow = original.ResourceUserDefinedAlarmThresholdLow != null ? original.ResourceUserDefinedAlarmThresholdLow.ToString() : null,
                ResourceUserDefinedAlarmThresholdHigh = original.ResourceUserDefinedAlarmThresholdHigh != null ? original.ResourceUserDefinedAlarmThresholdHigh.ToString() : null
            };
        }
    }
}
