/*
 * Shows and saves the energy registration interval together with a grid of selected resources.
 * Each request loads the current settings from the settings-interfaces/network-energy endpoint.
 * The toolbar handler is wired with that same result, so a save reads the posted grid rows against
 * its site projection. The interval box is filled from the server only on a first load. Save posts
 * the box text and the posted rows in one request and shows any message that comes back, while
 * Cancel reloads the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Ids;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.UC;

namespace Dalvato.Go.Presentation.Web.Settings
{
  /// <summary>
  /// Networks > Energy page
  /// </summary>
  public class Networks_Energy : WebPage
  {
    protected Literal jsDateTimePickerDictionaries;
    protected Literal jsTimeSpanPicker;
    protected HtmlGenericControl horizontalToolbar;
    protected Label labelRegistrationInterval;
    protected TextBox textBoxRegistrationInterval;
    protected GeneralMessage GeneralMessage1;
    protected ToolBar ToolBar1;
    protected SubtabMenuNetworks SubtabMenuNetworks1;
    protected PageTitle PageTitle1;

    /// <summary>
    /// Route that identify this page
    /// </summary>
    public override string RouteId => "interfaces-settings";

    /// <summary>
    /// Business function settings id
    /// </summary>
    protected override int BusinessFunctionId => 3;

    /// <summary>
    /// Load current page
    /// </summary>
    /// <param name="sender">event arg sender</param>
    /// <param name="e">event args</param>
    protected void Page_Load(object sender, EventArgs e)
    {
      // Loaded on every request, postbacks included, because the save handler needs the site
      // projection to read the posted grid rows.
      var dto = Get<Dto<NetworkEnergyDto>>("settings-interfaces", "network-energy").Data;

      //ToolBar settings
      ToolBar1.GridEditingForceHideGridCancelButton = true;

      GeneralMessage1.Visible = false;

      // The lambda captures the dto loaded above, so the click handler works with data from this
      // same request.
      ToolBar1.ButtonClick += (_, ea) => PageToolbar1_ButtonClick(dto, ea);
      SetLabels();
      SetImages();

      // Filled only on the first load. On a postback the text box keeps the value the user posted,
      // and that is the value Save sends.
      if (!IsPostBack)
      {
        ResetFilters(dto.Result);
      }

      JsDateTimePickerHelper.FillWithTimeSpanPickerDictionaries(jsDateTimePickerDictionaries, CultureInfo);
      JsDateTimePickerHelper.FillWithTimeSpanPickerFor(jsTimeSpanPicker, textBoxRegistrationInterval);
    }

    private void ResetFilters(NetworkEnergyDto data)
    {
      textBoxRegistrationInterval.Text = data.GenericSettingsHistoricalEnergySavingPeriod;
    }

    /// <summary>
    /// Not used for now
    /// </summary>
    protected override void SetImages()
    {
    }

    /// <summary>
    /// Assigic transleted labels to the corresponding controls i.e.
    /// </summary>
    protected override void SetLabels()
    {
      // The colon suffix goes through the sanitizer before it is appended to the translated label.
      labelRegistrationInterval.Text = DictionaryConstants.REGISTRATION_INTERVAL.Translate(CultureCode) + SanitizationHelper.Sanitize(":");
    }

    /// <summary>
    /// Set Page Title
    /// </summary>
    protected override void SetTitle()
    {
      PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
      PageTitle1.AddLevel(Translate(DictionaryConstants.INTERFACES));
      PageTitle1.AddLevel(Translate(DictionaryConstants.ENERGY_RESOURCES));
    }

    private void PageToolbar1_ButtonClick(Dto<NetworkEnergyDto> dto, ToolbarEventArgs ea)
    {
      switch (ea.ToolbarButtonType)
      {
        case ToolbarButtonType.GridCancel:
          // Redirecting to the same page issues a fresh GET, so unsaved edits are dropped and the
          // interval box is filled again from the server.
          Response.Redirect("/Settings/Networks_Energy.aspx");
          break;

        case ToolbarButtonType.GridSave:
          // Posted grid rows are read against the site projection of the dto loaded in this
          // request.
          List<ResourceCoordinatesDto> toSave = LiteGrid.GetPostedData(Request, dto.Result.SiteProjection).ToList();
          string registrationIntervalText = textBoxRegistrationInterval.Text;

          var saveDto = new NetworkEnergySaveDto
          {
            RegistrationIntervalText = registrationIntervalText,
            SelectedResources = toSave,
          };

          var result = Post<NetworkEnergySaveDto, NetworkEnergyDto>(saveDto, "settings-interfaces",
            "network-energy", "save").Data;

          // The message panel was hidden in Page_Load, so it appears only when the save returns a
          // non-blank message.
          if (!string.IsNullOrWhiteSpace(result?.Message))
          {
            this.GeneralMessage1.Visible = true;
            this.GeneralMessage1.Text = result?.Message;
          }

          break;
      }
    }
  }
}
