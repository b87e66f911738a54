/*
 * An ASP.NET popup page for editing the resource settings of one offline device, and for saving
 * those settings as named templates. Page_Load finds the device id in the request or the session
 * and stores it in the session. It then calls loadData, which fetches the device from the backend,
 * fills the grid and writes a startup script holding the device's current configuration, the
 * template list and the combobox position to preselect. Each button handler first calls the
 * acquisition check, then reads the posted grid values, posts to the backend and either reloads or
 * closes the popup. The handlers use _dto and NetworksGrid1.Networks, which Page_Load fills on the
 * same request before the postback events are raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.ResourceSetTemplate;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;
using Label = System.Web.UI.WebControls.Label;
using Literal = System.Web.UI.WebControls.Literal;
using TextBox = System.Web.UI.WebControls.TextBox;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class Networks_Offline_PopupEditDevice : WebPage
    {
        #region private Members

        /// <summary>
        /// One key serves both lookups: Request[...] searches the query string, form, cookies and
        /// server variables, and Session keeps the id so that later postbacks without it still find
        /// the device.
        /// </summary>
        private static string SESSION_AND_URL_KEY_deviceIdForEdit = "deviceIdForEdit";
        /// <summary>
        /// Shared by all requests; only SetJsStartupData uses it, to turn the startup object into
        /// JSON.
        /// </summary>
        internal static readonly JavaScriptSerializer JsSerializer = new JavaScriptSerializer();

        /// <summary>
        /// Passed to Translate as a dictionary key in SetLabels, as is DeleteDictionaryKey.
        /// </summary>
        private const short WaitMessageDictionaryKey = 1177;
        private const short DeleteDictionaryKey = 66;

        /// <summary>
        /// Set in Page_Load only; loadData reads the id back from the session rather than from this
        /// field.
        /// </summary>
        private string _device_id;
        /// <summary>
        /// Filled by loadData; stays null when the session holds no usable id, and the button
        /// handlers dereference it without a check, so they depend on a device id having been
        /// found.
        /// </summary>
        private Dto<PhysicalNetworkDeviceDto> _dto;

        #endregion private Members

        #region Controls

        protected Label LabelWaitMessage;
        protected LinkButton LinkButtonApplyValuesToDevice;
        protected LinkButton LinkButtonGotoSaveTemplateMode;
        protected LinkButton LinkButtonSaveNewTemplate;
        protected LinkButton LinkButtonSaveTemplate;
        protected LinkButton LinkButtonDeleteTemplate;
        protected LinkButton LinkButtonCancel;
        protected LinkButton ilbClose;
        protected Literal LiteralJsStartupData;
        protected Label LabelForTemplateSelection;
        protected NetworkFilter NetworkFilter1;
        protected GeneralMessage GeneralMessage1;
        protected NetworkGridControl NetworksGrid1;
        protected Label LabelForTemplateName;
        protected TextBox TextboxTemplateName;
        protected Label LabelTemplateToUpdateColumnHeader;
        protected PageTitle PageTitle1;

        #endregion Controls

        #region Page Lifecycle

        protected override void OnInit(EventArgs e)
        {
            // The master page must contain a control with this id, because FindControl's result is
            // used directly; this runs before the base OnInit.
            Master.FindControl("MenuGeneralArea").Visible = false;
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();
            // With view state off, the labels, the grid and the startup data are rebuilt on every
            // request, postbacks included; the handlers therefore read edited values from the
            // posted form through LoadPostedItems.
            EnableViewState = false;

            // try get the id from url
            _device_id = Request[SESSION_AND_URL_KEY_deviceIdForEdit];
            // The request value wins; the session copy is used only when the request carries no id
            // or an empty one.
            if (string.IsNullOrEmpty(_device_id))
            {
                if (Session[SESSION_AND_URL_KEY_deviceIdForEdit] != null)
                {
                    _device_id = Session[SESSION_AND_URL_KEY_deviceIdForEdit].ToString();
                }
            }

            // Even in this branch, loadData and SetFilter still run; loadData returns early when
            // the session has no non-empty id.
            if (string.IsNullOrEmpty(_device_id))
            {
                GeneralMessage1.Visible = true;
                GeneralMessage1.Text = "No device found for item " + _device_id;
            }
            else
            {
                // Storing the id here lets loadData, which reads only the session, find it on this
                // request and on later ones.
                Session[SESSION_AND_URL_KEY_deviceIdForEdit] = _device_id;
            }

            loadData();
            SetFilter();
        }


        #endregion Page Lifecycle

        #region Supporting methods

        /// <summary>
        /// Reads the id from the session, fetches the device DTO, configures and fills the grid,
        /// then writes the startup script; templateIndexToPreSelect is passed through unchanged to
        /// SetJsStartupData.
        /// </summary>
        private void loadData(int? templateIndexToPreSelect = null)
        {
            if (Session[SESSION_AND_URL_KEY_deviceIdForEdit] == null)
                return;
            string deviceSerialNumber = Session[SESSION_AND_URL_KEY_deviceIdForEdit].ToString();
            if (string.IsNullOrEmpty(deviceSerialNumber))
                return;
            _dto = Get<Dto<PhysicalNetworkDeviceDto>>("settings-interfaces", "newtwork-any", "devices",
                deviceSerialNumber).Data;

            // The columns are configured before Networks is assigned, so they are already in place
            // when the grid receives its data.
            SetGridColumns();
            // The save handlers later read Networks[0].Devices[0], so the first device of the
            // first network here is the device being edited.
            NetworksGrid1.Networks = _dto.Data.SingleDeviceSite.Networks;
            NetworkGridDeviceDto singleDevice = _dto?.Data?.SingleDeviceSite?.Networks
                ?.FirstOrDefault()?.Devices?.FirstOrDefault();
            // The device's live values become a pseudo-template, which the client lists with the
            // stored templates.
            ResourceSetTemplateDto singleDeviceAsTemplate = getTemplateFromDevice(singleDevice);

            SetJsStartupData(singleDeviceAsTemplate, _dto.Data.Templates, templateIndexToPreSelect);
        }

        private void SetJsStartupData(ResourceSetTemplateDto singleDeviceAsTemplate,
            List<ResourceSetTemplateDto> templateList, int? templateIndexToPreSelect = null)
        {
            // Matches on TemplateIndex but yields a list position: with templates whose
            // TemplateIndex values are 4, 7 and 9, a preselect of 7 gives position 1. A null
            // argument or an unknown index matches nothing and gives -1.
            var templateToPreSelect = templateList.FirstOrDefault(x => x.TemplateIndex == templateIndexToPreSelect);
            int indexOfComboboxItemToSelect = templateToPreSelect != null ? templateList.IndexOf(templateToPreSelect) : -1;

            // The anonymous type's property names become the JSON property names that the client
            // script reads from startUpData.
            var everything = new
            {
                singleOfflineTemplate = ResourceSetTemplateDTO.CreateDTO(singleDeviceAsTemplate),
                templateList = ResourceSetTemplateDTO.CreateDTO(templateList),
                indexOfComboboxItemToSelect = indexOfComboboxItemToSelect
            };

            var total = JsSerializer.Serialize(everything);

            // {0} is replaced by the JSON, declaring a global variable startUpData for the page's
            // client script.
            var script = "<script> var startUpData = {0};</script>";

            LiteralJsStartupData.Text = String.Format(script, total);
        }

        private void SetFilter()
        {
            // Device filters are hidden, while resource and maintenance filters are shown, with
            // maintenance rendered as a checkbox.
            NetworkFilter1.DevicesSection.Visible = false;

            NetworkFilter1.ResourcesSection.Visible = true;
            NetworkFilter1.ResourcesSection.HideLabels = true; // because of the additional column header
            NetworkFilter1.ResourcesSection.ShowDescriptionFilter = true;

            NetworkFilter1.MaintenanceSection.Visible = true;
            NetworkFilter1.MaintenanceSection.ShowAsCheckbox = true;

            NetworkFilter1.VisualHelpersSection.Visible = false;
            // The visual helper options are still set even though the section itself is hidden.
            NetworkFilter1.VisualHelpersSection.ShowTableHeadersChecked = true;
            NetworkFilter1.VisualHelpersSection.ShowTableLegendChecked = false;
            NetworkFilter1.VisualHelpersSection.ShowNetworksElementLegend = true;
            NetworkFilter1.VisualHelpersSection.ShowElementStatusLegend = true;
        }

        #endregion Supporting methods

        #region Labels and images

        protected override void SetImages()
        {
        }

        /// <summary>
        /// Every text passes through Translate and then Sanitize; because view state is off,
        /// Page_Load calls this on each request.
        /// </summary>
        protected override void SetLabels()
        {
            LabelWaitMessage.Text = SanitizationHelper.Sanitize(Translate(WaitMessageDictionaryKey));
            LabelForTemplateName.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.NEW));
            LabelForTemplateSelection.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.DEVICE_TEMPLATE));
            LinkButtonApplyValuesToDevice.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.SAVE));
            LinkButtonGotoSaveTemplateMode.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_MANAGE_TEMPLATE));
            LinkButtonSaveTemplate.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.UPDATE));
            LinkButtonSaveNewTemplate.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.SAVE_AS));
            LinkButtonDeleteTemplate.Text = SanitizationHelper.Sanitize(Translate(DeleteDictionaryKey));
            LinkButtonCancel.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.CANCEL));
            ilbClose.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.CLOSE));

            LabelTemplateToUpdateColumnHeader.Text =
                SanitizationHelper.Sanitize(Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_SELECT_TEMPLATE_TO_UPDATE));
        }

        protected override void SetTitle()
        {
            // The three title levels are added in this order.
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.INTERFACES));
            PageTitle1.AddLevel(Translate(DictionaryConstants.VIEW_SUMMARY));
        }

        #endregion Labels and images

        #region grid management

        /// <summary>
        /// Only switches columns on; any column not named here keeps whatever visibility the grid
        /// gives it by default. The columns are looked up by the enum member's name as a string
        /// key.
        /// </summary>
        private void SetGridColumns()
        {
            NetworksGrid1.Level1Compressed = false;
            NetworksGrid1.Level2Compressed = false;

            //set grid visible/checked status when page is loaded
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


            // These editable Level3 columns (color, logical name, alarm delay, low and high
            // thresholds) match the fields that getTemplateFromPostedDevice copies from the posted
            // resources.
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3ColorEdit.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3PhysicalName.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3LogicalNameEdit.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3AlarmDelayEdit.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3UserDefinedAlarmThresholdLowEdit.ToString()]
                .Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3UserDefinedAlarmThresholdHighEdit.ToString()]
                .Visible = true;
        }

        #endregion grid management

        #region Event Handlers

        protected void ilbClose_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Deletes the template whose id comes from the request's event argument after the
        /// "templateId:" prefix, then reloads with no preselection, so the combobox index becomes
        /// -1.
        /// </summary>
        protected void LinkButtonDeleteTemplate_Click(object sender, EventArgs e)
        {
            if (operationForbiddenWhileAcquistionRunning_closePopup())
            {
                return;
            }

            int templateIDtoDelete = Networks_Physical.ParseIntFromSingleParameterEventArgument(Request, "templateId:");
            // The returned value is not used.
            Post<Int32, Int32>(templateIDtoDelete,
                "settings-interfaces", "templates", "delete");
            // Clears any template name typed before the reload.
            TextboxTemplateName.Text = "";
            loadData();
        }

        /// <summary>
        /// Posts the edited grid values back to the device. On success the popup closes and the
        /// parent goes to the offline networks page; on an error the backend message is shown and
        /// the page data is reloaded.
        /// </summary>
        protected void LinkButtonApplyValuesToDevice_Click(object sender, EventArgs e)
        {
            if (operationForbiddenWhileAcquistionRunning_closePopup())
            {
                return;
            }

            var allNetworks = NetworksGrid1.Networks;

            // The grid's own Networks, which Page_Load filled on this request, serve as the
            // reference against which the posted form values are read.
            var postedSites = NetworkGridControl.LoadPostedItems(
                Request,
                allNetworks,
                3,
                _dto.GenericSettings.AlgorithmsInterfaceIdentifier);

            bool success = true;
            // When nothing is posted, success stays true, so the popup closes without a backend
            // call.
            if (postedSites != null)
            {
                var postedSitesDto = NetworkGridControl.MapToDto(postedSites);

                var result = Post<NetworkGridPostedSiteDto, PhysicalNetworkDeviceDto>(
                    postedSitesDto,
                    "settings-interfaces", "newtwork-any", "devices");

                // Only result.Data.IsError decides failure; a backend error leaves the popup open
                // with its message.
                if (result.Data.IsError)
                {
                    success = false;
                    GeneralMessage1.Text = result.Data.Message;
                }
            }

            if (success)
            {
                string url = "/Settings/Networks_Offline.aspx";
                PopupGenericFrame.RegisterClosePopupAndRedirectFromServerSideScript(ClientScript, GetType(), url);
            }
            else
            {
                loadData();
            }
        }

        /// <summary>
        /// Builds a new template from the posted values of the single device, named from the
        /// textbox, posts it, shows a success message and reloads.
        /// </summary>
        protected void LinkButtonSaveNewTemplate_Click(object sender, EventArgs e)
        {
            if (operationForbiddenWhileAcquistionRunning_closePopup())
            {
                return;
            }

            var allNetworks = NetworksGrid1.Networks;

            var postedSites = NetworkGridControl.LoadPostedItems(
                Request,
                allNetworks,
                3,
                _dto.GenericSettings.AlgorithmsInterfaceIdentifier);

            // The same first device that loadData took as the device being edited.
            var singlePhysicalDevice = NetworksGrid1.Networks[0].Devices[0];
            var postedDeviceInfo = postedSites.GetPostedDeviceInfo(singlePhysicalDevice.Id);

            // The name is sanitized later, inside getTemplateFromPostedDevice.
            var templateNameToSave = TextboxTemplateName.Text;

            var templateToSave = getTemplateFromPostedDevice(postedDeviceInfo, templateNameToSave);

            var savedTemplate =
                Post<ResourceSetTemplateDto, ResourceSetTemplateDto>(templateToSave,
                    "settings-interfaces", "templates");
            TextboxTemplateName.Text = null;
            GeneralMessage1.Text = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_SUCCESFULLY_SAVED);
            loadData(templateToSave.TemplateIndex);
        }


        /// <summary>
        /// Overwrites an existing template with the posted values. It keeps the template's name and
        /// copies its TemplateIndex onto the new object before posting to the same endpoint that
        /// Save As uses.
        /// </summary>
        protected void LinkButtonSaveTemplate_Click(object sender, EventArgs e)
        {
            if (operationForbiddenWhileAcquistionRunning_closePopup())
            {
                return;
            }

            var allNetworks = NetworksGrid1.Networks;

            var postedSites = NetworkGridControl.LoadPostedItems(
                Request,
                allNetworks,
                3,
                _dto.GenericSettings.AlgorithmsInterfaceIdentifier);

            var singlePhysicalDevice = NetworksGrid1.Networks[0].Devices[0];
            var postedDeviceInfo = postedSites.GetPostedDeviceInfo(singlePhysicalDevice.Id);
            // The template id arrives in the event argument after the "templateId:" prefix, the
            // same way as for delete.
            int templateIndex = Networks_Physical.ParseIntFromSingleParameterEventArgument(Request, "templateId:");

            // Searches the templates loaded during this request's Page_Load, so the index must be
            // one that the backend returned there.
            var existingTemplate = _dto.Data.Templates.FirstOrDefault(x => x.TemplateIndex == templateIndex);

            var templateToSave = getTemplateFromPostedDevice(postedDeviceInfo, existingTemplate.TemplateName);
            templateToSave.TemplateIndex = existingTemplate.TemplateIndex;

            var savedTemplate =
                Post<ResourceSetTemplateDto, ResourceSetTemplateDto>(templateToSave,
                    "settings-interfaces", "templates");
            TextboxTemplateName.Text = null;
            GeneralMessage1.Text = Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_SUCCESFULLY_SAVED);
            loadData(templateToSave.TemplateIndex);
        }

        /// <summary>
        /// Turns a grid device into a pseudo-template whose name is "-- " followed by a translated
        /// label. Each resource keeps its alarm delay, thresholds and ids; Enabled becomes
        /// ResourceOnLine, and a null logical name or color becomes an empty string.
        /// </summary>
        private ResourceSetTemplateDto getTemplateFromDevice(
            NetworkGridDeviceDto deviceDto)
        {
            var singleDeviceAsTemplate = new ResourceSetTemplateDto
            {
                TemplateName = "-- " + Translate(DictionaryConstants.DEVICE_RESOURCES_TEMPLATE_ORIGINAL_CONFIGURATION),
                ResourceList = new List<ResourceSetTemplateResourceDto>()
            };

            foreach (var networkGridResourceDto in deviceDto.Resources)
            {
                var resourceDto = new ResourceSetTemplateResourceDto()
                {
                    ResourceAlarmDelay = networkGridResourceDto.AlarmDelay,
                    ResourceDescription = networkGridResourceDto.LogicalName ?? "",
                    ResourceId = networkGridResourceDto.Coordinates.ResourceId,
                    ResourceIdForWeb = networkGridResourceDto.Coordinates.ResourceIdForWeb,
                    ResourceColor = networkGridResourceDto.Color ?? "",
                    ResourceOnLine = networkGridResourceDto.Enabled,
                    ResourceUserDefinedAlarmThresholdLow = networkGridResourceDto.UserDefinedAlarmThresholdLow,
                    ResourceUserDefinedAlarmThresholdHigh = networkGridResourceDto.UserDefinedAlarmThresholdHigh
                };
                singleDeviceAsTemplate.ResourceList.Add(resourceDto);
            }

            return singleDeviceAsTemplate;
        }

        /// <summary>
        /// Builds a template from posted resource values. Unlike getTemplateFromDevice, it
        /// sanitizes the name, copies Name and Color without null substitution, leaves
        /// ResourceIdForWeb unset and takes ResourceOnLine from the posted Selected flag.
        /// </summary>
        private ResourceSetTemplateDto getTemplateFromPostedDevice(
            NetworkGridPostedDeviceInfo postedDeviceInfo, string templateName)
        {
            var singleDeviceAsTemplate = new ResourceSetTemplateDto
            {
                TemplateName = SanitizationHelper.Sanitize(templateName),
                ResourceList = new List<ResourceSetTemplateResourceDto>()
            };

            foreach (var networkGridPostedResourceInfo in postedDeviceInfo.PostedResources)
            {
                string onlineArrayIndexAsString = networkGridPostedResourceInfo.ResourceId;

                var ss = new ResourceSetTemplateResourceDto()
                {
                    ResourceAlarmDelay = networkGridPostedResourceInfo.Delay,
                    ResourceDescription = networkGridPostedResourceInfo.Name,
                    ResourceId = onlineArrayIndexAsString,
                    ResourceColor = networkGridPostedResourceInfo.Color,
                    ResourceOnLine = networkGridPostedResourceInfo.Selected,
                    ResourceUserDefinedAlarmThresholdLow = networkGridPostedResourceInfo.UserDefinedAlarmThresholdLow,
                    ResourceUserDefinedAlarmThresholdHigh = networkGridPostedResourceInfo.UserDefinedAlarmThresholdHigh
                };
                singleDeviceAsTemplate.ResourceList.Add(ss);
            }

            return singleDeviceAsTemplate;
        }

        /// <summary>
        /// Returns true when acquisition is running, after registering a script that closes the
        /// popup and redirects to the physical networks page, which is a different page from the
        /// one used after a successful apply. Callers must return at once when it is true. It
        /// checks the _dto loaded by Page_Load on this request.
        /// </summary>
        private bool operationForbiddenWhileAcquistionRunning_closePopup()
        {
            if (SupervisorStatusHelper.IsAcquisitionRunning(_dto))
            {
                string redirectUrl = "/Settings/Networks_Physical.aspx";
                PopupGenericFrame.RegisterClosePopupAndRedirectFromServerSideScript(ClientScript, GetType(),
                    redirectUrl);
                return true;
            }

            return false;
        }

        #endregion Event Handlers
    }
}
