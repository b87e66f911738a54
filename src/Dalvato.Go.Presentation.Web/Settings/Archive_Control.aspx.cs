/*
 * Builds the archive control settings page. It reads the current archive figures and a projection
 * from ArchiveManager, renders them as an HTML list of four parameters with a detail form, and on
 * postback applies the submitted change. Page_Load drives the sequence: LoadData fills the shared
 * fields _currentArchiveInfo, _currentProjection and _dataControlToRender, which ActionProcess and
 * the render methods then read, so LoadData must run before either of them. ActionProcess uses the
 * posted record id: id 1 sets the registration interval, id 4 purges data up to a chosen date, and
 * every handled request is logged before a redirect or an error message. The HTML is assembled
 * from strings, with translated text passed through SanitizationHelper.
 */
namespace Dalvato.Go.Presentation.Web.Settings
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using System.Web;
    using System.Web.Script.Serialization;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    using Dalvato.Go.Business;
    using Dalvato.Go.Business.ScheduledActions.Actions;
    using Dalvato.Go.Business.Users;
    using Dalvato.Go.Backend.Api.Controllers;
    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.BusinessObjects.Settings.ArchiveSettings;
    using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
    using Dalvato.Go.Constants;
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.Presentation.Web.Helpers;
    using Dalvato.Go.Supervisor;
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.Business.UserActivityLogging;

    /// <summary>
    /// Code-behind page that overrides SetImages, SetLabels, SetTitle and BusinessFunctionId of
    /// WebPage and builds its HTML as strings for the Literal controls.
    /// </summary>
    public class Archive_Control : WebPage
    {
        #region Global variable... definitions

        /// <summary>
        /// Time Span format to use to humanize durations:
        /// </summary>
        private static readonly TimeSpanFormat DurationLeftFormat = new TimeSpanFormat(TimeSpanElement.Years, TimeSpanElement.Hours, true, true) { UpperLimit = TimeSpan.FromDays(730) };

        /// <summary>
        /// Time Span format to use to humanize registration intervals:
        /// </summary>
        private static readonly TimeSpanFormat RegistrationIntervalFormat = new TimeSpanFormat(TimeSpanElement.Days, TimeSpanElement.Seconds, false, true);

        /// <summary>
        /// Filled by LoadData on each request and read by ActionProcess and the render methods, so
        /// they stay null until LoadData has run.
        /// </summary>
        private ArchiveCurrentInfo _currentArchiveInfo;
        private ArchiveInfoProjection _currentProjection;
        private IList<ParameterDto> _dataControlToRender;

        #endregion

        #region Controls...

        /// <summary>
        /// Control fields bound by name to the page markup; the code reads or sets only some of
        /// them.
        /// </summary>
        protected Content Script1;
        protected Content Css1;
        protected Literal modalPopupCSSLink;
        protected Content Content1;
        protected UC.ToolBar ToolBar1;
        protected Content topForm;
        protected UC.PopupStartStop popupStartStop;
        protected Content Content3;
        protected UC.GeneralMessage GeneralMessage1;
        protected HtmlGenericControl listTitle;
        protected Literal litListContent;
        protected UC.GenericClientServerConnector GenericClientServerConnector1;
        protected HtmlGenericControl detailTitle;
        protected Literal litDetailContent;
        protected Literal litArchiveBar;
        protected Content Content4;
        protected UC.SubtabMenuArchive SubtabMenuArchive1;
        protected Content Content5;
        protected UC.PageTitle PageTitle1;

        #endregion

        #region Methods...

        /// <summary>
        /// A select with one option per item (as 009's Archive_Control writes it); Archive_Manage builds its type list with it.
        /// </summary>
        public static string GetHtmlSelect(string selectHtmlName, IEnumerable<KeyValuePair<int, string>> items, string classes)
        {
            // Options are written in enumeration order and none is preselected, so the browser
            // shows the first item; each key becomes an option value and each text becomes its
            // label.
            string cmb = "";
            cmb += $"<select id=\"{selectHtmlName}\" name=\"{selectHtmlName}\" class=\"{classes}\">";
            foreach (KeyValuePair<int, string> item in items)
            {
                cmb += $"<option value=\"{item.Key}\">{item.Value}</option> ";
            }

            cmb += "</select>";

            return cmb;
        }

        /// <summary>
        /// Builds a select of integers from min through max, with min preselected and labels padded
        /// to two digits, so a month select shows 01 to 12. If max is below min, the loop adds
        /// nothing and only the min option is written.
        /// </summary>
        private static string GetHtmlSelectBounded(string selectHtmlAttributeName, int min, int max, string classes)
        {
            // Start the select
            string s = "<select id=\"" + selectHtmlAttributeName + "\" name=\"" + selectHtmlAttributeName + "\" class=\"" + classes + "\" >";

            // populate the options
            s += string.Format("<option value=\"{0}\" selected>{1:00}</option>", min, min);
            for (int i = min + 1; i <= max; i++)
            {
                s += string.Format("<option value=\"{0}\">{1:00}</option>", i, i);
            }

            // close the <select>
            s += "</select>";

            return s;
        }

        /// <summary>
        /// Applies the posted change for one parameter row, identified by the wdeRecordId field
        /// that the client connector sends. An unparsable id returns before anything is changed or
        /// logged. Ids other than 1 and 4 change nothing but are still logged.
        /// </summary>
        private void ActionProcess()
        {
            string wdeRecordIdPOST = Request.Form.Get("wdeRecordId");
            var wdeRecordId = wdeRecordIdPOST.TryParse<int>(CultureInfo.InvariantCulture);

            if (!wdeRecordId.HasValue)
            {
                return;
            }

            var error = string.Empty;
            var decValue = Request.Form.Get("decValue");

            switch (wdeRecordId)
            {
                // TryParse receives the minimum and maximum synchronous registration periods and
                // the page culture; a null result leads to the generic error message.
                case 1:
                    // Registration interval
                    var newRegistrationInterval = decValue.TryParse(
                        GenericSettings.MinimumSynchronousRegistrationPeriod.Value, 
                        GenericSettings.MaximumSynchronousRegistrationPeriod.Value, 
                        CultureInfo);

                    if (newRegistrationInterval.HasValue)
                    {
                        GenericSettings.ArchiveControl.Value.RegistrationInterval = newRegistrationInterval.Value;
                        // The undersampling map of scheduled exports is reloaded right after the
                        // interval is assigned.
                        ScheduledDataExport.ReloadUndersamplingMap();

                        // The setting is read back. If it does not equal the requested value, the
                        // message reports the allowed minimum and maximum and the requested value,
                        // each formatted with RegistrationIntervalFormat.
                        if (GenericSettings.ArchiveControl.Value.RegistrationInterval != newRegistrationInterval.Value)
                        {
                            error = string.Format(
                                Translate(DictionaryConstants.INVALID_REGISTRATION_INTERVAL),
                                Common.Translation.TimeSpan(CultureInfo, GenericSettings.MinimumSynchronousRegistrationPeriod, RegistrationIntervalFormat),
                                Common.Translation.TimeSpan(CultureInfo, GenericSettings.MaximumSynchronousRegistrationPeriod, RegistrationIntervalFormat),
                                Common.Translation.TimeSpan(CultureInfo, newRegistrationInterval.Value, RegistrationIntervalFormat));
                        }
                    }
                    else
                    {
                        error = Translate(1277);
                    }

                    break;

                case 4:
                    // Default cutoff of one year before now. It is used when radioPeriod is
                    // neither custom nor quick, and it keeps the time of day of now.
                    var date = DateTime.Now.AddYears(-1);

                    // purge data
                    var radioPeriod = Request.Form.Get("radioPeriod");
                    switch (radioPeriod)
                    {
                        case "custom":
                            // year to date
                            var yearTo = Request.Form.Get("decYearTo");
                            var monthTo = Request.Form.Get("decMonthTo");
                            var dayOfMonthTo = Request.Form.Get("decDayOfMonthTo");

                            // Year, month and day come from separate selects that allow any day
                            // from 1 to 31 for any month, so a day past the end of the chosen
                            // month, such as 31 February, is moved back to that month's last day.
                            var yearToValue = Convert.ToInt32(yearTo);
                            var monthToValue = Convert.ToInt32(monthTo);
                            date = new DateTime(yearToValue, monthToValue, Math.Min(Convert.ToInt32(dayOfMonthTo), DateTime.DaysInMonth(yearToValue, monthToValue)));
                            break;

                        // The quick select's value is the ddMMyyyy integer built by
                        // GetOldestDataComboItems. Converting it to int drops a leading zero of
                        // the day, so days 1 to 9 arrive with seven digits and get the zero back
                        // here. The month zero is never leading, so it survives. Example: day 5 of
                        // month 03 gives "0503" plus the year, stored as "503" plus the year, and
                        // the padding restores "0503".
                        case "quick":
                            var decQuickSel = Request.Form.Get("decQuickSel");

                            // add missing zero in case of a single digit day/month:
                            if (decQuickSel.Length < 8)
                            {
                                decQuickSel = "0" + decQuickSel;
                            }

                            // parse
                            try
                            {
                                // The pattern is all digits, so the culture supplied by the null
                                // provider does not change the result. A custom or quick date is
                                // at midnight.
                                date = DateTime.ParseExact(decQuickSel, "ddMMyyyy", null);
                            }
                            catch (FormatException)
                            {
                            }

                            break;
                    }

                    // The cutoff passed to PurgeData is the day after the chosen date, at the same
                    // time of day as the chosen value.
                    ArchiveManager.PurgeData(date.AddDays(1));
                    break;
            }

            var loggedUser = this.User;

            // Logged for every handled id, even when an error was set. The interval is read from
            // the settings as they are now. Fill percentage, duration left and oldest data come
            // from the info that LoadData read before the change.
            UserAction.Instance.Trace(
                                                loggedUser,
                                                UserActivityLoggingType.I,
                                                UserActivityLoggingMessages.DataArchiveControlModifyAndSave,
                                                new ArchiveControlInfo(
                                                                        GenericSettings.ArchiveControl.Value.RegistrationInterval.ToString(),
                                                                        this._currentArchiveInfo.FilledPercentage.ToString("P1"),
                                                                        Common.Translation.TimeSpan(CultureInfo, this._currentArchiveInfo.DurationLeft, DurationLeftFormat),
                                                                        this._currentArchiveInfo.OldestData.ToString(CultureInfo.InvariantCulture)));

            if (string.IsNullOrEmpty(error))
            {
                // Response.Redirect with only a URL ends the current request, so the LoadData call
                // that follows ActionProcess in Page_Load completes only when an error keeps the
                // page.
                Response.Redirect("/Settings/Archive_View.aspx");
            }
            else
            {
                this.GeneralMessage1.Text = error;
            }
        }

        /// <summary>
        /// Maps each quick-purge option to a key: the target date written as ddMMyyyy and converted
        /// to int. The targets are one day, one week, one month and three months after baseDate,
        /// which Page_Load sets to the oldest archived data. ActionProcess parses the key back and
        /// restores a dropped leading zero.
        /// </summary>
        private Dictionary<int, string> GetOldestDataComboItems(DateTime baseDate)
        {
            var dictionnary = new Dictionary<int, string>
                                  {
                                      { Convert.ToInt32(baseDate.AddDays(1).ToString("ddMMyyyy")), Translate(30070) },
                                      { Convert.ToInt32(baseDate.AddDays(7).ToString("ddMMyyyy")), Translate(30071) },
                                      { Convert.ToInt32(baseDate.AddMonths(1).ToString("ddMMyyyy")), Translate(30072) },
                                      { Convert.ToInt32(baseDate.AddMonths(3).ToString("ddMMyyyy")), Translate(30073) }
                                  };
            return dictionnary;
        }

        private void LoadData()
        {
            // Gest the current archives info
            _currentArchiveInfo = ArchiveManager.CurrentInfo;
            _currentProjection = ArchiveManager.CurrentProjection;

            // One row per parameter. The wdeRecordId values 1 to 4 are the ids ActionProcess
            // switches on, and only rows 1 and 4 are editable. decValue holds the current figure
            // and decNewValue the projected figure; row 1 has no projection.
            _dataControlToRender = new List<ParameterDto>
                                       {
                                           new ParameterDto { wdeRecordId = 1, decName = Translate(30100), decValue = _currentArchiveInfo.RegistrationInterval.ToString(), decNewValue = string.Empty, IsEditable = true },
                                           new ParameterDto { wdeRecordId = 2, decName = Translate(30101), decValue = _currentArchiveInfo.FilledPercentage.ToString("P1"), decNewValue = _currentProjection.FilledPercentage.ToString("P1"), IsEditable = false },
                                           new ParameterDto { wdeRecordId = 3, decName = Translate(30102), decValue = Common.Translation.TimeSpan(CultureInfo, _currentArchiveInfo.DurationLeft, DurationLeftFormat), decNewValue = Common.Translation.TimeSpan(CultureInfo, _currentProjection.DurationLeft, DurationLeftFormat), IsEditable = false },
                                           new ParameterDto { wdeRecordId = 4, decName = Translate(30103), decValue = _currentArchiveInfo.OldestData.ToString(CultureInfo.DateTimeFormat.ShortDatePattern, CultureInfo), decNewValue = _currentProjection.OldestData.ToString(CultureInfo.DateTimeFormat.ShortDatePattern, CultureInfo), IsEditable = true }
                                       };
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Disable Edit button when data acquisition is running
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
            {
                ToolBar1.PageEditCommandsVisible = false;
                ToolBar1.EditPageWhenAcquisitionRunningVisible = true;
            }

            UC.PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);

            // Set for JSON request ( client server connector )
            GenericClientServerConnector1.RecordStruct = SanitizationHelper.Sanitize(
                                                         "{ recid:\"wdeRecordId\", value:\"decValue\", newValue:\"decNewValue\" , type:\"decType\", yearTo:\"decYearTo\", monthTo:\"decMonthTo\", dayOfMonthTo:\"decDayOfMonthTo\", quickSel:\"decQuickSel\" }");

            // A first load or a start/stop popup click only reads data. Any other postback counts
            // as a submitted change. LoadData runs first so that ActionProcess and its log entry
            // have current archive info, and again afterwards so the page shows the figures after
            // the change.
            if (!IsPostBack || popupStartStop.IsStartStopButtonClicked())
            {
                // Call loading of data ( List and Detail )
                LoadData();
            }
            else
            {
                // Form was sended, process POST values
                LoadData();
                ActionProcess();

                // Refresh the loaded data after updating
                LoadData();
            }

            // Labels are set after any processing, so they are present whether the page loads
            // fresh or stays after an error.
            SetLabels();

            // Display the list of archives
            this.litListContent.TextUnsanitized = this.RenderPageList(_dataControlToRender);

            // Display the current and new parameters details
            this.litDetailContent.TextUnsanitized = this.RenderPageDetail(_currentArchiveInfo.OldestData);
        }

        /// <summary>
        /// Fills one HTML template by position: {0} is the suggestion text, {1} the value label,
        /// {2} the "to" label, {3} and {4} the custom radio label and its selects, {5} and {6} the
        /// quick radio label and its select, and {7} the estimated purge label. The names decValue,
        /// radioPeriod, decYearTo, decMonthTo, decDayOfMonthTo and decQuickSel are the form keys
        /// that ActionProcess reads. Both detail tables start hidden and both radios start
        /// disabled.
        /// </summary>
        private string RenderPageDetail(DateTime oldestData)
        {
            var renderedPage = string.Format(
                                                CultureInfo,
                                                @"<table class=""tblSuggestText""><tbody>
                    <tr class=""inputtext""><th></th><td><label id=""idLblSuggest"">{0}</label></td></tr>
                  </tbody></table>

                  <table class=""tblDetailsText"" style=""display: none""><tbody>
                    <tr class=""inputtext""><th><label id=""idLblValue"">{1}</label></th><td class=""aligntext""><input id=""decValue"" type=""text"" name=""decValue"" /></td></tr>
                  </tbody></table>

                  <table class=""tblDetailsOptsTime"" style=""display: none""><tbody>
                    <tr>
                        <th><label id=""idLblTo"">{2}</label></th>
                        <td>
                            <table class=""optsgroup""><tbody>
                                <tr>
                                    <td><input id=""radioCustom"" class=""firestarter"" type=""radio"" value=""custom"" name=""radioPeriod"" disabled=""""/></td>
                                    <td class=""aligntext""><label>{3}<label/></td>
                                </tr>
                            </tbody></table>
                        </td>
                        <td>{4}</td>
                    </tr>
                    <tr>
                        <th><label></label></th>
                        <td>
                            <table class=""optsgroup""><tbody>
                                <tr>
                                    <td>
                                        <input id=""radioQuick"" class=""firestarter"" type=""radio"" value=""quick"" name=""radioPeriod"" disabled="""" />
                                    </td>
                                    <td class=""aligntext""><label>{5}<label/></td>
                                </tr>
                            </tbody></table>
                        </td>
                        <td>{6}</td>
                    </tr>
                    <tr>
                        <th><label id=""labelProjectionTitle"">{7}</label></th>
                        <td><label id=""labelProjection""/></td>
                    </tr>
				  </tbody></table>",
                SanitizationHelper.Sanitize(Translate(30227)),                                                   // Suggest
                                                SanitizationHelper.Sanitize(Translate(DictionaryConstants.VALUE)),                                                   // Value
                                                SanitizationHelper.Sanitize(Translate(DictionaryConstants.TO)),                                                      // To

                // "Custom" radio
                                                SanitizationHelper.Sanitize(Translate(DictionaryConstants.CUSTOM)),
                                                RenderTimeFrameCustomDetails(),

                // "Quick" radio
                                                SanitizationHelper.Sanitize(Translate(DictionaryConstants.QUICK)),
                                                RenderTimeFrameQuickDetails(oldestData),
                                                SanitizationHelper.Sanitize(Translate(DictionaryConstants.ESTIMATED_PURGED_DATA)));

            return renderedPage;
        }

        /// <summary>
        /// Writes one table row per parameter. Editable rows carry the whole row serialized to JSON
        /// in a hidden input and show the name as a link. Read-only rows show the name in bold and
        /// carry no hidden data.
        /// </summary>
        private string RenderPageList(IEnumerable<ParameterDto> parameterDtos)
        {
            var html = new StringBuilder();
            html.Append(
                        "<table id=\"tableArchiveControlList\"><thead><tr><th scope=\"col\"/><th scope=\"col\">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.NAME)) + "</th><th scope=\"col\">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.VALUE)) + "</th></tr></thead><tbody>");

            var jSSerializer = new JavaScriptSerializer();
            foreach (var parameterDto in parameterDtos)
            {
                // The serialized JSON is sanitized before it is placed in the value attribute,
                // because its quotes would otherwise end the attribute.
                var serializedParameterDto = jSSerializer.Serialize(parameterDto);

                if (parameterDto.IsEditable)
                {
                    // Record 4 leaves out the displayText class that the other editable rows get.
                    var clases = parameterDto.wdeRecordId == 4 ? string.Empty : " class=\"displayText\"";

                    html.Append(
                                "<tr class=\"\"><th><input type=\"hidden\" value=\"" + SanitizationHelper.Sanitize(serializedParameterDto) +
                                "\"></th><td" + clases + "><a class=\"defBehaviour\" href=\"#\">" +
                                SanitizationHelper.Sanitize(parameterDto.decName) + "</a></td><td>" +
                                SanitizationHelper.Sanitize(parameterDto.decValue) + "</td></tr>");
                }
                else
                {
                    html.Append(
                                "<tr class=\"\"><th></th><td><strong>" + SanitizationHelper.Sanitize(parameterDto.decName) +
                                "</strong></td><td>" + SanitizationHelper.Sanitize(parameterDto.decValue) + "</td></tr>");
                }
            }

            html.Append("</tbody></table>");

            return html.ToString();
        }

        /// <summary>
        /// Builds the custom cutoff as three selects: years from the oldest archived year to the
        /// current year, months 1 to 12, and days 1 to 31. Each select preselects its lowest value.
        /// A day past the end of the chosen month is clamped later, in ActionProcess.
        /// </summary>
        private string RenderTimeFrameCustomDetails()
        {
            var dateHeader = SanitizationHelper.Sanitize(Translate(DictionaryConstants.DATE)) + " (" +
                SanitizationHelper.Sanitize(Translate(DictionaryConstants.YEAR)) + "/" +
                SanitizationHelper.Sanitize(Translate(DictionaryConstants.MONTH)) + "/" +
                SanitizationHelper.Sanitize(Translate(DictionaryConstants.DAY)) + ")";

            var html = new StringBuilder();
            // The year range depends on _currentArchiveInfo, so LoadData must already have run.
            var sYear = GetHtmlSelectBounded("decYearTo", _currentArchiveInfo.OldestData.Year, DateTime.Now.Year, "firestarter selectsCustom");
            var sMonth = GetHtmlSelectBounded("decMonthTo", 1, 12, "firestarter selectsCustom");
            var sDay = GetHtmlSelectBounded("decDayOfMonthTo", 1, 31, "firestarter selectsCustom");

            html.Append("<table class=\"timefromto\"><tbody><tr><p>" + dateHeader + "</p><td>" + sYear + "</td><td>" + sMonth + "</td><td>" + sDay + "</td></tr></tbody></table>");

            return html.ToString();
        }

        /// <summary>
        /// The option keys are offsets from baseDate and are built by GetOldestDataComboItems.
        /// ActionProcess reads the chosen key from decQuickSel.
        /// </summary>
        private string RenderTimeFrameQuickDetails(DateTime baseDate)
        {
            var quickHeader = SanitizationHelper.Sanitize(Translate(DictionaryConstants.QUICK));
            var selectPeriod = GetHtmlSelect("decQuickSel", this.GetOldestDataComboItems(baseDate), "firestarter selectsQuick");

            return "<table class=\"timefromto\"><tbody><tr><td><label>" + quickHeader + ":</label>" + selectPeriod + "</td></tr></tbody></table>";
        }

        protected override void SetImages()
        {
        }

        /// <summary>
        /// Called by Page_Load after the data is loaded and any posted change has been processed.
        /// </summary>
        protected override void SetLabels()
        {
            listTitle.InnerText = Translate(30063);
            detailTitle.InnerText = Translate(DictionaryConstants.DETAILS);
            litArchiveBar.Text = Translate(DictionaryConstants.ESTIMATED_ARCHIVE_REDUCTION);
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));     // Configuration
            PageTitle1.AddLevel(Translate(30065));      // Archive
            PageTitle1.AddLevel(Translate(30063));      // Archive control
        }

        #endregion Methods...

        #region Properties...
        /// <summary>
        /// The page reports the constant 10 as its business function id.
        /// </summary>
        protected override int BusinessFunctionId
        {
            get
            {
                return 10;
            }
        }
        #endregion Properties...
    }
}
