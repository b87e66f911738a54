namespace ASP
{
    public partial class data_historical_aspx
    {

        protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenRepresentationType;

        protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenProfileId;

        protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenRunAtStart;

        protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenDeleteConfirm;

        protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenTimeIntervalFrom;

        protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenTimeIntervalTo;

        protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenShowPrintFlash;

        protected System.Web.UI.WebControls.Literal literalLanguageJavascript;

        protected System.Web.UI.WebControls.Literal jsDateTimePickerDictionaries;

        protected System.Web.UI.WebControls.Literal jsDateTimePickerMinMaxDates;

        protected System.Web.UI.WebControls.Label labelGridExpandAll;

        protected System.Web.UI.WebControls.Label labelGridCollapseAll;

        protected System.Web.UI.WebControls.Label labelSelectAll;

        protected System.Web.UI.WebControls.Label labelUnselectAll;

        protected System.Web.UI.WebControls.Label labelConfirmResources;

        protected System.Web.UI.WebControls.Label labelCloseResources;

        protected System.Web.UI.WebControls.Literal literalSelectAtLeastOneDeviceMessage;

        protected System.Web.UI.WebControls.Label labelFilterTitle;

        protected System.Web.UI.WebControls.Label labelFilterShowSelectedOnly;

        protected System.Web.UI.WebControls.Label labelFilterDevice;

        protected System.Web.UI.WebControls.Label labelFilterDeviceDescription;

        protected System.Web.UI.WebControls.Label labelFilterResources;

        protected System.Web.UI.WebControls.Label labelFilterResourcesDescription;

        protected System.Web.UI.WebControls.Label labelFilterClear;

        protected System.Web.UI.WebControls.Label labelResourceSelectorHaccpTitle;

        protected System.Web.UI.WebControls.Label labelResourceSelectorAsHaccp;

        protected System.Web.UI.WebControls.Label labelResourceSelectorHaccpHint;

        protected System.Web.UI.WebControls.Label labelLoadingMessage;

        protected System.Web.UI.WebControls.Label labelCancelingMessage;

        protected System.Web.UI.WebControls.Label labelCancelInvocation;

        protected System.Web.UI.WebControls.Literal LiteralJsUrlFragmentForSelectingMenuLink;

        protected System.Web.UI.WebControls.Literal javascriptArrays;

        protected System.Web.UI.WebControls.Label labelPanelArchive;

        protected System.Web.UI.WebControls.RadioButton radioButtonArchiveUseHistoricalData;

        protected System.Web.UI.WebControls.Label labelArchiveUseHistoricalData;

        protected System.Web.UI.WebControls.Label labelArchiveUseHistoricalDataSub;

        protected System.Web.UI.WebControls.RadioButton radioButtonArchiveUseHistoricalDataWithUndersampling;

        protected System.Web.UI.WebControls.Label labelArchiveUseHistoricalDataWithUndersampling;

        protected System.Web.UI.WebControls.Label labelArchiveUseHistoricalDataWithUndersamplingSub;

        protected System.Web.UI.WebControls.Label labelArchiveHistoricalAprxSamples;

        protected System.Web.UI.WebControls.TextBox tbArchiveHistoricalAprxSamples;

        protected System.Web.UI.WebControls.RadioButton radioButtonArchiveUseTemporary;

        protected System.Web.UI.WebControls.Label labelArchiveUseHistoricalTemporary;

        protected System.Web.UI.WebControls.Label labelArchiveUseHistoricalTemporarySub;

        protected System.Web.UI.WebControls.RadioButton radioButtonArchiveUseEnergy;

        protected System.Web.UI.WebControls.Label labelArchiveUseEnergy;

        protected System.Web.UI.WebControls.Label labelArchiveUseEnergySub;

        protected System.Web.UI.WebControls.Label labelArchiveEnergyDifferentialMultiplier;

        protected System.Web.UI.WebControls.TextBox tbArchiveEnergyDifferentialMultiplier;

        protected System.Web.UI.WebControls.Label labelPanelProfile;

        protected System.Web.UI.WebControls.DropDownList dropDownListProfiles;

        protected System.Web.UI.WebControls.Label labelLoadQueryAndRetrieveData;

        protected System.Web.UI.WebControls.Label labelDeleteSelectedProfile;

        protected System.Web.UI.WebControls.Label labelSaveCurrentSelectionAs;

        protected System.Web.UI.WebControls.Label labelPanelTimeIntervals;

        protected System.Web.UI.WebControls.DropDownList dropDownListIntervalTypes;

        protected System.Web.UI.WebControls.Label labelDateTimeFrom;

        protected System.Web.UI.WebControls.TextBox textBoxFromDate;

        protected System.Web.UI.WebControls.Label labelDateTimeTo;

        protected System.Web.UI.WebControls.TextBox textBoxToDate;

        protected System.Web.UI.WebControls.Label labelTimeIntervalSpan;

        protected System.Web.UI.WebControls.Label labelPanelResources;

        protected System.Web.UI.WebControls.Label labelConfigurations;

        protected System.Web.UI.WebControls.Label labelSelectResources;

        protected System.Web.UI.WebControls.Label labelNoHaccpMessage;

        protected System.Web.UI.WebControls.Label labelPanelLegend;

        protected System.Web.UI.WebControls.Label labelPanelPrintExport;

        protected System.Web.UI.WebControls.Label labelShowStatistics;

        protected System.Web.UI.WebControls.Label labelShowLegend;

        protected System.Web.UI.WebControls.Label labelShowHeader;

        protected System.Web.UI.WebControls.Label labelLandscape;

        protected System.Web.UI.WebControls.Label labelPortrait;

        protected System.Web.UI.WebControls.Label labelPrint;

        protected System.Web.UI.WebControls.Label labelPrintFlash;

        protected System.Web.UI.WebControls.Label labelExport;

        protected System.Web.UI.WebControls.Literal literalResourcesThresholdWarning;

        protected System.Web.UI.WebControls.Literal literalNoData;

        protected System.Web.UI.WebControls.Literal literalTimeout;

        protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenStartingRowCount;

        protected System.Web.UI.WebControls.Label labelPlantName;

        protected System.Web.UI.WebControls.Literal labelStatTableAnalogCaption;

        protected System.Web.UI.WebControls.Literal labelStatTableAnalogLegend;

        protected System.Web.UI.WebControls.Literal labelStatTableAnalogLabel;

        protected System.Web.UI.WebControls.Literal labelStatTableAnalogAverage;

        protected System.Web.UI.WebControls.Literal labelStatTableAnalogMin;

        protected System.Web.UI.WebControls.Literal labelStatTableAnalogMax;

        protected System.Web.UI.WebControls.Literal labelStatTableDigitalCaption;

        protected System.Web.UI.WebControls.Literal labelStatTableDigitLegend;

        protected System.Web.UI.WebControls.Literal labelStatTableDigitLabel;

        protected System.Web.UI.WebControls.Literal labelStatTableDigitSwitchCount;

        protected System.Web.UI.WebControls.Literal labelStatTableDigitUpPerc;

        protected System.Web.UI.WebControls.Literal labelAxisSetDefault;

        protected System.Web.UI.WebControls.Literal labelAxisChangeColor;

        protected System.Web.UI.WebControls.Literal labelAxisChangeMinMax;

        protected System.Web.UI.WebControls.Literal labelAxisChangeBands;

        protected System.Web.UI.WebControls.Literal labelLegendChangeColor;

        protected System.Web.UI.WebControls.Literal labelLegendMarker;

        protected System.Web.UI.WebControls.Literal labelAxisBandsPaint;

        protected System.Web.UI.WebControls.Literal labelAxisBandsPaintInside;

        protected System.Web.UI.WebControls.Literal labelAxisBandsPaintOutside;

        protected System.Web.UI.WebControls.Literal labelAxisBandsValueA;

        protected System.Web.UI.WebControls.Literal labelAxisBandsValueB;

        protected System.Web.UI.WebControls.Literal labelAxisBandsOkButton;

        protected System.Web.UI.WebControls.Literal labelAxisBandsClearButton;

        protected System.Web.UI.WebControls.Literal labelAxisMinMaxSteps1;

        protected System.Web.UI.WebControls.Literal labelAxisMinMaxSteps2;

        protected System.Web.UI.WebControls.Literal labelAxisMin;

        protected System.Web.UI.WebControls.Literal labelAxisMax;

        protected System.Web.UI.WebControls.Literal labelAxisMinMaxOkButton;

        protected uc_pagetitle_ascx PageTitle1;
    }
}
