/*
 * Page for step two of the historical data wizard. It shows the online resources of the aggregated
 * site as an HTML grid with selection checkboxes, with sampling and column-count options, and
 * stores the user's choice back into the session request. Every request first checks that the data
 * session is at step 2, then rebuilds the configuration list and grid, and only then fills the
 * labels, which read that list. Toolbar clicks arrive after Page_Load, so they read posted
 * selections against the projection that the render has just cached, then move the session forward
 * or back.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Xml.Serialization;

using Dalvato.Go.Business;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums.Legacy;

using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.Tools;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using Dalvato.Go.BusinessObjects.Ids;

using System.Globalization;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;

namespace Dalvato.Go.Presentation.Web.Data
{
    public class HistoricalTable_02Lite : WebPage
    {
        // Attributi
        private SiteProjection _aggregated;
        /// <summary>
        /// Site configurations valid in the profile interval, filled by RenderLiteTable and listed
        /// by SetLabels.
        /// </summary>
        private List<CompactSite> _configurations;

        // Controlli
        protected Dalvato.Go.Presentation.Web.UC.PageTitle PageTitle1;
        protected Dalvato.Go.Presentation.Web.UC.ToolBar toolBar;
        protected System.Web.UI.WebControls.Label labelFrom;
        protected System.Web.UI.WebControls.Label labelTo;
        protected System.Web.UI.WebControls.Label labelDateFrom;
        protected System.Web.UI.WebControls.Label labelDateTo;
        protected System.Web.UI.WebControls.Label labelProfile;
        protected System.Web.UI.WebControls.Label labelProfileName;
        protected System.Web.UI.WebControls.Label labelProfileSettings;
        protected System.Web.UI.WebControls.Label labelTimeIntervals;
        protected System.Web.UI.WebControls.Label labelConfigurations;
        protected System.Web.UI.WebControls.Literal literalConfigurationList;
        protected System.Web.UI.WebControls.Label labelUndersampling;
        protected System.Web.UI.WebControls.Label labelNumberOfRecords;
        protected System.Web.UI.WebControls.Label lblControls;
        protected System.Web.UI.WebControls.CheckBox chkAnalogInputs;
        protected System.Web.UI.WebControls.CheckBox chkDigitalInputs;
        protected System.Web.UI.WebControls.CheckBox chkStates;
        protected System.Web.UI.WebControls.CheckBox chkAlarms;
        protected System.Web.UI.WebControls.Label lblColumnsCount;
        protected System.Web.UI.WebControls.DropDownList ddlColumnsCount;
        protected Dalvato.Go.Presentation.Web.UC.NetworkFilter NetworkFilter1;
        protected System.Web.UI.WebControls.Image AnalogInputsImageUrl;
        protected System.Web.UI.WebControls.Image DigitalInputsImageUrl;
        protected System.Web.UI.WebControls.Image StatesImageUrl;
        protected System.Web.UI.WebControls.Image AlarmsImageUrl;
        protected Dalvato.Go.Presentation.Web.UC.GeneralMessage generalMessage;
        protected Dalvato.Go.Presentation.Web.UC.NetworkGridControl networksGrid;
        protected Dalvato.Go.Presentation.Web.UC.SubtabMenuNetworks SubtabMenuNetworks1;
        protected System.Web.UI.WebControls.HiddenField isHistoricalAlarm;
        protected System.Web.UI.WebControls.CheckBox checkBoxUseSamples;
        protected System.Web.UI.WebControls.TextBox textBoxSamplings;
        protected System.Web.UI.WebControls.Literal RealTimeTableContent;
        protected System.Web.UI.WebControls.Literal LiteralJsUrlfragmentForSelectingMenuLink;

        // Eventi
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before anything reads the session request, so a session at another step is
            // reset first.
            DataSessionCheck();

            // Attached on every request, because handlers added in code are not kept between
            // requests.
            toolBar.ButtonClick += this.toolBar_ButtonClick;
            // The list is refilled on every load; a saved choice is selected into it only on the
            // first load, by ResetFilters.
            LiteGrid.PopulateNumberOfColumnsList(CultureInfo, ddlColumnsCount);

            if (!IsPostBack)
            {
                ResetFilters();
                generalMessage.Visible = false;
                toolBar.Visible = true;
            }

            // Must run before SetLabels: it loads Configurations, and without it the label would
            // show a count of 0 and an empty list.
            RenderLiteTable(Profile);
            SetLabels();
            SetImages();
            SessionHelper.TraceDataSessionState("Historical 02");
            HistoricalTable_01.SetLiteralJsUrlfragmentForSelectingMenuLink(SessionHelper, LiteralJsUrlfragmentForSelectingMenuLink);
        }

        // Proprieta'
        protected override int BusinessFunctionId => 11;

        // Metodi
        protected override void SetImages()
        {
            AnalogInputsImageUrl.ImageUrl = Images.ResourceType(ResourceType.AnalogInput);
            DigitalInputsImageUrl.ImageUrl = Images.ResourceType(ResourceType.DigitalInput);
            StatesImageUrl.ImageUrl = Images.ResourceType(ResourceType.State);
            AlarmsImageUrl.ImageUrl = Images.ResourceType(ResourceType.AlarmInput);
        }

        /// <summary>
        /// Fills every caption from the translation dictionary, and shows the profile name, its
        /// interval type and its date range.
        /// </summary>
        protected override void SetLabels()
        {
            string fromString = Translate(DictionaryConstants.FROM);

            labelProfile.Text = Translate(DictionaryConstants.PROFILE);
            labelProfileName.Text = Profile.Name ?? Translate(DictionaryConstants.NEW_PROFILE);
            // An absolute profile gets a fixed caption; a relative one shows its translated
            // interval type.
            labelProfileSettings.Text = Profile.IsAbsolute ? Translate(286, 10) : Dalvato.Go.Presentation.Common.Translation.HistoricalIntervalType(CultureInfo, Profile.HistoricalIntervalType);
            labelTimeIntervals.Text = Translate(DictionaryConstants.TIME_INTERVALS);
            labelFrom.Text = fromString;
            labelDateFrom.Text = Profile.Interval.Since.ToString(CultureInfo);
            labelTo.Text = Translate(DictionaryConstants.TO);
            labelDateTo.Text = Profile.Interval.Until.ToString(CultureInfo);

            labelConfigurations.Text = string.Format("{0} {1}", Configurations.Count, Translate(155, 1));
            // For example, with two configurations the literal holds two lines joined by "<br/>",
            // numbered 1 and 2, each giving the translated "from" word and that configuration's
            // start time.
            string listing = StringHelper.Listing(Configurations.Select((c, i) => (i + 1) + " " + fromString + " " + c.ValidStartTime.ToString(CultureInfo)), "<br/>");
            literalConfigurationList.Text = listing;

            lblControls.Text = Translate(1176);
            chkAnalogInputs.Text = Translate(DictionaryConstants.ANALOG_INPUTS);
            chkDigitalInputs.Text = Translate(DictionaryConstants.DIGITAL_INPUTS);
            chkStates.Text = Translate(DictionaryConstants.STATES);
            chkAlarms.Text = Translate(DictionaryConstants.ALARMS);
            labelUndersampling.Text = DictionaryConstants.UNDERSAMPLING[CultureInfo];

            checkBoxUseSamples.Text = Translate(37, 12);
            labelNumberOfRecords.Text = Translate(38, 12);
            lblColumnsCount.Text = Translate(221, 0);
        }

        /// <summary>
        /// The title has two fixed levels, then the caption of the session's current step.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.DATA));
            PageTitle1.AddLevel(Translate(DictionaryConstants.HISTORICAL));
            PageTitle1.AddStep(SessionHelper.DataSession.StepTranslation(CultureCode));
        }

        protected void ddlColumnsCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Page_Load has already rendered with the old column count before this event runs, so
            // the table is rendered again here.
            LiteGrid.SetNumberOfColumns(ddlColumnsCount);
            RenderLiteTable(Profile);
        }

        // Proprieta' private
        private SiteProjection Aggregated
        {
            get
            {
                if (_aggregated is null)
                {
                    // Keeps online resources matching the request's label, and drops alarm
                    // resources unless the settings allow them.
                    ResourceFilter resFilter = ResourceFilter.ONLINE & ResourceFilter.ByLabel(SessionHelper.DataSession.Request.Options.Label);
                    if (!GenericSettings.ShowAlarmResourcesInHistoricalData) resFilter &= !ResourceFilter.ALARMS;
                    DeviceFilter devFilter = DeviceFilter.ONLINE;

                    // Invalidated before AggregatedSite is read, so the projection is built from
                    // fresh request data rather than a stale site.
                    SessionHelper.DataSession.Request.Invalidate();
                    // RemoveEmptyItems leaves out items with no resources left after filtering.
                    _aggregated = new SiteProjection(SessionHelper.DataSession.Request.AggregatedSite, null, devFilter.Condition, resFilter.Condition) { RemoveEmptyItems = true };
                }

                return _aggregated;
            }
        }

        private List<CompactSite> Configurations
        {
            // Never returns null; before the first assignment it returns an empty list.
            get { return _configurations ?? (_configurations = new List<CompactSite>()); }
            set { _configurations = value; }
        }

        /// <summary>
        /// Read from the session on every access and not cached, so it reflects whatever the
        /// request holds at that moment.
        /// </summary>
        private HistoricalDataProfile Profile => SessionHelper.DataSession.Request.BaseProfile;

        // Metodi private
        private void DataSessionCheck()
        {
            // Step 2 is the only step this page serves; any other step releases the business
            // function and resets the session.
            if (SessionHelper.DataSession.Step == 2)
                return;

            ReleaseBusinessFunction();

            SessionHelper.DataSession.Reset(Response);
            // With debug tools enabled, it also breaks into the debugger and sends the user to the
            // error page with the session state.
            if (GenericSettings.UseDebugToolsAndSettings)
            {
                DebugHelper.Break();
                WebHelper.RedirectToErrorPage(new Exception(string.Format("HistoricalTable_02 -> historical data session is: {0}", SessionHelper.DataSession)));
            }
        }

        /// <summary>
        /// The resources passed in are shown as already selected. Page_Load passes the profile
        /// itself, so earlier choices reappear checked.
        /// </summary>
        private void RenderLiteTable(IEnumerable<ResourceCoordinates> selectedResources)
        {
            StringBuilder stringBuilder = new StringBuilder();
            Configurations = TheSupervisor.Instance.GetSites(Profile.Interval);
            // Clearing the cache makes the Aggregated getter rebuild the projection.
            _aggregated = null;

            // Grid rows start collapsed, with checkboxes and interface ids, and without live
            // values, because this is historical data.
            LiteGridSettings settings = new LiteGridSettings()
            {
                Columns = (int)GenericSettings.LiteGridNumberOfColumns,
                Projection = Aggregated,
                SelectedResources = selectedResources,
                ShowInterfaceId = true,
                ShowRealTimeValues = false,
                ShowSelectionCheckboxes = true,
                StartCollapsed = true
            };

            LiteGrid.RenderLiteTable(stringBuilder, settings, CultureInfo);
            RealTimeTableContent.Text = stringBuilder.ToString();
        }

        /// <summary>
        /// Runs only on the first load. All four type filters start checked, and the sampling
        /// controls mirror the request options.
        /// </summary>
        private void ResetFilters()
        {
            chkAnalogInputs.Checked = true;
            chkDigitalInputs.Checked = true;
            chkStates.Checked = true;
            chkAlarms.Checked = true;
            checkBoxUseSamples.Checked = SessionHelper.DataSession.Request.Options.Samples.HasValue;
            // Uses the invariant culture; with no sample count the box is unchecked and the text
            // is empty.
            textBoxSamplings.Text = SessionHelper.DataSession.Request.Options.Samples.HasValue ? SessionHelper.DataSession.Request.Options.Samples.Value.ToString(CultureInfo.InvariantCulture) : "";
            LiteGrid.SelectNumberOfColumns(ddlColumnsCount);
        }

        private void SetCurrentProfileWithPostedInfo(IEnumerable<ResourceCoordinates> selectedResources)
        {
            // Stores the posted selection before the sample count, so both are saved even when the
            // user goes back.
            SessionHelper.DataSession.Request.SetCoordinates(selectedResources);
            bool valid = false;
            // An unchecked box sets Samples to null, which ResetFilters later shows as an
            // unchecked box with empty text.
            SessionHelper.DataSession.Request.Options.Samples = checkBoxUseSamples.Checked ? textBoxSamplings.Text.TryParse(1, int.MaxValue, int.MaxValue, ref valid, CultureInfo) : (int?)null;
        }

        private void toolBar_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            // Parses the posted checkbox values against the same projection the grid was rendered
            // from during this request.
            IEnumerable<ResourceCoordinates> resources = LiteGrid.GetPostedData(Request, Aggregated);

            switch (ea.ToolbarButtonType)
            {
                case ToolbarButtonType.Next:
                    SetCurrentProfileWithPostedInfo(resources);
                    // Next moves on only when at least one resource is selected; otherwise the
                    // page stays put and shows a message.
                    if (Profile.Count > 0)
                    {
                        SessionHelper.DataSession.Forward(Response);
                    }
                    else
                    {
                        generalMessage.Text = Translate(1299, 1);
                    }
                    break;
                // Back saves the selection without checking it, so an empty selection is allowed
                // when returning.
                case ToolbarButtonType.Back:
                    SetCurrentProfileWithPostedInfo(resources);
                    SessionHelper.DataSession.Back(Response);
                    break;
            }
        }
    }
}
