/*
 * Renders the settings page for physical network interfaces and handles its toolbar actions. On
 * every load it fetches the site's networks, templates and supervisor status from the
 * "settings-interfaces" backend route, then sets up grid columns, filter columns and a JSON
 * startup object for client script. Whether data acquisition is running (status value 1) decides
 * which edit and copy columns and filter positions appear. Toolbar clicks reuse the data object
 * captured during that load, post the grid's posted selections to a backend sub-route, and rebuild
 * the grid and startup script from the returned data. Static helpers read the selected devices and
 * the postback event argument from the request.
 */
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.ResourceSetTemplate;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI.WebControls;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Physical : WebPage
    {
        /// <summary>
        /// One serializer instance is shared by every request of this page, because it is static.
        /// </summary>
        internal static readonly JavaScriptSerializer JsSerializer = new JavaScriptSerializer();

        protected override int BusinessFunctionId => 3;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            var resultDto = Get<Dto<PhysicalNetworkDto>>("settings-interfaces");
            Dto<PhysicalNetworkDto> dto = resultDto.Data;

            PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);

            this.SetLabels();

            this.EnableViewState = false;

            // Both the toolbar button visibility and the grid and filter layout below depend on
            // this flag, so it is computed once per load.
            bool acquisitionRunning = dto.SupervisorStatus.DataAcquisitionStatus == 1;
            ToolBar1.SetButtonVisibility(Networks_Physical_UcToolbar.ToolbarButtonType.EditPageWhenDataAcquisitionRunning, acquisitionRunning);
            // The handler closes over the dto fetched in this request, so a click is processed
            // against the data loaded just before it.
            ToolBar1.ButtonClickEvent += (arg) =>
            {
                this.ToolBar1_ButtonClickEvent(arg, dto);
            };

            // A "justSaved=true" request value only switches on the confirmation message; any
            // other value or none hides the message.
            var justSaved = Request["justSaved"];
            if (!string.IsNullOrEmpty(justSaved) && justSaved == "true")
            {
                this.GeneralMessage1.Text = Translate(1182);
                this.GeneralMessage1.Visible = true;
            }
            else
            {
                GeneralMessage1.Visible = false;
            }

            // Columns are switched on before the networks are assigned and the filter is
            // configured, so all three use the same acquisition state.
            SetGridColumns(acquisitionRunning);
            LoadNetworksGrid(dto.Data.Site);

            SetFilter(acquisitionRunning);
            SetJsStartupData(acquisitionRunning, dto.Data.Templates);
        }

        private void SetJsStartupData(bool acquisitionRunning, List<ResourceSetTemplateDto> templateList)
        {
            // The selected template is a placeholder named "--" with an empty resource list, so
            // the client script starts with no real template chosen.
            var templateApiDummyResult = new
            {
                SelectedTemplate = new ResourceSetTemplateDto
                {
                    TemplateName = "--",
                    ResourceList = new List<ResourceSetTemplateResourceDto>()
                },
                Templates = templateList,
                IsAcquisitionRunning = acquisitionRunning,
            };

            string jsInitialDataStringRaw = JsSerializer.Serialize(templateApiDummyResult);

            string scriptTemplate = "<script> var startUpData = {0};</script>";

            // The serialized object becomes the global script variable startUpData, which gets the
            // templates and the acquisition flag.
            LiteralJsStartupData.Text = string.Format(scriptTemplate, jsInitialDataStringRaw);

        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            LabelApplicationTemplateHeader.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.DEVICE_TEMPLATE));
            ButtonTemplateImportExport.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.TEMPLATES_MANAGEMENT));
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.INTERFACES));
            PageTitle1.AddLevel(Translate(DictionaryConstants.VIEW_SUMMARY));
        }

        private void SetFilter(bool acquisitionRunning)
        {
            NetworkFilter1.DevicesSection.Visible = true;
            // Positions are 1-based, so 3 is the third grid column; the two lists differ only in
            // their last two entries, depending on acquisition state.
            if (acquisitionRunning) {
                // 3 = (PhysicalDeviceStatus)
                // 4 = (Description)
                // 5 = CrossButton
                NetworkFilter1.DevicesSection.ColumnPosition1BasedList = new List<int>() { 3, 4, 5 };
            } else {
                // 3 = (PhysicalDeviceStatus)
                // 6 = Device name filter
                // 7 = Device description filter
                NetworkFilter1.DevicesSection.ColumnPosition1BasedList = new List<int>() { 3, 6, 7 };
            }
            
            NetworkFilter1.ResourcesSection.Visible = true;
            NetworkFilter1.ResourcesSection.HideLabels = true;
            NetworkFilter1.ResourcesSection.ShowDescriptionFilter = true;

            NetworkFilter1.MaintenanceSection.Visible = true;
            NetworkFilter1.MaintenanceSection.ShowAsCheckbox = true;

            // The visual helpers section is hidden, but its flags are still set, so they hold
            // defined values.
            NetworkFilter1.VisualHelpersSection.Visible = false;
            NetworkFilter1.VisualHelpersSection.ShowTableHeadersChecked = true;
            NetworkFilter1.VisualHelpersSection.ShowTableLegendChecked = false;
            NetworkFilter1.VisualHelpersSection.ShowNetworksElementLegend = true;
            NetworkFilter1.VisualHelpersSection.ShowElementStatusLegend = true;
        }

        /// <summary>
        /// Each column is looked up by the string form of its ColumnType value, so the grid's
        /// dictionary must hold every key named here.
        /// </summary>
        private void SetGridColumns(bool acquisitionRunning)
        {
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1License.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1DevicesCount.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = true;
            // While acquisition runs, the edit and copy buttons of level 2 are hidden, which
            // matches the toolbar showing its acquisition-running button instead.
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2EditButton.ToString()].Visible = !acquisitionRunning;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CopyButton.ToString()].Visible = !acquisitionRunning;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2LogicalNameEdit.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2ResourcesCount.ToString()].Visible = true;

            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3Color.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            // The Icon column of level 3 is switched on twice; the second line has no further
            // effect.
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3CalculatedName.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3AlarmDelay.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3UserDefinedAlarmThresholdLow.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3UserDefinedAlarmThresholdHigh.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3PhysicalShortName_showsResourceCode.ToString()].Visible = true;

            // Level 1 rows are shown expanded and level 2 rows compressed.
            NetworksGrid1.Level1Compressed = false;
            NetworksGrid1.Level2Compressed = true;
        }

        private void LoadNetworksGrid(NetworkGridSiteDto siteDto)
        {

            NetworksGrid1.Networks = siteDto.Networks;
        }

        /// <summary>
        /// The try block is empty, so only the finally block runs: it clears the "MustDeleteFile"
        /// and "LastSentFile" session values and sets the upload error text without changing the
        /// message visibility.
        /// </summary>
        private void DeleteFile()
        {
            try
            {
            }
            finally
            {
                Session["MustDeleteFile"] = false;
                Session["LastSentFile"] = string.Empty;
                this.GeneralMessage1.Text = Translate(DictionaryConstants.ERROR_UPLOADING_FILE_1);
            }
        }

        private void ToolBar1_ButtonClickEvent(Networks_Physical_UcToolbar.ToolbarButtonType buttonType, Dto<PhysicalNetworkDto> dto)
        {
            // The flag is read from the dto of the current load, before any post replaces it, so
            // the startup data rebuilt below keeps that state.
            bool acquisitionRunning = dto.IsAcquisitionRunning();

            switch (buttonType)
            {
                case Networks_Physical_UcToolbar.ToolbarButtonType.ContextActionSaveDevicesDescription:

                    IList<NetworkGridNetworkDto> dtoNetworkList = NetworksGrid1.Networks;
                    // The posted grid items are read at level 2 (devices) against the networks
                    // already in the grid, keyed by the interface identifier from the settings.
                    NetworkGridPostedSiteInfo postedSiteInfo = NetworkGridControl.LoadPostedItems(Request, dtoNetworkList, 2, dto.GenericSettings.AlgorithmsInterfaceIdentifier);

                    if (postedSiteInfo != null)
                    {
                        // Mapping info to Dto

                        NetworkGridPostedSiteDto postedSiteDto = NetworkGridControl.MapToDto(postedSiteInfo);

                        var resultDto = Post<NetworkGridPostedSiteDto, PhysicalNetworkDto>(postedSiteDto, "settings-interfaces", "newtwork-any", "devices-naming");
                        // The returned data replaces the local dto, so the grid reload below shows
                        // the backend's state after saving.
                        dto = resultDto.Data;

                        // An error reply only shows its message; the grid and script are still
                        // reloaded from the returned data.
                        if (dto.IsError)
                        {
                            GeneralMessage1.Text = dto.Message;
                            GeneralMessage1.Visible = true;
                        }
                    }
                    else
                    {
                        // When nothing could be read from the post, the method returns early and
                        // leaves the grid as loaded in Page_Load.
                        GeneralMessage1.Text = "@An error occurred while saving the network. Please check your data and retry.";
                        GeneralMessage1.Visible = true;
                        return;
                    }

                    LoadNetworksGrid(dto.Data.Site);
                    SetJsStartupData(acquisitionRunning, dto.Data.Templates);

                    break;

                case Networks_Physical_UcToolbar.ToolbarButtonType.ContextActionApplyTemplateToDevices:

                    // Gives -1 when the event argument has no "templateId:" key or no integer
                    // after it.
                    int templateIndex = ParseIntFromSingleParameterEventArgument(Request, "templateId:");

                    ResourceSetTemplateDto selectedTemplate = dto.Data.Templates.FirstOrDefault(x => x.TemplateIndex == templateIndex);
                    // An unknown index, -1 included unless a template has that index, ends the
                    // click silently with no message.
                    if(selectedTemplate == null)
                    {
                        return;
                    }

                    // An empty list is a valid result here, so the post goes out with no target
                    // devices if none were selected.
                    var targetDeviceIds = GetDeviceSelectedListFromPostedData(Request, NetworksGrid1, dto);
                    if (targetDeviceIds == null)
                    {
                        GeneralMessage1.Text = "@An error occurred while saving the network. Please check your data and retry.";
                        GeneralMessage1.Visible = true;
                        return;
                    }

                    ApplyTemplateToDevicesDto applyTemplateDto = new ApplyTemplateToDevicesDto
                    {
                        TargetDeviceIds = targetDeviceIds,
                        SourceTemplate = selectedTemplate
                    };

                    var resultDto1 = Post<ApplyTemplateToDevicesDto, PhysicalNetworkDto>(applyTemplateDto, "settings-interfaces", "newtwork-any", "devices-apply-template");
                    dto = resultDto1.Data;

                    LoadNetworksGrid(dto.Data.Site);
                    SetJsStartupData(acquisitionRunning, dto.Data.Templates);
                    break;

                case Networks_Physical_UcToolbar.ToolbarButtonType.ContextActionCopyDevice:

                    // The source device id is whatever text follows "deviceId:" in the event
                    // argument; it can be an empty string, which passes this check.
                    string deviceSingleSelectedId = ParseDeviceCoordinatesFromSingleParameterEventArgument(Request, "deviceId:");
                    if(deviceSingleSelectedId == null)
                    {
                        return;
                    }

                    var targetCopyToDeviceIds = GetDeviceSelectedListFromPostedData(Request, NetworksGrid1, dto);
                    if (targetCopyToDeviceIds == null)
                    {
                        GeneralMessage1.Text = "@An error occurred while saving the network. Please check your data and retry.";
                        GeneralMessage1.Visible = true;
                        return;
                    }

                    CopyDeviceToDevices copyToDeviceDto = new CopyDeviceToDevices
                    {
                        SourceDeviceId = deviceSingleSelectedId,
                        TargetDeviceIds = targetCopyToDeviceIds
                    };

                    var resultDto2 = Post<CopyDeviceToDevices, PhysicalNetworkDto>(copyToDeviceDto, "settings-interfaces", "newtwork-any", "devices-copy");
                    dto = resultDto2.Data;

                    LoadNetworksGrid(dto.Data.Site);
                    SetJsStartupData(acquisitionRunning, dto.Data.Templates);
                    break;
            }
        }

        /// <summary>
        /// Reads the posted grid at device level and flattens it across networks into the ids of
        /// selected devices. For example, network A with d1 selected and d2 not, and network B with
        /// d3 selected, gives ["d1", "d3"]. Returns null only when nothing could be read from the
        /// post, and an empty list when nothing is selected.
        /// </summary>
        public static List<string> GetDeviceSelectedListFromPostedData(HttpRequest PageRequest, NetworkGridControl networksGrid, Dto<PhysicalNetworkDto> dto)
        {
            IList<NetworkGridNetworkDto> dtoNetworkList = networksGrid.Networks;
            NetworkGridPostedSiteInfo postedSiteInfo = NetworkGridControl.LoadPostedItems(PageRequest, dtoNetworkList, 2, dto.GenericSettings.AlgorithmsInterfaceIdentifier);
            if (postedSiteInfo == null)
            {
                return null;
            }

            var targetDeviceIds = new List<string>();

            foreach (var network in postedSiteInfo.PostedNetworks)
            {
                foreach (var device in network.PostedDevices)
                {
                    if (device.Selected)
                    {
                        targetDeviceIds.Add(device.Id);
                    }
                }
            }

            return targetDeviceIds;
        }

        public static int ParseIntFromSingleParameterEventArgument(HttpRequest PageRequest, string keyToDetectAndRemove)
        {
            // The postback event argument field of the request carries the toolbar click's
            // parameter, for example "templateId:7".
            string eventArgumentRaw = PageRequest[postEventArgumentID].ToString();

            if (eventArgumentRaw != null && eventArgumentRaw.Contains(keyToDetectAndRemove))
            {
                // Replace removes the key wherever it appears, not just at the start:
                // "templateId:7" becomes "7" and parses to 7, while "templateId:x" fails parsing
                // and falls through to -1.
                string withoutKeyString = eventArgumentRaw.Replace(keyToDetectAndRemove, "");

                int parsingResult = 0;
                if (Int32.TryParse(withoutKeyString, out parsingResult))
                {
                    return parsingResult;
                }
            }
            return -1;
        }

        /// <summary>
        /// Works like the integer parser but returns the remainder as text, so "deviceId:abc" gives
        /// "abc"; null means the key was absent.
        /// </summary>
        public static string ParseDeviceCoordinatesFromSingleParameterEventArgument(HttpRequest PageRequest, string keyToDetectAndRemove)
        {
            string eventArgumentRaw = PageRequest[postEventArgumentID].ToString();

            if (eventArgumentRaw != null && eventArgumentRaw.Contains(keyToDetectAndRemove))
            {
                return eventArgumentRaw.Replace(keyToDetectAndRemove, "");
            }

            return null;
        }
    }
}
