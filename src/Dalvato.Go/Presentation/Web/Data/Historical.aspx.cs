/*
 * Builds the server side of a historical data page that shows either a table or a chart, chosen by
 * the "type" and "label" query values. Page_Load first passes the data session id to ManageAction.
 * When an export action returns bytes, ManageAction streams them and ends the response. Otherwise
 * Page_Load posts a request to "data"/"historical" and keeps the reply in _dto, which
 * InitializeTimeInterval, SetLabels and SetTitle read later. The reply fills the archive, profile
 * and time-interval controls, the translated labels, and hidden inputs and inline script that
 * client code reads, so the post must come before those readers.
 */
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Profiles;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Constants;
using Dalvato.Go.Frontend.Web.ApiClient;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.UC;
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RestSharp;

namespace Dalvato.Go.Presentation.Web.Data
{
    /// <summary>
    /// Historical data page
    /// </summary>
    public partial class Historical : WebPage
    {
        /// <summary>
        /// Reply from the historical post in Page_Load. It is null until that post, so SetLabels,
        /// SetTitle and InitializeTimeInterval only work after Page_Load has assigned it.
        /// </summary>
        private Dto<DataHistoricalDto> _dto;

        /// <summary>
        /// Copied from the reply before SetLabels runs, which appends "." to it. If SetLabels ran
        /// first, the label would read just ".", since null + "." gives ".".
        /// </summary>
        private string _labelArchiveUseHistoricalTemporarySub;

        public override string RouteId
        {
            get
            {
                // Two query values pick the route: "type" decides chart or table
                // (case-insensitive, missing means table), and "label" decides the energy or
                // historical prefix. Example: type=chart&label=ENERGY gives "energy-chart", and no
                // query at all gives "historical-table".
                var type = Request.QueryString["type"];
                var label = Request.QueryString["label"];
                var rt = type != null && type.Equals("Chart", StringComparison.InvariantCultureIgnoreCase);
                // A missing label makes string.Compare return nonzero, so null falls to the
                // historical branch.
                if (string.Compare(label, "Energy", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    return rt == false ? "energy-table" : "energy-chart";
                }
                else
                {
                    return rt == false ? "historical-table" : "historical-chart";
                }
            }
        }

        /// <summary>
        /// The page master business function identifier
        /// </summary>
        protected override int BusinessFunctionId
        {
            get { return 11; }
        }

        /// <summary>
        /// The page load method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The same session id goes to both the export request and the main request, so exports
            // act on the data set the page works with.
            var sessionId = SessionHelper.DataSession.HistoricalDataRequestUniqueSessionId;
            // Runs before anything else: on a successful export it writes the file and calls
            // Response.End, so the rest of this method is never reached. Its bool result is not
            // used here.
            ManageAction(sessionId);

            var type = Request.QueryString["type"];
            var label = Request.QueryString["label"];
            // Same chart test as RouteId; the two must agree or the route and the rendered mode
            // will differ.
            var rt = type != null && type.Equals("Chart", StringComparison.InvariantCultureIgnoreCase);

            var dtoRequest = new DataHistoricalDtoRequest()
            {
                HistoricalDataRequestUniqueSessionId = sessionId,
                ResourceLabel = label,
                DeviceCoordinates = Request.QueryString["device"],
                DeviceTag = Request.QueryString["group"]
            };

            // Every later step reads _dto.Result and _dto.GenericSettings without null checks, so
            // this reply must carry both.
            _dto = base.Post<DataHistoricalDtoRequest, DataHistoricalDto>(dtoRequest, "data", "historical").Data;

            // One warning timeout from the reply is handed to both invocation controls, whichever
            // mode is shown.
            var warningTimeout = _dto.Result.GenericSettingsHistoricalQueryWarningTimeoutMilliseconds;
            HistoricalTableInvocation.WarningTimeoutMilliseconds = warningTimeout;
            HistoricalChartInvocation.WarningTimeoutMilliseconds = warningTimeout;

            // Chart mode writes script dictionaries and a threshold warning; table mode only sets
            // the starting row count.
            if (rt)
            {
                InitializeChart(_dto.Result.ResourceThreshold);
            }
            else
            {
                InitializeTable(_dto.Result.GenericSettingsHistoricalTableInitialPagingValue);
            }

            // Writes "chart" or "table" into a hidden input so client script knows the active
            // mode.
            SetRepresentationType(rt);

            InitializeArchive(_dto);

            InitializeProfile(_dto);

            InitializeTimeInterval(_dto);

            labelPlantName.Text = _dto.GenericSettings.PlantName.Sanitize();

            // Must come before SetLabels, which builds labelArchiveUseHistoricalTemporarySub from
            // this field.
            _labelArchiveUseHistoricalTemporarySub = _dto.Result.LabelArchiveUseHistoricalTemporarySub;

            SetLabels();
            SetImages();

            // Sends the original type and label back to the browser. Example:
            // type=Chart&label=Energy gives "type=Chart&label=Energy".
            var sendBackTypeWithLabel = "type=" + type + "&label=" + label;
            LiteralJsUrlFragmentForSelectingMenuLink.Mode = LiteralMode.PassThrough;
            // PassThrough writes the script tag as is. JavaScriptStringEncode escapes quotes and
            // backslashes so the query values stay inside the single-quoted literal.
            LiteralJsUrlFragmentForSelectingMenuLink.Text = "<script> var urlFragmentForSelectingMenuLink = '" + HttpUtility.JavaScriptStringEncode(sendBackTypeWithLabel) + "'; </script>";

            // Run-at-start is "1" only when the reply reports at least one base profile list
            // entry, otherwise "0".
            SetRunAtStart(_dto.Result.HistoricalDataRequestBaseProfileListCount > 0);
        }

        /// <summary>
        /// set images of the page
        /// </summary>
        protected override void SetImages()
        {
        }

        /// <summary>
        /// set labels of the page
        /// </summary>
        protected override void SetLabels()
        {
            // Culture used to index every DictionaryConstants entry below.
            var c = CultureInfo;

            labelLoadingMessage.Text = Translate((short)1177).Sanitize();
            labelCancelInvocation.Text = DictionaryConstants.CANCEL[c].Sanitize();
            labelCancelingMessage.Text = DictionaryConstants.CANCELING_PLEASE_WAIT[c].Sanitize();

            labelPanelArchive.Text = Translate((short)30065).Sanitize();
            labelPanelProfile.Text = DictionaryConstants.PROFILE[c].Sanitize();
            labelPanelTimeIntervals.Text = DictionaryConstants.TIME_INTERVALS[c].Sanitize();
            labelPanelResources.Text = DictionaryConstants.RESOURCES[c].Sanitize();
            labelPanelLegend.Text = DictionaryConstants.Legend[c].Sanitize();
            labelPanelPrintExport.Text = (DictionaryConstants.PRINT[c] + "/" + DictionaryConstants.Export[c]).Sanitize();

            labelLoadQueryAndRetrieveData.Text = DictionaryConstants.LoadQueryAndRetrieveData[c].Sanitize();
            labelDeleteSelectedProfile.Text = (DictionaryConstants.DeleteSelectedProfile[c] + "…").Sanitize();
            labelSaveCurrentSelectionAs.Text = (DictionaryConstants.SaveCurrentSelectionAs[c] + "…").Sanitize();

            labelDateTimeFrom.Text = DictionaryConstants.FROM[c].Sanitize();
            labelDateTimeTo.Text = DictionaryConstants.TO[c].Sanitize();

            labelSelectResources.Text = (DictionaryConstants.SelectResources[c] + "…").Sanitize();

            // The confirm text goes into a hidden input rather than a label, for client script to
            // show when deleting a profile.
            SetDeleteConfirmText(Translate((short)99).Sanitize());

            labelConfigurations.Text = Translate((short)155, 1).Sanitize();

            labelNoHaccpMessage.Text = DictionaryConstants.CantBeTreatedAsAHaccpProfile[c].Sanitize();

            // Encode mode HTML-encodes at render, which is why this text skips Sanitize.
            literalSelectAtLeastOneDeviceMessage.Mode = LiteralMode.Encode;
            literalSelectAtLeastOneDeviceMessage.Text = Translate((short)1299, 1);

            labelResourceSelectorAsHaccp.Text = DictionaryConstants.TreatAsAHaccpProfile[c].Sanitize();
            labelResourceSelectorHaccpTitle.Text = DictionaryConstants.Haccp[c].Sanitize();
            labelResourceSelectorHaccpHint.Text = (DictionaryConstants.CantBeTreatedAsAHaccpProfile[c] + ": " + DictionaryConstants.HaccpHint[c]).Sanitize();

            labelFilterTitle.Text = DictionaryConstants.FILTERS[c].Sanitize();
            labelFilterClear.Text = Translate((short)1111).Sanitize();
            labelFilterDevice.Text = Translate((short)1175).Sanitize();
            labelFilterResources.Text = Translate((short)1176).Sanitize();
            labelFilterDeviceDescription.Text = DictionaryConstants.DESCRIPTION[c].Sanitize();
            labelFilterResourcesDescription.Text = DictionaryConstants.DESCRIPTION[c].Sanitize();
            labelFilterShowSelectedOnly.Text = DictionaryConstants.ShowSelectedResourcesOnly[c].Sanitize();

            labelSelectAll.Text = DictionaryConstants.SELECT_ALL[c].Sanitize();
            labelUnselectAll.Text = DictionaryConstants.UNSELECT_ALL[c].Sanitize();
            labelGridExpandAll.Text = DictionaryConstants.EXPAND_ALL[c].Sanitize();
            labelGridCollapseAll.Text = DictionaryConstants.COLLAPSE_ALL[c].Sanitize();

            labelConfirmResources.Text = DictionaryConstants.CONFIRM[c].Sanitize();
            labelCloseResources.Text = DictionaryConstants.CANCEL[c].Sanitize();

            labelArchiveUseHistoricalData.Text = DictionaryConstants.HISTORICAL[c].Sanitize();
            labelArchiveUseHistoricalDataSub.Text = (DictionaryConstants.NoUndersamplingAllData[c] + ".").Sanitize();

            labelArchiveUseHistoricalDataWithUndersampling.Text = DictionaryConstants.HISTORICAL[c].Sanitize();
            labelArchiveUseHistoricalDataWithUndersamplingSub.Text = (DictionaryConstants.UNDERSAMPLING[c] + ".").Sanitize();

            labelArchiveUseHistoricalTemporary.Text = DictionaryConstants.QUICK[c].Sanitize();
            // The only label whose text comes from the server reply rather than the local
            // dictionaries.
            labelArchiveUseHistoricalTemporarySub.Text = (_labelArchiveUseHistoricalTemporarySub + ".").Sanitize();

            labelArchiveUseEnergy.Text = DictionaryConstants.ENERGY[c].Sanitize();
            labelArchiveUseEnergySub.Text = (DictionaryConstants.EnergyDataOverTime[c] + ".").Sanitize();

            labelArchiveHistoricalAprxSamples.Text = (DictionaryConstants.NumberOfRecordsToShow[c] + ":").Sanitize();
            labelArchiveEnergyDifferentialMultiplier.Text = (DictionaryConstants.TimeBaseMultiplier[c] + ":").Sanitize();

            labelShowStatistics.Text = DictionaryConstants.ShowStatistics[c].Sanitize();
            labelShowLegend.Text = DictionaryConstants.ShowLegend[c].Sanitize();
            labelShowHeader.Text = DictionaryConstants.ShowHeader[c].Sanitize();

            labelLandscape.Text = DictionaryConstants.LANDSCAPE_PRINT[c].Sanitize();
            labelPortrait.Text = DictionaryConstants.PORTRAIT_PRINT[c].Sanitize();

            // Also sets a hidden flag from generic settings, so SetLabels depends on _dto beyond
            // plain translation.
            SetShowPrintFlash(_dto.GenericSettings.ShowPrintFlashReportInHistoricalPage);
            labelPrint.Text = DictionaryConstants.PRINT[c].Sanitize();
            labelPrintFlash.Text = DictionaryConstants.FLASH[c].Sanitize();
            labelExport.Text = DictionaryConstants.Export[c].Sanitize();

            // Encoded literals for the no-data and timeout messages that client code shows.
            literalNoData.Mode = LiteralMode.Encode;
            literalNoData.Text = Translate(DictionaryConstants.NO_AVAILABLE_DATA_TO_VIEW);

            literalTimeout.Mode = LiteralMode.Encode;
            literalTimeout.Text = Translate(DictionaryConstants.HistoricalDataRetrievalRunningForTooLong);

            labelAxisSetDefault.Text = DictionaryConstants.SET_AS_DEFAULT[c].Sanitize();
            labelAxisChangeColor.Text = DictionaryConstants.CHANGE_COLOR[c].Sanitize();
            labelAxisChangeMinMax.Text = DictionaryConstants.CHANGE_MIN_MAX[c].Sanitize();
            labelAxisChangeBands.Text = DictionaryConstants.SET_BANDS[c].Sanitize();

            labelLegendChangeColor.Text = DictionaryConstants.CHANGE_COLOR[c].Sanitize();
            labelLegendMarker.Text = DictionaryConstants.MARK[c].Sanitize();

            labelAxisBandsPaint.Text = DictionaryConstants.PAINT[c].Sanitize();

            // Tabella statistiche
            labelStatTableAnalogLegend.Text = Translate(DictionaryConstants.Legend).Sanitize();
            labelStatTableAnalogLabel.Text = DictionaryConstants.LABEL[c].Sanitize();
            labelStatTableAnalogAverage.Text = DictionaryConstants.CHART_TABLE_HEADER_AVERAGE[c].Sanitize();
            labelStatTableAnalogMin.Text = Translate((short)226).Sanitize();
            labelStatTableAnalogMax.Text = Translate((short)227).Sanitize();
            labelStatTableDigitLegend.Text = Translate(DictionaryConstants.Legend).Sanitize();
            labelStatTableDigitLabel.Text = DictionaryConstants.LABEL[c].Sanitize();
            labelStatTableDigitSwitchCount.Text = DictionaryConstants.CHART_TABLE_HEADER_SWITCH[c].Sanitize();
            labelStatTableDigitUpPerc.Text = DictionaryConstants.CHART_TABLE_HEADER_PERC_UP[c].Sanitize();
            labelStatTableAnalogCaption.Text = (DictionaryConstants.ANALOG[c].ToUpper() + " ").Sanitize();
            labelStatTableDigitalCaption.Text = (DictionaryConstants.DIGITAL[c].ToUpper() + " ").Sanitize();

            labelAxisBandsPaintInside.Text = DictionaryConstants.INSIDE[c].Sanitize();
            labelAxisBandsPaintOutside.Text = DictionaryConstants.OUTSIDE[c].Sanitize();
            // The same VALUE_X format yields two labels, with "A" and "B" filled into the
            // placeholder.
            labelAxisBandsValueA.Text = TranslateFormat(DictionaryConstants.VALUE_X, "A").Sanitize();
            labelAxisBandsValueB.Text = TranslateFormat(DictionaryConstants.VALUE_X, "B").Sanitize();

            // Splits the sentence around its "{0}" placeholder so the text before and after can
            // sit on both sides of an input. Example: "Set to a multiple of {0} units" gives "Set
            // to a multiple of " and " units". With no placeholder the whole text goes into part 1
            // and part 2 is empty.
            var minMaxSteps = DictionaryConstants.MIN_AND_MAX_WILL_BE_SET_TO_A_MULTIPLE_OF_X[c].Split(new string[] { "{0}" }, StringSplitOptions.RemoveEmptyEntries);
            var minMaxStepsPart1 = minMaxSteps[0];
            var minMaxStepsPart2 = minMaxSteps.Length >= 2 ? minMaxSteps[1] : string.Empty;
            labelAxisMinMaxSteps1.Text = minMaxStepsPart1.Sanitize();
            labelAxisMinMaxSteps2.Text = minMaxStepsPart2.Sanitize();

            labelAxisMin.Text = Translate((short)226).Sanitize();
            labelAxisMax.Text = Translate((short)227).Sanitize();
            labelAxisBandsOkButton.Text = DictionaryConstants.OK[c].Sanitize();
            labelAxisBandsClearButton.Text = DictionaryConstants.REMOVE[c].Sanitize();
            labelAxisMinMaxOkButton.Text = DictionaryConstants.OK[c].Sanitize();
        }

        /// <summary>
        /// set title within top bar
        /// </summary>
        protected override void SetTitle()
        {
            // Reads _dto, so the title can only be built after Page_Load has posted the request.
            var currentStepLabel = _dto.Result.ResourceLabelTranslated;

            PageTitle1.AddLevel(Translate(DictionaryConstants.DATA));
            PageTitle1.AddLevel(Translate(DictionaryConstants.HISTORICAL));
            PageTitle1.AddStep(SessionHelper.DataSession.StepTranslation(CultureCode, currentStepLabel));
        }

        private Control FindControlInPage(string id)
        {
            // Searches from the page itself, so controls inside naming containers such as a master
            // page are still found.
            return FindControlRecursive(this, id);
        }

        /// <summary>
        /// Depth-first, pre-order search that returns the first control whose ID equals id exactly
        /// (ordinal, case-sensitive). It returns null when nothing matches. If several controls
        /// share an ID, the earliest in tree order wins.
        /// </summary>
        private Control FindControlRecursive(Control root, string id)
        {
            if (root.ID == id)
            {
                return root;
            }

            foreach (Control Ctl in root.Controls)
            {
                Control FoundCtl = FindControlRecursive(Ctl, id);
                if (FoundCtl != null)
                {
                    return FoundCtl;
                }
            }

            return null;
        }

        private void InitializeArchive(Dto<DataHistoricalDto> dto)
        {
            // The three archive flags are tested independently, not as else-if, so each true flag
            // checks its own radio button in the order plain/undersampled, quick, energy.
            if (dto.Result.ResourceLabelNone == true)
            {
                // Both branches fill the same sample-count text; only the checked radio button
                // differs.
                if (dto.Result.UndersamplingEnabled == true)
                {
                    radioButtonArchiveUseHistoricalDataWithUndersampling.Checked = true;
                    tbArchiveHistoricalAprxSamples.Text = dto.Result.ArchiveHistoricalAprxSamplesText;
                }
                else
                {
                    radioButtonArchiveUseHistoricalData.Checked = true;
                    tbArchiveHistoricalAprxSamples.Text = dto.Result.ArchiveHistoricalAprxSamplesText;
                }
            }
            if (dto.Result.ResourceLabelQuick == true)
            {
                radioButtonArchiveUseTemporary.Checked = true;
            }
            if (dto.Result.ResourceLabelEnergy == true)
            {
                radioButtonArchiveUseEnergy.Checked = true;
                // Invariant culture keeps "." as the decimal separator whatever the UI culture, so
                // 1.5 is written as "1.5", not "1,5".
                tbArchiveEnergyDifferentialMultiplier.Text = dto.Result.EnergyDifferentialMultiplier.ToString(CultureInfo.InvariantCulture);
            }
        }

        private void InitializeChart(int resourceThreshold)
        {
            // The dictionary script is emitted only in chart mode, since only InitializeChart
            // calls it.
            InitializeJsArrays();
            literalLanguageJavascript.Mode = LiteralMode.PassThrough;
            // For English no script tag is written and the literal keeps its markup value. For
            // other languages the two-letter code picks the file, for example "it" loads
            // /script/amchartsjs/lang/it.js.
            if (CultureInfo.TwoLetterISOLanguageName != "en")
            {
                literalLanguageJavascript.Text = @"<script language='JavaScript' type='text/JavaScript' src='/script/amchartsjs/lang/" + CultureInfo.TwoLetterISOLanguageName + ".js'></script>";
            }

            literalResourcesThresholdWarning.Mode = LiteralMode.Encode;
            // The threshold from the reply is formatted into the warning, for example 20 gives the
            // "more than 20 resources" message.
            literalResourcesThresholdWarning.Text = TranslateFormat(DictionaryConstants.MORE_THAN_X_RESOURCES_SELECTED_IN_CHART, resourceThreshold);
        }

        private void InitializeJsArrays()
        {
            // The script body is wrapped in CDATA markers placed behind JavaScript line comments,
            // so they do not affect the script.
            var javaScriptDefinitions = new StringBuilder();
            javaScriptDefinitions.AppendLine(@"<script language='JavaScript' type='text/JavaScript'>");
            javaScriptDefinitions.AppendLine(@"//<![CDATA[""");
            javaScriptDefinitions.AppendLine();
            InitializeJsDictionaryArrays(javaScriptDefinitions, CultureInfo);
            javaScriptDefinitions.AppendLine(@"//]]>");
            javaScriptDefinitions.AppendLine(@"</script>");
            javascriptArrays.Text = javaScriptDefinitions.ToString();
        }

        /// <summary>
        /// Writes a JavaScript object literal. Every gm call adds one "key":"value" pair, and only
        /// the last passes isLastEntry so no trailing comma is left. Example: charts_uiDictionary =
        /// {"selectColorAssign":"OK","legendMarker":"Mark","legendUnmarker":"Unmark"};
        /// </summary>
        private void InitializeJsDictionaryArrays(StringBuilder builder, CultureInfo c)
        {
            builder.AppendLine();
            builder.Append(@"charts_uiDictionary = {");
            builder.Append(gm("selectColorAssign", DictionaryConstants.OK[c]));
            builder.Append(gm("legendMarker", DictionaryConstants.MARK[c]));
            builder.Append(gm("legendUnmarker", DictionaryConstants.UNMARK[c], true));
            builder.Append(@"};");
        }

        private void InitializeProfile(Dto<DataHistoricalDto> dto)
        {
            // Clearing first keeps the list from holding duplicates on a postback when view state
            // restores old items.
            dropDownListProfiles.Items.Clear();
            foreach (ProfileDto baseProfile in dto.Result.Profiles)
            {
                ListItem item = new ListItem(baseProfile.NameDropDownText, baseProfile.SurrogateIdDropDownKey);
                dropDownListProfiles.Items.Add(item);
            }
            // SelectedProfileSurrogateId must match one of the keys just added; a ListControl
            // throws ArgumentOutOfRangeException for a value not in its items.
            dropDownListProfiles.SelectedValue = dto.Result.SelectedProfileSurrogateId;
        }

        private void InitializeTable(int genericSettingsHistoricalTableInitialPagingValue)
        {
            SetStartingRowCount(genericSettingsHistoricalTableInitialPagingValue);
        }

        private void InitializeTimeInterval(Dto<DataHistoricalDto> dto)
        {
            // Rebuilt from the reply on every load. The selected value must be one of the interval
            // Ids added here.
            dropDownListIntervalTypes.Items.Clear();
            foreach (var timeIntervalDto in dto.Result.TimeIntervals)
            {
                dropDownListIntervalTypes.Items.Add(new ListItem(timeIntervalDto.Name, timeIntervalDto.Id));
            }
            dropDownListIntervalTypes.SelectedValue = dto.Result.SelectedTimeInterval;
            labelTimeIntervalSpan.Text = dto.Result.TimeIntervalSpanText;

            // Date picker dictionaries follow the page culture, and the min/max dates bound what
            // the pickers allow.
            JsDateTimePickerHelper.FillWithDateTimePickerDictionaries(jsDateTimePickerDictionaries, CultureInfo);
            JsDateTimePickerHelper.FillWithMinMaxDates(jsDateTimePickerMinMaxDates, dto.Result.HistoricalDataRequestMinDateTime, dto.Result.HistoricalDataRequestMaxDateTime);

            // If either hidden input is missing the method returns early, which also skips filling
            // the visible From/To text boxes. Uses _dto, the same object Page_Load passed in as
            // dto.
            if (!(FindControlInPage("hiddenTimeIntervalFrom") is HtmlInputControl hiddenTimeIntervalFrom))
            {
                return;
            }
            hiddenTimeIntervalFrom.Attributes.Add("value", JsDateTimePickerHelper.ConversionForth(_dto.Result.HistoricalDataRequestBaseProfileIntervalSince));

            if (!(FindControlInPage("hiddenTimeIntervalTo") is HtmlInputControl hiddenTimeIntervalTo))
            {
                return;
            }
            hiddenTimeIntervalTo.Attributes.Add("value", JsDateTimePickerHelper.ConversionForth(_dto.Result.HistoricalDataRequestBaseProfileIntervalUntil));
            JsDateTimePickerHelper.SetDateTime(textBoxFromDate, _dto.Result.HistoricalDataRequestBaseProfileIntervalSince);
            JsDateTimePickerHelper.SetDateTime(textBoxToDate, _dto.Result.HistoricalDataRequestBaseProfileIntervalUntil);
        }

        private bool ManageAction(string sessionId)
        {
            // Only the exact, case-sensitive names PRINT_TABLE, PRINT_TABLE_FLASH and EXPORT_DATA
            // trigger a request; any other value leaves response null.
            string action = Request.QueryString["action"];

            if (string.IsNullOrEmpty(action))
            {
                return false;
            }

            // Only the session id is sent, so the export covers whatever query the server holds
            // for that session.
            var dtoRequest = new DataHistoricalDtoRequest()
            {
                HistoricalDataRequestUniqueSessionId = sessionId
            };

            RestResponse response = null;

            switch (action)
            {
                case "PRINT_TABLE":
                    // The last argument picks the export kind: table PDF, flash-report PDF or CSV.
                    response = RawRequest("data", "historical", true, dtoRequest, "export-pdf");
                    break;
                case "PRINT_TABLE_FLASH":
                    response = RawRequest("data", "historical", true, dtoRequest, "export-flash-pdf");
                    break;
                case "EXPORT_DATA":
                    response = RawRequest("data", "historical", true, dtoRequest, "export-csv");
                    break;
            }

            // A null response or one without bytes returns false, and the page renders normally.
            if (response?.RawBytes == null)
            {
                return false;
            }
            // Headers from the API response are copied before the body is written, because they
            // must go out ahead of the content.
            Response.CopyCustomHeader(response);
            Response.BinaryWrite(response.RawBytes);
            // Ends the request here so no page markup is appended after the file bytes.
            Response.End();
            return true;
        }

        private void SetShowPrintFlash(bool value)
        {
            // Each hidden-input setter works the same way. It finds the control by ID anywhere in
            // the page and does nothing if it is absent or not an HtmlInputControl. Otherwise it
            // sets the value attribute for client script to read.
            if (!(FindControlInPage("hiddenShowPrintFlash") is HtmlInputControl hidden))
            {
                return;
            }
            hidden.Attributes.Add("value", value ? "true" : "false");
        }

        private void SetDeleteConfirmText(string text)
        {
            if (!(FindControlInPage("hiddenDeleteConfirm") is HtmlInputControl hidden))
            {
                return;
            }
            hidden.Attributes.Add("value", text);
        }

        private void SetRepresentationType(bool isChart)
        {
            if (!(FindControlInPage("hiddenRepresentationType") is HtmlInputControl hidden))
            {
                return;
            }
            hidden.Attributes.Add("value", isChart ? "chart" : "table");
        }

        private void SetRunAtStart(bool value)
        {
            if (!(FindControlInPage("hiddenRunAtStart") is HtmlInputControl hidden))
            {
                return;
            }
            // Client code receives "1" or "0" here, not "true"/"false" as in SetShowPrintFlash.
            hidden.Attributes.Add("value", value ? "1" : "0");
        }

        private void SetStartingRowCount(int genericSettingsHistoricalTableInitialPagingValue)
        {
            if (!(FindControlInPage("hiddenStartingRowCount") is HtmlInputControl hidden))
            {
                return;
            }
            // Writes the table's initial paging value, for example 50 becomes "50".
            hidden.Attributes.Add("value", genericSettingsHistoricalTableInitialPagingValue.ToString());
        }

        /// <summary>
        /// Formats one entry of a JavaScript object literal. Double quotes in the value become two
        /// single quotes so they do not end the string, and a comma follows unless isLastEntry is
        /// set. Example: gm("legendMarker", "Mark \"A\"") returns "legendMarker":"Mark ''A''", with
        /// the trailing comma. The key is used as is.
        /// </summary>
        internal static string gm(string key, string value, bool isLastEntry = false)
        {
            return @"""" + key + @""":""" + value.Replace(@"""", "''") + @""""
                   + (isLastEntry ? "" : ",");
        }
    }
}
