/*
 * Archive settings page, and also the endpoint for the purge-size estimate. Page_Load first lets
 * HandleRix answer requests that carry "exec"; HandleRix always ends the response once it handles
 * one. Otherwise the page loads the archive control settings, configures the client-server
 * connector's field map and, on postback, applies the edit through ActionProcess. ActionProcess
 * posts to an endpoint chosen by the record id, then redirects to Archive_View.aspx on success or
 * shows the returned error message. The page then renders the parameter list and a detail editor
 * whose form field names (decValue, radioPeriod, decYearTo, decMonthTo, decDayOfMonthTo,
 * decQuickSel) are exactly the ones ActionProcess reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.UI.WebControls;
using Dalvato.Go.Constants;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto;
using static System.SanitizationHelper;
using System.Web.Script.Serialization;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Archive_Control : WebPage
    {
        /// <summary>
        /// Dictionary text ids passed to Translate for labels that have no DictionaryConstants
        /// entry.
        /// </summary>
        private const short ArchiveSummaryTextId = 30063;
        private const short ArchiveTextId = 30065;
        private const short NowOneDayAgoTextId = 30070;
        private const short NowOneWeekAgoTextId = 30071;
        private const short NowOneMonthAgoTextId = 30072;
        private const short NowThreeMonthsAgoTextId = 30073;
        private const short DetailsSuggestionsTextId = 30227;

        public override string RouteId
        {
            get
            {
                return "archive-settings";
            }
        }

        protected override int BusinessFunctionId
        {
            get
            {
                return 10;
            }
        }

        /// <summary>
        /// Returns at once when no "exec" value is present in the request, so normal page rendering
        /// continues. Any request that carries "exec" ends here with a plain-text body. The body is
        /// an estimate when the form value is "update", and a single-quoted error object otherwise,
        /// including when "exec" came from somewhere other than the form.
        /// </summary>
        protected void HandleRix()
        {
            if (string.IsNullOrEmpty(Request["exec"]))
            {
                return;
            }
            //RIX to update estimation
            if (Request.Form["exec"] == "update")
            {
                // Missing fields become empty strings, which int.Parse rejects, so the catch below
                // answers with an empty body.
                string day = Request.Form["day"] ?? string.Empty;
                string month = Request.Form["month"] ?? string.Empty;
                string year = Request.Form["year"] ?? string.Empty;
                try
                {
                    int dayToParse = int.Parse(day);
                    int monthToParse = int.Parse(month);
                    int yearToParse = int.Parse(year);

                    EstimatedReductionRequestDto requestDto = new EstimatedReductionRequestDto()
                    {
                        Day = dayToParse,
                        Month = monthToParse,
                        Year = yearToParse
                    };
                    // For example, day 15, month 3 and year 2024 are sent as the request DTO. A
                    // result with BytesText "12 MB" and PercentText "8%" is written back as "12 MB
                    // (8%)".
                    Dto<EstimatedReductionResponseDto> response1 = Get<Dto<EstimatedReductionResponseDto>, EstimatedReductionRequestDto>(requestDto, "settings-archive", "control", "estimated-reduction").Data;
                    EstimatedReductionResponseDto result = response1.Result;
                    var projection = $"{result.BytesText} ({result.PercentText})";
                    Response.Write(projection);
                }
                catch
                {
                    Response.Write(string.Empty);
                }
            }
            else
            {
                Response.Write($"{{'error': true}}");
            }

            // Ending the response keeps the page's HTML from being appended after the estimate
            // text.
            Response.End();
        }

        /// <summary>
        /// Applies one edited parameter from the posted form. A missing or non-numeric wdeRecordId
        /// returns without redirecting, so the page simply re-renders. Record ids other than 1, 4
        /// and 5 match no case, leave message empty and therefore redirect without posting
        /// anything.
        /// </summary>
        private void ActionProcess()
        {
            int recordIdParsed;
            if (!int.TryParse(Request.Form.Get("wdeRecordId"), out recordIdParsed))
            {
                return;
            }

            string message = string.Empty;
            // decValue is the text the user typed in the detail editor. It is posted unchanged to
            // the registration-interval and variation-aggregation-interval endpoints.
            string action = Request.Form.Get("decValue");

            switch (recordIdParsed)
            {
                case 1: // Registration interval
                    Dto<string> error1 = Post<string, string>(action, "settings-archive", "control", "registration-interval").Data;
                    if (error1.IsError)
                    {
                        message = error1.Message;
                    }
                    break;

                case 4: // Purge data
                    // One year before now is the fallback date. It stays in place when the quick
                    // value fails to parse, and when radioPeriod is neither "custom" nor "quick".
                    DateTime selectedDate = DateTime.Now.AddYears(-1);
                    string radioState = Request.Form.Get("radioPeriod");
                    switch (radioState)
                    {
                        case "custom":
                            var yearSelected = Request.Form.Get("decYearTo");
                            var monthSelected = Request.Form.Get("decMonthTo");
                            var daySelected = Request.Form.Get("decDayOfMonthTo");
                            // Convert.ToInt32 returns 0 for null, and DateTime rejects day 0. A day
                            // past the end of the chosen month, such as 31 February, is moved back to
                            // that month's last day.
                            var yearValue = Convert.ToInt32(yearSelected);
                            // The day select always offers 1 to 31, so the clamp below is what
                            // makes a value such as 31 for April valid.
                            var monthValue = Convert.ToInt32(monthSelected);
                            selectedDate = new DateTime(yearValue, monthValue,
                                Math.Min(Convert.ToInt32(daySelected), DateTime.DaysInMonth(yearValue, monthValue)));
                            break;
                        case "quick":
                            var quickSelected = Request.Form.Get("decQuickSel");
                            // Quick option values are ddMMyyyy dates stored as integers, which
                            // drops a leading zero. For example, 5 March 2024 is posted as 5032024
                            // (seven digits), and padding restores "05032024" for ParseExact.
                            if (quickSelected.Length < 8)
                            {
                                quickSelected = "0" + quickSelected;
                            }

                            try
                            {
                                selectedDate = DateTime.ParseExact(quickSelected, "ddMMyyyy", null);
                            }
                            catch (FormatException)
                            {
                                // Do nothing, it remains one year before
                            }

                            break;
                    }

                    // Without a radioPeriod value no purge request is sent at all. Any other
                    // non-null value purges up to selectedDate.
                    if (radioState != null)
                    {
                        // The purge result is discarded, so message stays empty and the success
                        // redirect follows.
                        _ = Post<DateTime, string>(selectedDate, "settings-archive", "control", "purge-data").Data;
                    }

                    break;

                case 5: // Variation aggregation interval
                    Dto<string> error3 = Post<string, string>(action, "settings-archive", "control", "variation-aggregation-interval").Data;
                    if (error3.IsError)
                    {
                        message = error3.Message;
                    }
                    break;
            }

            // Response.Redirect with a single argument ends the response. Code after ActionProcess
            // in Page_Load therefore runs only when an error message is being shown.
            if (string.IsNullOrEmpty(message))
            {
                Response.Redirect("/Settings/Archive_View.aspx");
            }
            else
            {
                GeneralMessage1.Text = message;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            HandleRix();

            // These settings are loaded before the postback check so that they are available on a
            // first visit. A postback that stays on the page replaces them with fresh values
            // below.
            var response = Get<Dto<SettingsArchiveControlDto>>("settings-archive", "control").Data;

            // HTML-encoded JSON that maps the connector's keys to the form field names this page
            // reads on postback, such as wdeRecordId, decValue and the date selects.
            GenericClientServerConnector1.RecordStruct =
                this.Context.Server.HtmlEncode("{ \"recid\":\"wdeRecordId\", \"value\":\"decValue\", \"newValue\":\"decNewValue\" , \"type\":\"decType\", \"yearTo\":\"decYearTo\", \"monthTo\":\"decMonthTo\", \"dayOfMonthTo\":\"decDayOfMonthTo\", \"quickSel\":\"decQuickSel\" }");

            if (IsPostBack)
            {
                ActionProcess();
                // Reloads after the edit so the list reflects any change the endpoint applied
                // before it reported its error.
                response = Get<Dto<SettingsArchiveControlDto>>("settings-archive", "control").Data;
            }

            SetLabels();
            litListContent.Text = RenderPageList(response.Result.DataControl);
            litDetailContent.Text = RenderPageDetail(response.Result.CurrentArchiveOldestData);
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            listTitle.InnerText = Translate(ArchiveSummaryTextId);
            detailTitle.InnerText = Translate(DictionaryConstants.DETAILS);
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(ArchiveTextId));
            PageTitle1.AddLevel(Translate(ArchiveSummaryTextId));
        }

        /// <summary>
        /// Emits a select whose option values are the dictionary keys and whose texts are the
        /// dictionary values. No option is marked selected, so the browser shows the first one.
        /// </summary>
        public static string GetHtmlSelect(string selectHtmlName, IEnumerable<KeyValuePair<int, string>> items, string classes)
        {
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
        /// Keys are dates after baseDate formatted as ddMMyyyy and converted to int. For example, a
        /// baseDate of 4 March 2024 plus one day gives "05032024", which becomes 5032024;
        /// ActionProcess pads the lost zero back. The four offsets always produce distinct dates,
        /// so the initializer never adds a duplicate key.
        /// </summary>
        private Dictionary<int, string> GetOldestDataComboItems(DateTime baseDate)
        {
            return new Dictionary<int, string>()
                {
                    {Convert.ToInt32(baseDate.AddDays(1).ToString("ddMMyyyy")), this.Translate(NowOneDayAgoTextId)},
                    {Convert.ToInt32(baseDate.AddDays(7).ToString("ddMMyyyy")), Translate(NowOneWeekAgoTextId)},
                    {Convert.ToInt32(baseDate.AddMonths(1).ToString("ddMMyyyy")), Translate(NowOneMonthAgoTextId)},
                    {Convert.ToInt32(baseDate.AddMonths(3).ToString("ddMMyyyy")), Translate(NowThreeMonthsAgoTextId)}
                };
        }

        /// <summary>
        /// Emits options from min to max with min preselected and texts padded to two digits. For
        /// example, 1 to 12 shows "01" to "12" with values 1 to 12. If max is below min, only the
        /// min option is produced.
        /// </summary>
        private static string GetHtmlSelectBounded(string selectHtmlAttributeName, int min, int max, string classes)
        {
            StringBuilder cmb = new StringBuilder("");
            cmb.Append($"<select id=\"{selectHtmlAttributeName}\" name=\"{selectHtmlAttributeName}\" class=\"{classes}\" >");
            cmb.Append($"<option value=\"{min}\" selected>{min:00}</option>");
            for (int i = min + 1; i <= max; i++)
            {
                cmb.Append($"<option value=\"{i}\">{i:00}</option>");
            }

            cmb.Append("</select>");

            return cmb.ToString();
        }

        /// <summary>
        /// Three tables are produced: a visible suggestion text, a hidden value input, and a hidden
        /// purge-date editor whose radio buttons start disabled. The input and control names are
        /// the form fields ActionProcess reads, and the empty labelProjection label is the spot
        /// reserved for the estimated purge size.
        /// </summary>
        private string RenderPageDetail(DateTime oldestData)
        {
            var html = new StringBuilder();

            html.Append("<table class=\"tblSuggestText\">\r\n" +
                        "    <tbody>\r\n" +
                        "        <tr class=\"inputtext\">\r\n" +
                        "            <th></th>\r\n" +
                        $"            <td><label id=\"idLblSuggest\">{Sanitize(Translate(DetailsSuggestionsTextId))}</label></td>\r\n" +
                        "        </tr>\r\n" +
                        "    </tbody>\r\n" +
                        "</table>\r\n" +
                        "\r\n" +
                        "<table class=\"tblDetailsText\" style=\"display: none\">\r\n" +
                        "    <tbody>\r\n" +
                        "        <tr class=\"inputtext\">\r\n" +
                        $"            <th><label id=\"idLblValue\">{Sanitize(Translate(DictionaryConstants.VALUE))}</label></th>\r\n" +
                        "            <td class=\"aligntext\"><input id=\"decValue\" type=\"text\" name=\"decValue\" /></td>\r\n" +
                        "        </tr>\r\n" +
                        "    </tbody>\r\n" +
                        "</table>\r\n" +
                        "\r\n" +
                        "<table class=\"tblDetailsOptsTime\" style=\"display: none\">\r\n" +
                        "    <tbody>\r\n" +
                        "        <tr>\r\n" +
                        $"            <th><label id=\"idLblTo\">{Sanitize(Translate(DictionaryConstants.TO))}</label></th>\r\n" +
                        "            <td>\r\n" +
                        "                <table class=\"optsgroup\"><tbody>\r\n" +
                        "                    <tr>\r\n" +
                        "                        <td><input id=\"radioCustom\" class=\"firestarter\" type=\"radio\" value=\"custom\" name=\"radioPeriod\" disabled=\"\"/></td>\r\n" +
                        $"                        <td class=\"aligntext\"><label>{Sanitize(Translate(DictionaryConstants.CUSTOM))}<label/></td>\r\n" +
                        "                    </tr>\r\n" +
                        "                </tbody></table>\r\n" +
                        "            </td>\r\n" +
                        $"            <td>{RenderTimeFrameCustomDetails(oldestData)}</td>\r\n" +
                        "        </tr>\r\n" +
                        "        <tr>\r\n" +
                        "            <th><label></label></th>\r\n" +
                        "            <td>\r\n" +
                        "                <table class=\"optsgroup\"><tbody>\r\n" +
                        "                    <tr>\r\n" +
                        "                        <td><input id=\"radioQuick\" class=\"firestarter\" type=\"radio\" value=\"quick\" name=\"radioPeriod\" disabled=\"\" /></td>\r\n" +
                        $"                        <td class=\"aligntext\"><label>{Sanitize(Translate(DictionaryConstants.QUICK))}<label/></td>\r\n" +
                        "                    </tr>\r\n" +
                        "                </tbody></table>\r\n" +
                        "            </td>\r\n" +
                        $"            <td>{RenderTimeFrameQuickDetails(oldestData)}</td>\r\n" +
                        "        </tr>\r\n" +
                        "        <tr>\r\n" +
                        $"            <th><label id=\"labelProjectionTitle\">{Sanitize(Translate(DictionaryConstants.ESTIMATED_PURGED_DATA))}</label></th>\r\n" +
                        "            <td><label id=\"labelProjection\"/></td>\r\n" +
                        "        </tr>\r\n" +
                        "    </tbody>\r\n" +
                        "</table>");

            return html.ToString();
        }

        /// <summary>
        /// Copies each parameter into a ParameterDto whose member names match the form field names.
        /// Editable rows carry that object serialized as JSON in a sanitized hidden input, next to
        /// a link with the name. Read-only rows show the name in bold and have no hidden data.
        /// </summary>
        private string RenderPageList(IEnumerable<SettingsArchiveParameterDto> dtoItems)
        {
            var items = dtoItems.Select(x => new ParameterDto
            {
                decName = x.Name,
                wdeRecordId = x.RecordId,
                decValue = x.Value,
                decNewValue = x.NewValue,
                IsEditable = x.IsEditable
            }).ToList();
            var html = new StringBuilder();

            html.Append("<table id=\"tableArchiveControlList\">\r\n" +
                        "   <thead>\r\n" +
                        "       <tr>\r\n" +
                        "           <th scope=\"col\"/>\r\n" +
                        $"           <th scope=\"col\">{Sanitize(Translate(DictionaryConstants.NAME))}</th>\r\n" +
                        $"           <th scope=\"col\">{Sanitize(Translate(DictionaryConstants.VALUE))}</th>\r\n" +
                        "       </tr>\r\n" +
                        "   </thead>\r\n" +
                        "   <tbody>");

            var js = new JavaScriptSerializer();

            foreach (var item in items)
            {
                var serializedParameter = js.Serialize(item);

                if (item.IsEditable)
                {
                    // Record 4 is the purge-data case in ActionProcess, and its name cell is the
                    // only editable one rendered without the displayText class.
                    var displayTextClass = item.wdeRecordId != 4 ? " class=\"displayText\"" : "";

                    html.Append("<tr class=\"\">\r\n" +
                                $"   <th><input type=\"hidden\" value=\"{Sanitize(serializedParameter)}\"></th>\r\n" +
                                $"   <td{displayTextClass}><a class=\"defBehaviour\" href=\"#\">{Sanitize(item.decName)}</a></td>\r\n" +
                                $"   <td>{Sanitize(item.decValue)}</td>\r\n" +
                                "</tr>");
                }
                else
                {
                    html.Append("<tr class=\"\">\r\n" +
                                "   <th></th>\r\n" +
                                $"   <td><strong>{Sanitize(item.decName)}</strong></td>\r\n" +
                                $"   <td>{Sanitize(item.decValue)}</td>\r\n" +
                                "</tr>");
                }
            }

            html.Append("</tbody></table>");

            return html.ToString();
        }

        /// <summary>
        /// The year select runs from the year of the oldest archived data up to the current year.
        /// The day select is fixed at 1 to 31 for every month, and ActionProcess clamps the day to
        /// the month's length.
        /// </summary>
        private string RenderTimeFrameCustomDetails(DateTime currentArchiveInfoOldestData)
        {
            var timeSelectorLabel = Translate(DictionaryConstants.DATE) + " (" + Translate(DictionaryConstants.YEAR) + "/" +
                                    Translate(DictionaryConstants.MONTH) + "/" + Translate(DictionaryConstants.DAY) + ")";
            var commboYear = GetHtmlSelectBounded("decYearTo", currentArchiveInfoOldestData.Year, DateTime.Now.Year, "firestarter selectsCustom");
            var timeSelectMonth = GetHtmlSelectBounded("decMonthTo", 1, 12, "firestarter selectsCustom");
            var timeSelectDay = GetHtmlSelectBounded("decDayOfMonthTo", 1, 31, "firestarter selectsCustom");

            var html = $@"<table class=""timefromto""><tbody>
   <tr>
       <p>{timeSelectorLabel}</p>
       <td>{commboYear}</td>
       <td>{timeSelectMonth}</td>
       <td>{timeSelectDay}</td></tr>
</tbody></table>";
            return html;
        }

        /// <summary>
        /// Builds the quick-choice select from dates one day, one week, one month and three months
        /// after the oldest archived data.
        /// </summary>
        private string RenderTimeFrameQuickDetails(DateTime baseDate)
        {
            var cmb = GetHtmlSelect("decQuickSel", GetOldestDataComboItems(baseDate), "firestarter selectsQuick");

            var html = $@"<table class=""timefromto""><tbody>
   <tr>
       <td>
           <label>{Translate(DictionaryConstants.QUICK)}:</label>{cmb}
        </td>
   </tr>
</tbody></table>";
            return html;
        }
    }
}
