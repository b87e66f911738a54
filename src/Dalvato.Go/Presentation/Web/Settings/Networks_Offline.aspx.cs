/*
 * Serves the offline-network settings page: each load reads the site's networks, templates and
 * offline sites from the "settings-interfaces" REST resource, then sets up the filter, the
 * three-level networks grid, the offline-site dropdown and the JSON startup data for client
 * script. A URL fragment can flip the session's offline mode and redirect before any of that runs.
 * Toolbar buttons are wired on every load to a handler that captures that request's DTO. Each
 * action reads the device selection and the event argument from the posted form, posts to a REST
 * endpoint, and rebinds the grid from the DTO that comes back. Changing the dropdown stores the
 * chosen offline network id in session and reloads from the REST service.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto.AsyncStartResult;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.ModuleConfigurator.Helpers;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;

namespace Dalvato.Go.Presentation.Web.Settings
{
  public partial class Networks_Offline : WebPage
  {
    protected override int BusinessFunctionId
    {
      get
      {
        return (int)Go.Constants.BusinessFunctionId.SettingsNetworkScan;
      }
    }

    /// <summary>
    /// Matched as a plain substring of the raw URL, so it triggers wherever it appears, e.g.
    /// "?a=1&amp;toggle_offline=1".
    /// </summary>
    public static string URL_PARAMETER_ONLINE_OFFLINE_MODE_TOGGLE = "toggle_offline=1";

    protected override void OnInit(EventArgs e)
    {
      base.OnInit(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
      // A toggle flips the session flag and redirects: leaving offline mode goes to the physical
      // networks page, and entering it reloads this page. Response.Redirect(string) ends the
      // response, so the rest of Page_Load does not run for a toggle request.
      if (Request.RawUrl.Contains(URL_PARAMETER_ONLINE_OFFLINE_MODE_TOGGLE))
      {
        if (SessionHelper.IsInOfflineNetworkMode)
        {
          SessionHelper.IsInOfflineNetworkMode = false;
          Response.Redirect("/Settings/Networks_Physical.aspx");
        }
        else
        {
          SessionHelper.IsInOfflineNetworkMode = true;
          Response.Redirect("/Settings/Networks_Offline.aspx");
        }
      }

      // Every toolbar action of this request works on the DTO fetched here, through the closure in
      // the ButtonClickEvent subscription below.
      var dto = Get<Dto<PhysicalNetworkDto>>("settings-interfaces").Data;
      PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);
      SetLabels();

      bool acquisitionRunning = SupervisorStatusHelper.IsAcquisitionRunning(dto);
      ToolBar1.SetButtonVisibility(Networks_Offline_UcToolbar.ToolbarButtonType.EditPageWhenDataAcquisitionRunning, acquisitionRunning);
      // Event wiring does not survive between requests, so this is subscribed on every load. The
      // lambda passes this request's dto so the handler does not fetch again.
      ToolBar1.ButtonClickEvent += clickEvt => ToolBar1_ButtonClickEvent(clickEvt, dto);

      var justSavedParameter = Request["justSaved"];
      // Only the exact value "true" shows the saved message. A missing or different value hides
      // the message explicitly.
      if (!string.IsNullOrEmpty(justSavedParameter) && justSavedParameter == "true")
      {
        GeneralMessage1.Text = Translate((short)DictionaryIdEnum.DATI_SALVATI_CON_SUCCESSO);
        GeneralMessage1.Visible = true;
      }
      else
      {
        GeneralMessage1.Visible = false;
      }

      SetFilter(acquisitionRunning);
      SetJsStartupData(acquisitionRunning, dto.Data.Templates);
      // The dropdown is rebuilt only on the first GET. On postbacks it keeps the posted selection,
      // so SelectedIndexChanged can still detect the change. The expression is just !IsPostBack.
      bindData(dto, true == !IsPostBack);
    }

    /// <summary>
    /// Shared by Page_Load and every action. It recomputes the acquisition state from the DTO it is
    /// given, so a DTO returned by a REST post sets column visibility from its own state. It then
    /// hands that DTO's site networks to the grid.
    /// </summary>
    private void bindData(Dto<PhysicalNetworkDto> dto, bool bindOfflineSiteDropDown = true)
    {
      bool acquisitionRunning = SupervisorStatusHelper.IsAcquisitionRunning(dto);
      if (bindOfflineSiteDropDown)
      {
        bindOfflineSiteDropdownList(dto.OfflineNetwork);
      }
      SetGridColumns(acquisitionRunning);
      loadNetworksGrid(dto.Data);
    }

    /// <summary>
    /// Publishes a JSON object named startUpData holding the session's offline flag, a "--"
    /// placeholder template with an empty resource list, the site templates, the acquisition flag
    /// and the translated confirm text for starting an offline scan.
    /// </summary>
    private void SetJsStartupData(bool acquisitionRunning, List<Backend.Shared.Dto.Business.ResourceSetTemplate.ResourceSetTemplateDto> templateList)
    {
      Backend.Shared.Dto.Business.ResourceSetTemplate.ResourceSetTemplateDto noTemplate = new Backend.Shared.Dto.Business.ResourceSetTemplate.ResourceSetTemplateDto()
      {
        TemplateName = "--",
        ResourceList = new List<Backend.Shared.Dto.Business.ResourceSetTemplate.ResourceSetTemplateResourceDto>(),
      };

      var startupData = new
      {
        SelfOfflineNetworkMode = SessionHelper.IsInOfflineNetworkMode,
        NoTemplate = noTemplate,
        Templates = templateList,
        AcquisitionRunning = acquisitionRunning,
        OfflineScanConfirmMessage = Translate(Go.Constants.DictionaryConstants.OFFLINE_SCAN_START_CONFIRM_MESSAGE)
      };

      LiteralJsStartupData.SetStartUpData(startupData, "startUpData");
    }

    protected override void SetImages()
    {
      
    }

    protected override void SetLabels()
    {
      LabelApplicationTemplateHeader.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.DEVICE_TEMPLATE));
      LabelOfflineSite.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.OFFLINE_SITE_AKA_OFFLINE_CONFIGURATION));
      
      ButtonTemplateImportExport.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.TEMPLATES_MANAGEMENT));
      ButtonManageOfflineSite.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.OFFLINE_SITES_MANAGEMENT));
    }

    protected override void SetTitle()
    {
      PageTitle1.AddLevel(Translate(Go.Constants.DictionaryConstants.SETTINGS));
      PageTitle1.AddLevel(Translate(Go.Constants.DictionaryConstants.INTERFACES));
      PageTitle1.AddLevel(Translate(Go.Constants.DictionaryConstants.VIEW_SUMMARY));
    }

    private void SetFilter(bool acquisitionRunning)
    {
      NetworkFilter1.DevicesSection.Visible = true;

      

      // The device filter works on 1-based grid column positions. While acquisition runs it
      // targets 3, 4 and 5; otherwise it targets 3, 6 and 7.
      if (acquisitionRunning)
      {
        NetworkFilter1.DevicesSection.ColumnPosition1BasedList = new List<int>()
          { 3/*COL_STATOACQUISIZIONE*/,4/*COL_STATORETE*/,5/*COL_STATOALLARMI*/ };
      }
      else
      {
        NetworkFilter1.DevicesSection.ColumnPosition1BasedList = new List<int>()
          { 3/*COL_STATOACQUISIZIONE*/, 6/*COL_NN*/, 7/*COL_DEV*/ };
      }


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

    private void SetGridColumns(bool acquisitionRunning)
    {
      //livello interfacce
      NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
      NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
      NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1License.ToString()].Visible = true;
      NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
      NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1DevicesCount.ToString()].Visible = true;
      NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1EditButton.ToString()].Visible = true;

      //livello devices
      NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
      NetworksGrid1.Level2.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
      NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = true;
      // Per-device edit and copy buttons are shown only when no acquisition is running.
      NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2EditButton.ToString()].Visible = !acquisitionRunning;
      NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CopyButton.ToString()].Visible = !acquisitionRunning;
      NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;
      NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2LogicalNameEdit.ToString()].Visible = true;
      NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2ResourcesCount.ToString()].Visible = true;

      //livello risorse
      NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3Color.ToString()].Visible = true;
      NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
      NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
      NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3CalculatedName.ToString()].Visible = true;
      NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3AlarmDelay.ToString()].Visible = true;
      NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3UserDefinedAlarmThresholdLow.ToString()].Visible = true;
      NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3UserDefinedAlarmThresholdHigh.ToString()].Visible = true;
      NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3PhysicalShortName_showsResourceCode.ToString()].Visible = true;

      NetworksGrid1.Level1Compressed = false;
      NetworksGrid1.Level2Compressed = true;
    }

    private void loadNetworksGrid(PhysicalNetworkDto pnDto)
    {
      NetworksGrid1.Networks = pnDto.Site.Networks;
    }

    /// <summary>
    /// Clearing first means repeated binds never duplicate entries. Each item's value is the site
    /// Id as text, and a null OfflineSites leaves the list empty. A null OfflineNetworkId assigns a
    /// null selected value.
    /// </summary>
    private void bindOfflineSiteDropdownList(Go.Backend.Shared.Dto.OfflineNetworkModeDto dto)
    {
      DropDownListOfflineSiteSelection.Items.Clear();
      if (dto.OfflineSites != null)
      {
        foreach (var item in dto.OfflineSites)
        {
          ListItem listItem = new ListItem(item.Name, item.Id.ToString());
          DropDownListOfflineSiteSelection.Items.Add(listItem);
        }
      }

      DropDownListOfflineSiteSelection.SelectedValue = dto.OfflineNetworkId?.ToString();
    }

    /// <summary>
    /// Each action reads grid state from the posted form in Request. Actions that post then rebind
    /// from the REST response, so the page shows the server's state after the change.
    /// </summary>
    private void ToolBar1_ButtonClickEvent(Networks_Offline_UcToolbar.ToolbarButtonType buttonType, Dto<PhysicalNetworkDto> dto)
    {
      var site = dto.Data.Site;
      switch (buttonType)
      {
        case Networks_Offline_UcToolbar.ToolbarButtonType.ContextActionSaveDevicesDescription:
          {
            var networkList = NetworksGrid1.Networks;
            // When this yields null, nothing is saved and the grid stays as Page_Load bound it.
            var rawDataPostedFromGrid = NetworkGridControl.LoadPostedItems(Request, networkList, 2, dto.GenericSettings.AlgorithmsInterfaceIdentifier);
            if (rawDataPostedFromGrid != null)
            {
              NetworkGridPostedSiteDto postedData = NetworkGridControl.MapToDto(rawDataPostedFromGrid);
              var fromRestApi = Post<NetworkGridPostedSiteDto, PhysicalNetworkDto>(postedData, "settings-interfaces", "newtwork-any", "devices-naming").Data;
              // An error result still rebinds: the message is shown and the grid is redrawn from
              // whatever the response carries.
              if (fromRestApi.IsError)
              {
                GeneralMessage1.Text = fromRestApi.Message;
                GeneralMessage1.Visible = true;
              }
              bindData(fromRestApi, true);
            }
            break;
          }
        case Networks_Offline_UcToolbar.ToolbarButtonType.ContextActionApplyTemplateToDevices:
          {
            // The event argument has the form "templateId:<n>", so "templateId:4" gives 4. A
            // missing or non-numeric argument gives -1. An index with no matching template ends
            // the action without posting.
            int templateIndex = ParseIntFromSingleParameterEventArgument(Request, "templateId:");
            var template = dto.Data.Templates.FirstOrDefault(x => x.TemplateIndex == templateIndex);
            if (template == null)
            {
              break;
            }
            // The targets are the devices ticked in the posted grid.
            var selectedDevices = GetDeviceSelectedListFromPostedData(Request, NetworksGrid1, dto);
            var postedData = new ApplyTemplateToDevicesDto()
            {
              TargetDeviceIds = selectedDevices,
              SourceTemplate = template
            };

            var fromRestApi = Post<ApplyTemplateToDevicesDto, PhysicalNetworkDto>(postedData, "settings-interfaces", "newtwork-any", "devices-apply-template").Data;
            bindData(fromRestApi, true);
            break;
          }
        case Networks_Offline_UcToolbar.ToolbarButtonType.ContextActionDeleteTemplate:
          {
            int templateToDeleteIndex = ParseIntFromSingleParameterEventArgument(Request, "templateId:");
            var template = dto.Data.Templates.FirstOrDefault(x => x.TemplateIndex == templateToDeleteIndex);
            if (template == null)
            {
              break;
            }

            bindData(dto, true);
            break;
          }
        case Networks_Offline_UcToolbar.ToolbarButtonType.ContextActionCopyDevice:
          {
            // For "deviceId:D7" this yields "D7". Without the prefix it yields null.
            string sourceDeviceId = ParseDeviceIdFromSingleParameterEventArgument(Request, "deviceId:");
            var selectedDevices = GetDeviceSelectedListFromPostedData(Request, NetworksGrid1, dto);
            // Copying needs a source and at least one ticked target. Otherwise nothing is posted
            // and the page stays as Page_Load bound it.
            if (sourceDeviceId == null || selectedDevices == null || selectedDevices.Count == 0)
            {
              break;
            }

            var postedData = new CopyDeviceToDevices()
            {
              SourceDeviceId = sourceDeviceId,
              TargetDeviceIds = selectedDevices
            };

            var fromRestApi = Post<CopyDeviceToDevices, PhysicalNetworkDto>(postedData, "settings-interfaces", "newtwork-any", "devices-copy").Data;
            bindData(fromRestApi, true);
            break;
          }

        case Networks_Offline_UcToolbar.ToolbarButtonType.ContextActionDeleteDevices:
          {
            // The ids go as-is to the offline-network delete endpoint. An empty selection still
            // sends an empty list.
            List<string> selectedDevicesIds = GetDeviceSelectedListFromPostedData(Request, NetworksGrid1, dto);

            var fromRestApi = Post<List<string>, PhysicalNetworkDto>(selectedDevicesIds, "settings-interfaces", "network-offline", "delete-devices").Data;
            bindData(fromRestApi, true);
            break;
          }

        default:
          break;
      }
    }

    /// <summary>
    /// This runs on the postback after Page_Load, so the page was first bound with the previous
    /// session id. Storing the new id and fetching again rebinds with data read after the change.
    /// int.Parse needs a numeric value, and the item values are built from site ids.
    /// </summary>
    protected void DropDownListOfflineSiteSelection_SelectedIndexChanged(object sender, EventArgs e)
    {
      var newSelectedOfflineNetworkId = DropDownListOfflineSiteSelection.SelectedValue;
      SessionHelper.CurrentOfflineNetworkId = int.Parse(newSelectedOfflineNetworkId);
      var fromRestApi = Get<Dto<PhysicalNetworkDto>>("settings-interfaces").Data;
      bindData(fromRestApi, true);
    }

    /// <summary>
    /// Selection comes from this request's posted form, decoded against the grid's current Networks
    /// and the DTO's AlgorithmsInterfaceIdentifier. The returned list is never null.
    /// </summary>
    public static List<string> GetDeviceSelectedListFromPostedData(System.Web.HttpRequest PageRequest, NetworkGridControl networksGrid, BaseDto dto)
    {
      var networkList = networksGrid.Networks;
      NetworkGridPostedSiteInfo rawDataPostedFromGrid = NetworkGridControl.LoadPostedItems(PageRequest, networkList, 2, dto.GenericSettings.AlgorithmsInterfaceIdentifier);

      var selectedDevices = new List<string>();
      if (rawDataPostedFromGrid == null)
      {
        return selectedDevices;
      }
      // Walks every posted network and device, keeping the ids of those marked Selected in grid
      // order. A null posted result gives an empty list.
      foreach (var netInfo in rawDataPostedFromGrid.PostedNetworks)
      {
        foreach (var devInfo in netInfo.PostedDevices)
        {
          if (devInfo.Selected)
          {
            selectedDevices.Add(devInfo.Id);
          }
        }
      }

      return selectedDevices;
    }

    /// <summary>
    /// Replace removes every occurrence of the key, not only a leading one, before parsing.
    /// "templateId:12" gives 12, while "templateId:x" or a missing argument gives -1.
    /// </summary>
    public static int ParseIntFromSingleParameterEventArgument(System.Web.HttpRequest PageRequest, string keyToDetectAndRemove)
    {
      var eventArgument = PageRequest[WebPage.postEventArgumentID];
      if (eventArgument != null && eventArgument.Contains(keyToDetectAndRemove))
      {
        string cleanedStr = eventArgument.Replace(keyToDetectAndRemove, "");
        int intOut = 0;
        if (int.TryParse(cleanedStr, out intOut))
        {
          return intOut;
        }
      }

      return -1;
    }

    /// <summary>
    /// Same extraction as ParseIntFromSingleParameterEventArgument, but the remainder is returned
    /// unparsed. Null means the key was not present.
    /// </summary>
    public static string ParseDeviceIdFromSingleParameterEventArgument(System.Web.HttpRequest PageRequest, string keyToDetectAndRemove)
    {
      var eventArgument = PageRequest[WebPage.postEventArgumentID];
      if (eventArgument != null && eventArgument.Contains(keyToDetectAndRemove))
      {
        string cleanedStr = eventArgument.Replace(keyToDetectAndRemove, "");
        return cleanedStr;
      }

      return null;
    }
  }
}
