using System;
using System.Globalization;
using System.Linq;
using System.Web.UI.WebControls;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using Ids = Dalvato.Go.BusinessObjects.Ids;

using Dalvato.Go.Trace;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Alarms;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;



namespace Dalvato.Go.Presentation.Web.Data
{
  /// <summary>
  /// Questa pagina viene utilizzata per mostrare le tabelle e i grafici contenenti i dati storici.
  /// </summary>
  internal class Historical : WebPage
  {
    protected Label labelLoadingMessage;
    protected Label labelCancelInvocation;
    protected Label labelCancelingMessage;
    protected Label labelPanelArchive;
    protected Label labelPanelProfile;
    protected Label labelPanelTimeIntervals;
    protected Label labelPanelResources;
    protected Label labelPanelLegend;
    protected Label labelPanelPrintExport;
    protected Label labelLoadQueryAndRetrieveData;
    protected Label labelDeleteSelectedProfile;
    protected Label labelSaveCurrentSelectionAs;
    protected Label labelTimeIntervalSpan;
    protected DropDownList dropDownListIntervalTypes;
    protected DropDownList dropDownListProfiles;
    protected Label labelDateTimeFrom;
    protected Label labelDateTimeTo;
    protected TextBox textBoxFromDate;
    protected TextBox textBoxToDate;
    protected Literal jsDateTimePickerDictionaries;
    protected Label labelSelectResources;
    protected Label labelConfigurations;
    protected Label labelNoHaccpMessage;
    protected Label labelShowStatistics;
    protected Label labelShowLegend;
    protected Label labelShowHeader;
    protected Label labelLandscape;
    protected Label labelPortrait;
    protected Label labelPrint;
    protected Label labelExport;
    protected Label labelSelectAll;
    protected Label labelUnselectAll;
    protected Label labelGridExpandAll;
    protected Label labelGridCollapseAll;
    protected Label labelConfirmResources;
    protected Label labelCloseResources;
    protected Label labelResourceSelectorAsHaccp;
    protected Label labelResourceSelectorHaccpTitle;
    protected Label labelResourceSelectorHaccpHint;
    protected Label labelFilterTitle;
    protected Label labelFilterClear;
    protected Label labelFilterDevice;
    protected Label labelFilterResources;
    protected Label labelFilterDeviceDescription;
    protected Label labelFilterResourcesDescription;
    protected Label labelFilterShowSelectedOnly;
    protected TextBox tbArchiveHistoricalAprxSamples;
    protected TextBox tbArchiveEnergyDifferentialMultiplier;
    protected Label labelArchiveHistoricalAprxSamples;
    protected Label labelArchiveEnergyDifferentialMultiplier;
    protected Label labelArchiveUseHistoricalData;
    protected Label labelArchiveUseHistoricalDataSub;
    protected Label labelArchiveUseHistoricalDataWithUndersampling;
    protected Label labelArchiveUseHistoricalDataWithUndersamplingSub;
    protected Label labelArchiveUseHistoricalTemporary;
    protected Label labelArchiveUseHistoricalTemporarySub;
    protected Label labelArchiveUseEnergy;
    protected Label labelArchiveUseEnergySub;
    protected Label labelPlantName;
    protected RadioButton radioButtonArchiveUseHistoricalData;
    protected RadioButton radioButtonArchiveUseHistoricalDataWithUndersampling;
    protected RadioButton radioButtonArchiveUseTemporary;
    protected RadioButton radioButtonArchiveUseEnergy;
    protected Literal literalResourcesThresholdWarning;
    protected Literal literalSelectAtLeastOneDeviceMessage;
    protected UC.PageTitle PageTitle1;
    protected Label labelLeftScale;
    protected Label labelRightScale;
    protected Label labelMax;
    protected Label labelMin;
    protected Label labelSnapToDate;
    protected Label labelInstallOrUpgradeFlashPlayer;
    protected Literal javascriptArrays;
    protected Literal labelAxisSetDefault;
    protected Literal labelAxisChangeColor;
    protected Literal labelAxisChangeMinMax;
    protected Literal labelAxisChangeBands;
    protected Literal labelLegendChangeColor;
    protected Literal labelLegendMarker;
    protected Literal labelAxisBandsPaint;
    protected Literal labelAxisBandsPaintInside;
    protected Literal labelAxisBandsPaintOutside;
    protected Literal labelAxisBandsValueA;
    protected Literal labelAxisBandsValueB;
    protected Literal labelAxisMinMaxSteps1;
    protected Literal labelAxisMinMaxSteps2;
    protected Literal labelAxisMin;
    protected Literal labelAxisMax;
    protected Literal labelAxisBandsOkButton;
    protected Literal labelAxisBandsClearButton;
    protected Literal labelAxisMinMaxOkButton;
    protected Literal literalLanguageJavascript;
    protected Literal literalNoData;
    protected Literal labelStatTableAnalogLegend;
    protected Literal labelStatTableAnalogLabel;
    protected Literal labelStatTableAnalogAverage;
    protected Literal labelStatTableAnalogMin;
    protected Literal labelStatTableAnalogMax;
    protected Literal labelStatTableDigitLegend;
    protected Literal labelStatTableDigitLabel;
    protected Literal labelStatTableDigitSwitchCount;
    protected Literal labelStatTableDigitUpPerc;
    protected Literal labelStatTableAnalogCaption;
    protected Literal labelStatTableDigitalCaption;
    protected Literal LiteralJsUrlFragmentForSelectingMenuLink;

    /// <summary>
    /// Shortcut to the historical data session. Every read goes through SessionHelper, so all
    /// requests in the same session share one request state.
    /// </summary>
    private HistoricalDataSession DataSession
    {
      get
      {
        return SessionHelper.DataSession;
      }
    }


    /// <summary>
    /// Gets the business function id.
    /// </summary>
    protected override int BusinessFunctionId
    {
      get
      {
        return 11;
      }
    }

    /// <summary>
    /// This is the profile the current request is based on. Selection, interval and time span are
    /// all taken from it, so this page writes nothing to the profile itself.
    /// </summary>
    private HistoricalDataProfile HistoricalProfileInSession => DataSession.Request.BaseProfile;

    /// <summary>
    /// If the hidden input is absent, the text is silently dropped. The confirmation text travels
    /// to the client as the input's value attribute.
    /// </summary>
    private void SetDeleteConfirmText(string text)
    {
      var hiddenInput = FindControl("hiddenDeleteConfirm");
      if (hiddenInput == null) return;

      hiddenInput.Attributes.Add("value", text);
    }

    /// <summary>
    /// Imposta il valore delle label.
    /// </summary>
    protected override void SetLabels()
    {
      var c = CultureInfo;

      labelLoadingMessage.Text = Translate((short)1177);
      labelCancelInvocation.Text = DictionaryConstants.CANCEL[c];
      labelCancelingMessage.Text = DictionaryConstants.CANCELING_PLEASE_WAIT[c];

      labelPanelArchive.Text = Translate((short)30065);
      labelPanelProfile.Text = DictionaryConstants.PROFILE[c];
      labelPanelTimeIntervals.Text = DictionaryConstants.TIME_INTERVALS[c];
      labelPanelResources.Text = DictionaryConstants.RESOURCES[c];
      labelPanelLegend.Text = DictionaryConstants.Legend[c];
      // Both words share one panel header, for example "Print/Export".
      labelPanelPrintExport.Text = DictionaryConstants.PRINT[c] + "/" + DictionaryConstants.Export[c];

      labelLoadQueryAndRetrieveData.Text = DictionaryConstants.LoadQueryAndRetrieveData[c];

      labelDeleteSelectedProfile.Text = DictionaryConstants.DeleteSelectedProfile[c] + "…";
      labelSaveCurrentSelectionAs.Text = DictionaryConstants.SaveCurrentSelectionAs[c] + "…";
      labelDateTimeFrom.Text = DictionaryConstants.FROM[c];
      labelDateTimeTo.Text = DictionaryConstants.TO[c];
      labelSelectResources.Text = DictionaryConstants.SelectResources[c] + "…";

      // This text is not bound to a label. It is handed to the client through a hidden input.
      string deleteConfirmText = Translate((Int16)99);

      SetDeleteConfirmText(deleteConfirmText);
      labelConfigurations.Text = Translate((Int16)155, 1);
      labelNoHaccpMessage.Text = DictionaryConstants.CantBeTreatedAsAHaccpProfile[c];
      // Literals bypass automatic encoding through TextUnsanitized, so every dictionary text
      // assigned this way is passed through SanitizationHelper first.
      literalSelectAtLeastOneDeviceMessage.TextUnsanitized = SanitizationHelper.Sanitize(Translate((Int16)1299, 1));
      labelResourceSelectorAsHaccp.Text = DictionaryConstants.TreatAsAHaccpProfile[c];
      labelResourceSelectorHaccpTitle.Text = DictionaryConstants.Haccp[c];
      labelResourceSelectorHaccpHint.Text = DictionaryConstants.CantBeTreatedAsAHaccpProfile[c] + ": " + DictionaryConstants.HaccpHint[c];

      labelFilterTitle.Text = DictionaryConstants.FILTERS[c];
      labelFilterClear.Text = Translate((Int16)1111);
      labelFilterDevice.Text = Translate((Int16)1175);
      labelFilterResources.Text = Translate((Int16)1176);
      labelFilterDeviceDescription.Text = DictionaryConstants.DESCRIPTION[c];
      labelFilterResourcesDescription.Text = DictionaryConstants.DESCRIPTION[c];
      labelFilterShowSelectedOnly.Text = DictionaryConstants.ShowSelectedResourcesOnly[c];

      labelSelectAll.Text = DictionaryConstants.SELECT_ALL[c];
      labelUnselectAll.Text = DictionaryConstants.UNSELECT_ALL[c];

      labelGridExpandAll.Text = DictionaryConstants.EXPAND_ALL[c];
      labelGridCollapseAll.Text = DictionaryConstants.COLLAPSE_ALL[c];
      labelConfirmResources.Text = DictionaryConstants.CONFIRM[c];
      labelCloseResources.Text = DictionaryConstants.CANCEL[c];
      labelArchiveUseHistoricalData.Text = DictionaryConstants.HISTORICAL[c];
      labelArchiveUseHistoricalDataSub.Text = DictionaryConstants.NoUndersamplingAllData[c] + ".";
      labelArchiveUseHistoricalDataWithUndersampling.Text = DictionaryConstants.HISTORICAL[c];
      labelArchiveUseHistoricalDataWithUndersamplingSub.Text = DictionaryConstants.UNDERSAMPLING[c] + ".";
      labelArchiveUseHistoricalTemporary.Text = DictionaryConstants.QUICK[c];
      // The subtitle embeds the quick archive keep period, formatted compactly in the user's
      // culture, so it follows the configured setting.
      labelArchiveUseHistoricalTemporarySub.Text = TranslateFormat(DictionaryConstants.FrequentSamplingUpToXAgo, new object[] { Translation.TimeSpan(c, (TimeSpan)GenericSettings.HistoricalDataQuickKeepPeriod, TimeSpanFormat.Compact) }) + ".";
      labelArchiveUseEnergy.Text = DictionaryConstants.ENERGY[c];
      labelArchiveUseEnergySub.Text = DictionaryConstants.EnergyDataOverTime[c] + ".";

      labelArchiveHistoricalAprxSamples.Text = DictionaryConstants.NumberOfRecordsToShow[c] + ":";
      labelArchiveEnergyDifferentialMultiplier.Text = DictionaryConstants.TimeBaseMultiplier[c] + ":";

      labelShowStatistics.Text = DictionaryConstants.ShowStatistics[c];
      labelShowLegend.Text = DictionaryConstants.ShowLegend[c];
      labelShowHeader.Text = DictionaryConstants.ShowHeader[c];
      labelLandscape.Text = DictionaryConstants.LANDSCAPE_PRINT[c];
      labelPortrait.Text = DictionaryConstants.PORTRAIT_PRINT[c];
      labelPrint.Text = DictionaryConstants.PRINT[c];
      labelExport.Text = DictionaryConstants.Export[c];

      literalNoData.TextUnsanitized = SanitizationHelper.Sanitize(Translate(DictionaryConstants.NO_AVAILABLE_DATA_TO_VIEW));

      labelAxisSetDefault.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.SET_AS_DEFAULT[c]);
      labelAxisChangeColor.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.CHANGE_COLOR[c]);
      labelAxisChangeMinMax.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.CHANGE_MIN_MAX[c]);
      labelAxisChangeBands.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.SET_BANDS[c]);
      labelLegendChangeColor.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.CHANGE_COLOR[c]);
      labelLegendMarker.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.MARK[c]);
      labelAxisBandsPaint.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.PAINT[c]);

      labelStatTableAnalogLegend.TextUnsanitized = SanitizationHelper.Sanitize(Translate(DictionaryConstants.Legend));
      labelStatTableAnalogLabel.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.LABEL[c]);
      labelStatTableAnalogAverage.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.CHART_TABLE_HEADER_AVERAGE[c]);
      labelStatTableAnalogMin.TextUnsanitized = SanitizationHelper.Sanitize(Translate((Int16)226));
      labelStatTableAnalogMax.TextUnsanitized = SanitizationHelper.Sanitize(Translate((Int16)227));
      labelStatTableDigitLegend.TextUnsanitized = SanitizationHelper.Sanitize(Translate(DictionaryConstants.Legend));
      labelStatTableDigitLabel.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.LABEL[c]);
      labelStatTableDigitSwitchCount.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.CHART_TABLE_HEADER_SWITCH[c]);
      labelStatTableDigitUpPerc.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.CHART_TABLE_HEADER_PERC_UP[c]);
      labelStatTableAnalogCaption.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.ANALOG[c].ToUpper(c)) + " ";
      labelStatTableDigitalCaption.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.DIGITAL[c].ToUpper(c)) + " ";

      labelAxisBandsPaintInside.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.INSIDE[c]);
      labelAxisBandsPaintOutside.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.OUTSIDE[c]);
      labelAxisBandsValueA.TextUnsanitized = SanitizationHelper.Sanitize(TranslateFormat(DictionaryConstants.VALUE_X, "A"));
      labelAxisBandsValueB.TextUnsanitized = SanitizationHelper.Sanitize(TranslateFormat(DictionaryConstants.VALUE_X, "B"));
      string localTranslateMinMax = DictionaryConstants.MIN_AND_MAX_WILL_BE_SET_TO_A_MULTIPLE_OF_X[c];
      // The translated sentence holds a "{0}" placeholder where the client inserts the step input.
      // The text before it goes to the first literal and the text after it to the second.
      string[] splittedMinMaxStep = localTranslateMinMax.Split(new string[] { "{0}" }, StringSplitOptions.RemoveEmptyEntries);
      string minMaxHtmlHead = splittedMinMaxStep[0];
      // When nothing follows the placeholder, the split yields a single piece and the second
      // literal stays empty.
      string minMaxHtmlTail = (splittedMinMaxStep.Length >= 2) ? splittedMinMaxStep[1] : string.Empty;
      labelAxisMinMaxSteps1.TextUnsanitized = SanitizationHelper.Sanitize(minMaxHtmlHead);
      labelAxisMinMaxSteps2.TextUnsanitized = SanitizationHelper.Sanitize(minMaxHtmlTail);
      labelAxisMin.TextUnsanitized = SanitizationHelper.Sanitize(Translate((Int16)226));
      labelAxisMax.TextUnsanitized = SanitizationHelper.Sanitize(Translate((Int16)227));
      labelAxisBandsOkButton.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.OK[c]);
      labelAxisBandsClearButton.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.REMOVE[c]);
      labelAxisMinMaxOkButton.TextUnsanitized = SanitizationHelper.Sanitize(DictionaryConstants.OK[c]);
    }

    /// <summary>
    /// Imposta il valore delle immagini.
    /// </summary>
    protected override void SetImages()
    {
    }

    /// <summary>
    /// Imposta il valore del titolo della pagina.
    /// </summary>
    protected override void SetTitle()
    {
      PageTitle1.AddLevel(Translate(DictionaryConstants.DATA));
      PageTitle1.AddLevel(Translate(DictionaryConstants.HISTORICAL));
      PageTitle1.AddStep(SessionHelper.DataSession.StepTranslation(CultureCode));
     
    }

    protected void Page_Load(object sender, EventArgs e)
    {
      // The PRINT_TABLE and EXPORT_DATA actions write a PDF or CSV of the current session request
      // straight into the response. They return before any page initialization, because no page
      // markup is needed.
      var action = Request.QueryString["action"];
      if (!string.IsNullOrEmpty(action))
      {
        switch (action)
          {
#if PDF_REPORTS // 030's PDF reports are left out (QuestPDF is not to be had): see UC/ExportHelper
          case "PRINT_TABLE":
            ExportHelper.RenderExportHistoricalDataPdf(Response, CultureInfo, SessionHelper.DataSession.Request);
          return;
#endif

          case "EXPORT_DATA":
            ExportHelper.RenderExportHistoricalDataCsv(Response, CultureInfo, SessionHelper.DataSession.Request);
          return;
          }
      }

      string type = Request.QueryString["type"];
      string label = Request.QueryString["label"];
      // Any "type" other than exactly "Chart", including a missing one, shows the table view.
      bool isChart = type == "Chart";

      if (isChart)
        InitializeChart();
      else
        InitializeTable();

      SetRepresentationType(isChart);
      InitializeArchive(label);
      InitializeProfile();
      InitializeTimeInterval();
      labelPlantName.Text = GenericSettings.PlantName;
      SetLabels();
      SetImages();

      // The same type and label pair is passed back to the client so it can highlight the matching
      // menu link.
      string urlFragment = "type=" + type + "&label=" + label;
      // JavaScriptStringEncode escapes quotes and control characters. Because of this, query
      // string values cannot end the single-quoted literal early or break the script block.
      LiteralJsUrlFragmentForSelectingMenuLink.TextUnsanitized = "<script> var urlFragmentForSelectingMenuLink = '" + System.Web.HttpUtility.JavaScriptStringEncode(urlFragment) + "'; </script>";

      // The query runs automatically on load only when the session profile already holds at least
      // one resource.
      SetRunAtStart(DataSession.Request.BaseProfile.ToList().Count > 0);
    }
    
    protected void refinementControl_OnChanged(object sender, EventArgs<int> multiplier)
    {
      // The refinement is the configured energy saving period times the chosen multiplier. For
      // example, a 15 minute period with multiplier 4 gives a 60 minute refinement.
      SessionHelper.DataSession.Request.Options.SetRefinement(GenericSettings.HistoricalEnergySavingPeriod.Value.Multiply(multiplier.Value));
    }
    
    #region UI initialization methods

    /// <summary>
    /// Reconciles the archive type kept in the session with the label requested in the query
    /// string, then checks the matching radio button. The energy archive can only be entered from
    /// None or Quick, and left only back to None.
    /// </summary>
    private void InitializeArchive(string label)
    {
      if (DataSession.Request.Options.Label == ResourceLabel.None || DataSession.Request.Options.Label == ResourceLabel.Quick)
      {
        if (label == HistoricalDataSessionHelper.ToWebQuery(ResourceLabel.Energy))
        {
          DataSession.Request.SetLabelAndRefinement(ResourceLabel.Energy);
          // Entering the energy archive always resets the multiplier to 1, so a value left over
          // from an earlier energy view is not reused.
          DataSession.Request.Options.EnergyDifferentialMultiplier = 1;
        }
      }

      if (DataSession.Request.Options.Label == ResourceLabel.Energy)
      {
        if (label == HistoricalDataSessionHelper.ToWebQuery(ResourceLabel.None))
        {
          DataSession.Request.SetLabelAndRefinement(ResourceLabel.None);
        }
      }

      if (DataSession.Request.Options.Label == ResourceLabel.None)
      {
        // A stored sample count means undersampling is active. Without one, the full data option
        // is checked and the sample box shows 1 as a starting value.
        if (DataSession.Request.Options.Samples.HasValue)
        {
          radioButtonArchiveUseHistoricalDataWithUndersampling.Checked = true;
          tbArchiveHistoricalAprxSamples.Text = DataSession.Request.Options.Samples.ToString();
        }
        else
        {
          radioButtonArchiveUseHistoricalData.Checked = true;
          tbArchiveHistoricalAprxSamples.Text = "1";
        }
      }

      if (DataSession.Request.Options.Label == ResourceLabel.Quick)
      {
        radioButtonArchiveUseTemporary.Checked = true;
      }

      if (DataSession.Request.Options.Label == ResourceLabel.Energy)
      {
        radioButtonArchiveUseEnergy.Checked = true;
        double value = 1;
        // A zero or negative stored multiplier is shown as 1. Invariant culture keeps the decimal
        // point as "." whatever the user's language, for example 2.5.
        if (DataSession.Request.Options.EnergyDifferentialMultiplier > 0)
          value = DataSession.Request.Options.EnergyDifferentialMultiplier;
        tbArchiveEnergyDifferentialMultiplier.Text = value.ToString(CultureInfo.InvariantCulture);
      }
    }

    private void InitializeChart()
    {
      // Inizializza gli array JS utilizzati per la visualizzazione del grafico
      InitializeJsArrays();
      // English uses the chart library's built-in texts. Any other language loads the matching
      // language script by its two-letter code, for example "it.js".
      if (CultureInfo.TwoLetterISOLanguageName != "en")
        literalLanguageJavascript.TextUnsanitized = "<script language='JavaScript' type='text/JavaScript' src='/script/amchartsjs/lang/" + CultureInfo.TwoLetterISOLanguageName + ".js'></script>";

      // Warning shown on the client when more than 15 resources are selected for a chart.
      literalResourcesThresholdWarning.TextUnsanitized = SanitizationHelper.Sanitize(TranslateFormat(DictionaryConstants.MORE_THAN_X_RESOURCES_SELECTED_IN_CHART, 15));
    }

    private void InitializeJsArrays()
    {
      var javascriptBuilder = new System.Text.StringBuilder();
      javascriptBuilder.AppendLine("<script language='JavaScript' type='text/JavaScript'>");
      // The CDATA markers are hidden behind line comments, so the script parses both as HTML and
      // as XHTML.
      javascriptBuilder.AppendLine("//<![CDATA[\"");
      javascriptBuilder.AppendLine();
      InitializeJsDictionaryArrays(javascriptBuilder, CultureInfo);
      javascriptBuilder.AppendLine("//]]>");
      javascriptBuilder.AppendLine("</script>");

      javascriptArrays.TextUnsanitized = javascriptBuilder.ToString();
    }

    private void InitializeJsDictionaryArrays(System.Text.StringBuilder builder, CultureInfo c)
    {
      builder.AppendLine();
      // Builds a global object literal of UI texts for the chart scripts. Every entry but the last
      // ends with a comma.
      builder.Append("charts_uiDictionary = {");
      builder.Append(ToJsonEntry("selectColorAssign", DictionaryConstants.OK[c]));
      builder.Append(ToJsonEntry("legendMarker", DictionaryConstants.MARK[c]));
      builder.Append(ToJsonEntry("legendUnmarker", DictionaryConstants.UNMARK[c], isLastEntry: true));
      builder.Append("};");
    }

    /// <summary>
    /// Double quotes in the value are replaced by two single quotes so the value cannot end the
    /// JSON string early. For example, Say "x" becomes Say ''x''. The key is inserted as is.
    /// </summary>
    internal static string ToJsonEntry(string key, string value, bool isLastEntry = false) => "\"" + key + "\":\"" + value.Replace("\"", "''") + "\"" + (isLastEntry? "" : ",");

    private void InitializeProfile()
    {
      // The list is rebuilt from scratch on every load, so repeated requests never duplicate
      // entries.
      dropDownListProfiles.Items.Clear();

      // Ci garantiamo di avere sempre un profilo vuoto di default: la parte dell'indice selezionato di default è gestita
      // sul client da JS.
      var newProfile = HistoricalDataProfile.CreateRelative(new Ids.ResourceCoordinates[0], HistoricalIntervalType.FirstOpening);
      newProfile.Name = TheSupervisor.Instance.ResourceProfiles.NextAvailableName(DictionaryConstants.NEW_PROFILE[CultureInfo]);

      // Aggiungi in cima la entry speciale per la creazione di un nuovo profilo
      dropDownListProfiles.Items.Add(new ListItem("--- " + DictionaryConstants.NEW_PROFILE[CultureInfo] + " ---", "new"));

      var historicalProfiles = TheSupervisor.Instance.HistoricalProfiles.ToList();
      // Automatic profile names are fixed before sorting, so the order reflects the names actually
      // shown.
      historicalProfiles.ForEach(x => x.FixAutomaticProfileName());

      // Ordina per nome a prescindere dal tipo di profilo
      var allProfiles = historicalProfiles.Cast<IResourceProfile>().Union(TheSupervisor.Instance.FilteringProfiles.Cast<IResourceProfile>()).OrderBy(x => x.Name);
      foreach (var profile in allProfiles)
      {
        // Invariant formatting keeps the option values identical to the selected value set below,
        // whatever the user's culture.
        var profileSurrogateIdString = profile.SurrogateId.ToString(CultureInfo.InvariantCulture);
        string name = profile.Name;
        dropDownListProfiles.Items.Add(new ListItem(name, profileSurrogateIdString));
      }

      // The session profile's surrogate id must be one of the listed values. ASP.NET rejects a
      // SelectedValue that is not among the items.
      dropDownListProfiles.SelectedValue = HistoricalProfileInSession.SurrogateId.ToString(CultureInfo.InvariantCulture);
    }

    private void InitializeTable()
    {
      // aggiungo il css compacthistoricaltable necessario per la visualizzazione della tabella
      var xmlDocument = Header.GetNode().OwnerDocument;
      // If the header has no owner document, the compact table stylesheet is simply not added.
      if (xmlDocument != null)
      {
        var linkCssCompact = xmlDocument.CreateElement("link", "");
        linkCssCompact.SetAttribute("rel", "stylesheet");
        linkCssCompact.SetAttribute("href", "/media/css/compacthistoricaltable.css");
        linkCssCompact.SetAttribute("type", "text/css");
        linkCssCompact.SetAttribute("media", "screen");
        Header.GetNode().AppendChild(linkCssCompact);
      }

      // Only the table view sends the initial paging size to the client.
      SetStartingRowCount();
    }

    private void InitializeTimeInterval()
    {
      // Cleared so the options are rebuilt on every load without duplicates.
      dropDownListIntervalTypes.Items.Clear();

      // Add custom entry to HistoricalInterval list
      dropDownListIntervalTypes.Items.Add(new ListItem(Translate(DictionaryConstants.CUSTOM), HistoricalIntervalType.Absolute));
      // Add all HistoricalIntervalType entry up to LastWeek: the later members are the business profiles' own kinds
      // (Absolute is the custom entry above), with no entry of their own
      var values = Dalvato.Go.Common.Helpers.EnumHelper.GetValues<HistoricalIntervalType>()
                                                           .Where(value => value <= HistoricalIntervalType.LastWeek);
      foreach (var value in values)
        dropDownListIntervalTypes.Items.Add(new ListItem(Translation.HistoricalIntervalType(CultureInfo, value), value));
      // Set selection on loaded interval
      if (HistoricalProfileInSession.HistoricalIntervalType != HistoricalIntervalType.Absolute)
        dropDownListIntervalTypes.SelectedValue = HistoricalProfileInSession.HistoricalIntervalType.ToString();

      // Shows the length of the profile's original span in compact form next to the selector.
      labelTimeIntervalSpan.Text = Translation.TimeSpan(CultureInfo, HistoricalProfileInSession.OriginalTimeSpan, TimeSpanFormat.Compact);


      JsDateTimePickerHelper.FillWithDateTimePickerDictionaries(jsDateTimePickerDictionaries, CultureInfo);
      var hiddenFrom = FindControl("hiddenTimeIntervalFrom");
      // If either hidden interval field is missing, the method returns here, and the visible date
      // text boxes are left unset as well.
      if (hiddenFrom == null) return;
      // ConversionForth turns the interval bounds into the representation the client date picker
      // reads.
      hiddenFrom.Attributes.Add("value", JsDateTimePickerHelper.ConversionForth(HistoricalProfileInSession.Interval.Since));
      var hiddenTo = FindControl("hiddenTimeIntervalTo");
      if (hiddenTo == null) return;
      hiddenTo.Attributes.Add("value", JsDateTimePickerHelper.ConversionForth(HistoricalProfileInSession.Interval.Until));

      JsDateTimePickerHelper.SetDateTime(textBoxFromDate, HistoricalProfileInSession.Interval.Since);
      JsDateTimePickerHelper.SetDateTime(textBoxToDate, HistoricalProfileInSession.Interval.Until);
    }

    private void SetRunAtStart(bool value)
    {
      var hiddenArchive = FindControl("hiddenRunAtStart");
      if (hiddenArchive != null)
      {
        // The client reads "1" to start the query immediately and "0" to wait for the user.
        hiddenArchive.Attributes.Add("value", (value ? "1" : "0"));
      }
    }

    private void SetStartingRowCount()
    {
      var hiddenRowCount = FindControl("hiddenStartingRowCount");
      if (hiddenRowCount != null)
      {
        // Invariant formatting keeps the number free of culture-specific group separators for the
        // client script.
        hiddenRowCount.Attributes.Add("value", GenericSettings.HistoricalTableInitialPaging.Value.ToString(CultureInfo.InvariantCulture));
      }
    }


    private void SetRepresentationType(bool isChart)
    {
      var hiddenRepresentationType = FindControl("hiddenRepresentationType");
      if (hiddenRepresentationType != null)
      {
        // The client receives "chart" or "table", matching the choice made from the query string
        // in Page_Load.
        hiddenRepresentationType.Attributes.Add("value", (isChart ? "chart" : "table"));
      }
    }
    #endregion
  }
}
