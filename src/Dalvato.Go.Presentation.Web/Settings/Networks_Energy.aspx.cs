/*
 * Lets the user choose which resources of the current site carry the energy flag, using a checkbox
 * table, and edit the historical energy saving period. Page_Load sets up the toolbar by
 * acquisition status. On first load it resets the checkboxes and renders the table from resources
 * already labelled Energy; on postback it renders from the posted selection so unsaved ticks
 * survive. The Evaluation property evaluates the filter once per page instance, and both renderers
 * and the save share that result. Saving stores the interval if it validates, rewrites the energy
 * flag of every hierarchy resource from the posted selection, and saves the lean model.
 */
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Business.Filters.Adaptive;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Lean;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Energy : WebPage
    {
        #region Page implementation

        /// <summary>
        /// Backing field for Evaluation; it stays null until the first read in this request.
        /// </summary>
        AdaptiveFilter.Evaluation _evaluation;
        protected override Int32 BusinessFunctionId { get { return 3; } }

        protected void Page_Load(Object sender, EventArgs e)
        {
            // While acquisition runs, editing and selection are turned off and only the
            // edit-while-running button shows; otherwise the grid's own cancel button is hidden.
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
            {
                ToolBar1.EditPageWhenAcquisitionRunningVisible = true;
                ToolBar1.SelectionCommandsVisible = false;
                ToolBar1.GridEditingVisible = false;
            }
            else
            {
                    ToolBar1.GridEditingForceHideGridCancelButton = true;
            }
            PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);

            GeneralMessage1.Visible = false;

            ToolBar1.ButtonClick += new ButtonClickEventHandler(PageToolbar1_ButtonClick);

            // The master must contain a Panel with this id, since the cast and the class append
            // below need it.
            Panel MyContentPanel = (Panel)Master.FindControl("WkaWrapperArea");
            MyContentPanel.CssClass += " narrowFilter";
            // The column list is filled on every request, before the first-load selection below.
            LiteGrid.PopulateNumberOfColumnsList(CultureInfo, ddlColumnsCount);

            SetLabels();
            SetImages();

            if (!IsPostBack)
            {
                ResetFilters();
                LiteGrid.SelectNumberOfColumns(ddlColumnsCount);
                LoadLiteTable();
            }
            else
            {
                RenderLiteTable();
            }

            // The time-span picker scripts are written only when acquisition is stopped; while it
            // runs, the interval box is disabled instead.
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus != DataAcquisitionStatus.Running)
            {
                JsDateTimePickerHelper.FillWithTimeSpanPickerDictionaries(jsDateTimePickerDictionaries, CultureInfo);
                JsDateTimePickerHelper.FillWithTimeSpanPickerFor(jsTimeSpanPicker, textBoxRegistrationInterval);
            }
            else
            {
                textBoxRegistrationInterval.Enabled = false;
            }
        }

        /// <summary>
        /// On first load all four resource-type boxes are ticked and the interval box shows the
        /// stored period.
        /// </summary>
        private void ResetFilters()
        {
            chkAnalogInputs.Checked = true;
            chkDigitalInputs.Checked = true;
            chkStates.Checked = true;
            chkAlarms.Checked = true;
            textBoxRegistrationInterval.Text = GenericSettings.HistoricalEnergySavingPeriod.Value.ToString();
        }

        protected override void SetImages()
        {
            AnalogInputsImageUrl.ImageUrl = Images.ResourceType(ResourceType.AnalogInput);
            DigitalInputsImageUrl.ImageUrl = Images.ResourceType(ResourceType.DigitalInput);
            StatesImageUrl.ImageUrl = Images.ResourceType(ResourceType.Status);
            AlarmsImageUrl.ImageUrl = Images.ResourceType(ResourceType.Alarm);
        }

        protected override void SetLabels()
        {
            lblControls.Text = Translate(1176);
            chkAnalogInputs.Text = Translate(DictionaryConstants.ANALOG_INPUTS);
            chkDigitalInputs.Text = Translate(DictionaryConstants.DIGITAL_INPUTS);
            chkStates.Text = Translate(DictionaryConstants.STATES);
            chkAlarms.Text = Translate(DictionaryConstants.ALARMS);

            lblColumnsCount.Text = Translate(221, 0);
            // The label text is taken from the dictionary by culture code, with a colon added.
            labelRegistrationInterval.Text = DictionaryConstants.REGISTRATION_INTERVAL[CultureCode] + ":";
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.INTERFACES));
            PageTitle1.AddLevel(Translate(DictionaryConstants.ENERGY_RESOURCES));
        }

        #endregion Page implementation

        #region Events

        /// <summary>
        /// The dropdown goes to LiteGrid first, then the table is rendered again from the posted
        /// selection, replacing the render from Page_Load.
        /// </summary>
        protected void ddlColumnsCount_SelectedIndexChanged(Object sender, EventArgs e)
        {
            LiteGrid.SetNumberOfColumns(ddlColumnsCount);
            RenderLiteTable();
        }

        #endregion Events

        #region Querys

        private AdaptiveFilter.Evaluation Evaluation
        {
            // Evaluated on the current site with null as the second argument, then reused for the
            // rest of the request.
            get { return _evaluation ?? (_evaluation = EnergyResources.Filter.EvaluateOn(TheSupervisor.Instance.CurrentSite, null)); }
        }

        /// <summary>
        /// First-load render: the selection is the resources already labelled Energy, and real-time
        /// values are off.
        /// </summary>
        private void LoadLiteTable()
        {
            StringBuilder lite = new StringBuilder();
            LiteGridSettings settings = new LiteGridSettings()
            {
                Columns = GenericSettings.LiteGridNumberOfColumns.Value,
                Projection = Evaluation,
                SelectedResources = TheSupervisor.Instance.CurrentSite.Resources.Where(r => r.Labels.Contains(ResourceLabel.Energy)).Select(r => r.Coordinates),
                ShowRealTimeValues = false,
                ShowSelectionCheckboxes = SupervisorStatusHelper.GetValueIfRunning(false, true)
            };
            LiteGrid.RenderLiteTable(lite, settings, this.CultureInfo, false);
            tableContent.Text = lite.ToString();
        }

        #endregion Querys

        #region Buttons handling

        private void PageToolbar1_ButtonClick(Object sender, ToolbarEventArgs ea)
        {
            switch (ea.ToolbarButtonType)
            {
                case ToolbarButtonType.GridSave:
                    Boolean somethingWrong = false;
                    // Text that does not parse gives null and is skipped without a message, but
                    // the energy selection below is still saved.
                    TimeSpan? registrationInterval = textBoxRegistrationInterval.Text.TryParse<TimeSpan>(CultureInfo);
                    if (registrationInterval.HasValue)
                    {
                        // An empty message list means the value is stored. Otherwise the messages
                        // are joined after the error text and shown as a stop message.
                        List<String> messages = GenericSettings.HistoricalEnergySavingPeriod.Validate(registrationInterval.Value, CultureCode);
                        if (messages.Count == 0)
                        {
                            GenericSettings.HistoricalEnergySavingPeriod.Value = registrationInterval.Value;
                        }
                        else
                        {
                            GeneralMessage1.Type = GeneralMessageType.Stop;
                            GeneralMessage1.Text = DictionaryConstants.ERROR_WITH_REGISTRATION_INTERVAL[CultureCode] + " " + messages.Listing();
                            somethingWrong = true;
                        }
                    }
                    // Every resource of the current hierarchy is visited, edited in place, then the
                    // lean equipment is saved. Any resource missing from the posted selection loses
                    // the Energy label, not just the ones shown.
                    LeanHierarchy site = TheSupervisor.Instance.GetCurrentHierarchy();
                    // The posted selection is read against the same Evaluation that rendered the
                    // table.
                    List<ResourceCoordinates> selected = LiteGrid.GetPostedData(Request, Evaluation).ToList();
                    foreach (ResourceCoordinates id in site.ResourceCoordinates)
                    {
                        LeanHierarchyResource resource = site[id] as LeanHierarchyResource;
                        // Entries that are not LeanHierarchyResource are left as they are.
                        if (resource == null) continue;
                        resource.Descriptor.Energy = selected.Contains(id);
                    }
                    // One save is made after all flags are set.
                    TheSupervisor.Instance.Lean.InvalidateAndSave();
                    // After a good save, the table is rendered again as on first load, replacing
                    // the posted-selection render. With a bad interval, the posted table stays and
                    // the message is made visible.
                    if (!somethingWrong)
                        LoadLiteTable();
                    else
                        GeneralMessage1.Visible = true;

                    break;
                case ToolbarButtonType.GridCancel:
                    // Cancel reloads the page, so posted ticks and the typed interval are dropped.
                    Response.Redirect("/Settings/Networks_Energy.aspx");
                    break;
            }
        }

        /// <summary>
        /// Postback render: the selection comes from the posted checkboxes, not from stored labels,
        /// so unsaved ticks are kept.
        /// </summary>
        private void RenderLiteTable()
        {
            StringBuilder lite = new StringBuilder();
            LiteGridSettings settings = new LiteGridSettings()
            {
                Columns = GenericSettings.LiteGridNumberOfColumns.Value,
                Projection = Evaluation,
                SelectedResources = LiteGrid.GetPostedData(Request, Evaluation),
                ShowRealTimeValues = false,
                ShowSelectionCheckboxes = SupervisorStatusHelper.GetValueIfRunning(false, true)
            };
            LiteGrid.RenderLiteTable(lite, settings, this.CultureInfo, false);
            tableContent.Text = lite.ToString();
        }

        #endregion Buttons handling
    }
}
