/*
 * Serves a settings page that lists alarm time frames in a grid and edits one of them. Page_Load
 * first answers any asynchronous "query" request, then loads the list, fills the dropdowns and
 * builds the time and day selects as raw HTML. On postback, ActionProcess posts a delete or a
 * save, and the grid is rebound to the list returned on success. On failure,
 * GenericClientServerConnector1 gets the record id, action, result type and, for saves, the
 * submitted data. The form field names (cName, cType, cFromTimeH, wFromDayWeek, mFromDayMonth and
 * so on) are shared by the generated selects, ReadPostedData, the RecordStruct mapping and
 * SerializableTimeFrame, so renaming one means renaming all of them.
 */
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Alarms;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Alarms_Timeframes : WebPage
    {
        public override string RouteId => "alarms-settings";

        protected override int BusinessFunctionId => 0;

        protected override void SetImages()
        {

        }

        /// <summary>
        /// Runs at the end of every Page_Load. The InnerText assignments are HTML-encoded by
        /// ASP.NET, while the header, label and message texts go through SanitizationHelper. The
        /// "*" after the name label matches CheckData, where the name is the only required field.
        /// </summary>
        protected override void SetLabels()
        {
            GroupsListTitle.InnerText = Translate(DictionaryConstants.TIME_INTERVALS);
            colGroupName.HeaderText = SanitizationHelper.Sanitize(Translate(DictionaryConstants.NAME));
            colGroupDescription.HeaderText = SanitizationHelper.Sanitize(Translate((short)71, 0));
            GroupDetailsTitle.InnerText = Translate(DictionaryConstants.DETAILS);
            lblName.Label = SanitizationHelper.Sanitize(Translate(DictionaryConstants.NAME)) + @"*";
            lblType.Label = SanitizationHelper.Sanitize(Translate(DictionaryConstants.TYPE)) + @":";
            gGridTimeframes.EmptyDataMessage = SanitizationHelper.Sanitize(Translate((short)1158));
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.ALARMS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.TIME_INTERVALS));
        }

        /// <summary>
        /// Only the name is checked. ReadPostedData trims it first, so a name of "   " becomes ""
        /// and fails here.
        /// </summary>
        private static bool CheckData(AlarmTimeFrameDto data)
        {
            return !string.IsNullOrEmpty(data.Name);
        }

        /// <summary>
        /// Used as the grid row transformer by LoadData. The type is converted to a short and then
        /// to a string, so Type 2 becomes "2", which matches the option values from
        /// PopulateTypeDDL. A null Name is passed through as null.
        /// </summary>
        private static object SendingTimeFrameToSerialize(object o)
        {
            var ta = (AlarmTimeFrameDto)o;
            return new SerializableTimeFrame
            {
                wdeRecordId = ta.Id,
                cName = ta.Name,
                cType = Convert.ToInt16(ta.Type).ToString(),
                cFromTimeH = ta.FromTimeH,
                cFromTimeM = ta.FromTimeM,
                cToTimeH = ta.ToTimeH,
                cToTimeM = ta.ToTimeM,
                cContinuous = ta.IsContinuous,
                wFromDayWeek = ta.FromDayWeek,
                wToDayWeek = ta.ToDayWeek,
                mFromDayMonth = ta.FromDayMonth,
                mToDayMonth = ta.ToDayMonth
            };
        }

        /// <summary>
        /// Builds the same shape as SendingTimeFrameToSerialize, but maps a null Name to "".
        /// ActionProcess uses it to send the posted values back after a failed validation or save.
        /// </summary>
        private static object TimeFrameToSerialize(object o)
        {
            var ta = (AlarmTimeFrameDto)o;
            return new SerializableTimeFrame
            {
                wdeRecordId = ta.Id,
                cName = ta.Name ?? string.Empty,
                cType = Convert.ToInt16(ta.Type).ToString(),
                cFromTimeH = ta.FromTimeH,
                cFromTimeM = ta.FromTimeM,
                cToTimeH = ta.ToTimeH,
                cToTimeM = ta.ToTimeM,
                wFromDayWeek = ta.FromDayWeek,
                wToDayWeek = ta.ToDayWeek,
                mFromDayMonth = ta.FromDayMonth,
                mToDayMonth = ta.ToDayMonth,
                cContinuous = ta.IsContinuous
            };
        }

        /// <summary>
        /// Result contract: a fresh list from the backend on success, an empty list when
        /// wdeRecordId does not parse as an int (Page_Load then binds that empty list), and null on
        /// failure or on any action other than "deleting" or "saving". On null the caller keeps the
        /// list it loaded before.
        /// </summary>
        private List<AlarmTimeFrameDto> ActionProcess()
        {
            var action = Request.Form.Get("wdeUserAction");
            var newTimeframe = new AlarmTimeFrameDto();
            if (!int.TryParse(Request.Form.Get("wdeRecordId").ToString(), out var id))
                return new List<AlarmTimeFrameDto>();
            newTimeframe.Id = id;

            switch (action)
            {
                case "deleting":
                    // Only the Id is filled for a delete. On error no submitted data is attached,
                    // and the error is reported with the "saving" action and ErrorOnSave.
                    var outcome = Post<AlarmTimeFrameDto, List<AlarmTimeFrameDto>>(newTimeframe, "settings-alarms", "timeframes", "delete");
                    if (!outcome.Data.IsError)
                        return outcome.Data.Result;
                    GeneralMessage1.Text = outcome.Data.Message;
                    GenericClientServerConnector1.RecordId = id.ToString();
                    GenericClientServerConnector1.UserAction = "saving";
                    GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
                    break;

                case "saving":
                    // Fills the same object that already carries the parsed Id.
                    newTimeframe = ReadPostedData(newTimeframe);
                    if (!CheckData(newTimeframe))
                    {
                        GeneralMessage1.Text = DictionaryConstants.MandatoryDataIsMissing[SessionHelper.CultureInfo];
                        GenericClientServerConnector1.RecordId = id.ToString();
                        GenericClientServerConnector1.UserAction = "saving";
                        GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnValidate;
                        // Sends the typed values back so the client can refill the form instead of
                        // losing the input.
                        GenericClientServerConnector1.UserActionResultSubmittedData = TimeFrameToSerialize(newTimeframe);
                        break;
                    }
                    var clientOutcome = Post<AlarmTimeFrameDto, List<AlarmTimeFrameDto>>(newTimeframe, "settings-alarms", "timeframes");
                    // Set before the error check, so the connector gets the record id on both the
                    // success and the failure path.
                    GenericClientServerConnector1.RecordId = newTimeframe.Id.ToString();
                    if (!clientOutcome.Data.IsError)
                        return clientOutcome.Data.Result;
                    GeneralMessage1.Text = clientOutcome.Data.Message;
                    GenericClientServerConnector1.UserAction = "saving";
                    GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
                    GenericClientServerConnector1.UserActionResultSubmittedData = TimeFrameToSerialize(newTimeframe);
                    break;
            }
            // Tells Page_Load to keep the list from its initial Get.
            return null;
        }

        /// <summary>
        /// Builds the time and day pickers as one HTML string and assigns it to ltdo.Label. The
        /// select names must stay equal to the keys read in ReadPostedData and listed in the
        /// RecordStruct mapping. The fromTime and toTime divs each hold an hour and a minute
        /// select. They are followed by two symbol panels, the two weekday selects and the two
        /// day-of-month selects.
        /// </summary>
        private void BuildTimerTable()
        {
            var html = new StringBuilder();

            html.Append("<div class=\"timePanel\">");
            html.Append("<div id=\"fromTime\">");
            CreateHourDDL("cFromTimeH", html);
            CreateMinutesDDL("cFromTimeM", html);
            html.Append("</div>");
            html.Append("<div id=\"toTime\">");
            CreateHourDDL("cToTimeH", html);
            CreateMinutesDDL("cToTimeM", html);
            html.Append("</div>");
            html.Append("<div id=\"panelSymbol0\" class=\"timePosition01\">");
            html.Append("<span id=\"Symbol0A\">></span>");
            html.Append("<span id=\"Symbol0B\">@</span>");
            html.Append("</div>");
            html.Append("<div id=\"panelSymbol1\" class=\"timePosition11\">");
            html.Append("<span id=\"Symbol1A\">></span>");
            html.Append("<span id=\"Symbol1B\">@</span>");
            html.Append("</div>");
            CreateDaysWeekDDL("wFromDayWeek", html);
            CreateDaysWeekDDL("wToDayWeek", html);
            CreateDaysMonthDDL("mFromDayMonth", html);
            CreateDaysMonthDDL("mToDayMonth", html);
            html.Append("</div>");

            ltdo.Label = html.ToString();
        }

        /// <summary>
        /// Gives 31 options for every month. The value is unpadded and the text is zero-padded: i =
        /// 5 gives value "5" and text "05".
        /// </summary>
        private void CreateDaysMonthDDL(string controlName, StringBuilder html)
        {
            html.AppendFormat("<select id=\"{0}\" name=\"{0}\">", controlName); //Month
            for (var i = 1; i <= 31; i++)
            {
                html.AppendFormat("<option value=\"{0}\">{1}</option>", i, i.ToString().PadLeft(2, '0'));
            }
            html.Append("</select>");
        }

        /// <summary>
        /// Values 0 to 6 carry translated day names. The value is what ReadPostedData later parses
        /// with Convert.ToInt16.
        /// </summary>
        private void CreateDaysWeekDDL(string controlName, StringBuilder html)
        {
            html.AppendFormat("<select id=\"{0}\" name=\"{0}\">", controlName);
            html.AppendFormat("<option value=\"{0}\">{1}</option>", 0, Translate((short)12, 0));
            html.AppendFormat("<option value=\"{0}\">{1}</option>", 1, Translate((short)13, 0));
            html.AppendFormat("<option value=\"{0}\">{1}</option>", 2, Translate((short)14, 0));
            html.AppendFormat("<option value=\"{0}\">{1}</option>", 3, Translate((short)15, 0));
            html.AppendFormat("<option value=\"{0}\">{1}</option>", 4, Translate((short)16, 0));
            html.AppendFormat("<option value=\"{0}\">{1}</option>", 5, Translate((short)17, 0));
            html.AppendFormat("<option value=\"{0}\">{1}</option>", 6, Translate((short)18, 0));
            html.Append("</select>");
        }

        /// <summary>
        /// 24 options, 0 to 23, with the same padding rule: value "7", text "07".
        /// </summary>
        private void CreateHourDDL(string controlName, StringBuilder html)
        {
            html.AppendFormat("<select id=\"{0}\" name=\"{0}\" >", controlName); //Hours
            for (var i = 00; i <= 23; i++)
            {
                html.AppendFormat("<option value=\"{0}\">{1}</option>", i, i.ToString().PadLeft(2, '0'));
            }
            html.Append("</select>");
        }

        private void CreateMinutesDDL(string controlName, StringBuilder html)
        {
            html.AppendFormat("<select id=\"{0}\" name=\"{0}\">", controlName); //Minutes
            // Steps by 5, giving 12 options: 0, 5, … 55. A minute that is not a multiple of 5 has
            // no matching option.
            for (var i = 00; i <= 55; i = i + 5)
            {
                html.AppendFormat("<option value=\"{0}\">{1}</option>", i, i.ToString().PadLeft(2, '0'));
            }
            html.Append("</select>");
        }

        /// <summary>
        /// Runs first in Page_Load. The early return checks Request["query"], which searches the
        /// query string, form, cookies and server variables. The switch reads only Request.Form, so
        /// a value that is not "timeframe" or "categoryId" does nothing.
        /// </summary>
        private void HandleRix()
        {
            if (string.IsNullOrEmpty(Request["query"]))
                return;
            var response = "";
            switch (Request.Form["query"])
            {
                case "timeframe":
                    // Convert.ToInt16 returns 0 for a missing (null) field and throws
                    // FormatException for non-numeric text. This holds for every numeric field
                    // read here.
                    var type = Convert.ToInt16(Request.Form.Get("type"));
                    var isContinuous = Convert.ToInt16(Request.Form.Get("continuous"));
                    var fromTimeH = Request.Form["fromTimeH"];
                    var fromTimeM = Request.Form["fromTimeM"];
                    var toTimeH = Request.Form["toTimeH"];
                    var toTimeM = Request.Form["toTimeM"];
                    var fromDayWeek = Convert.ToInt16(Request.Form.Get("fromDayWeek"));
                    var toDayWeek = Convert.ToInt16(Request.Form.Get("toDayWeek"));
                    var fromDayMonth = Convert.ToInt16(Request.Form.Get("fromDayMonth"));
                    var toDayMonth = Convert.ToInt16(Request.Form.Get("toDayMonth"));
                    var dto = new AlarmTimeFrameDto
                    {
                        Type = type,
                        IsContinuous = isContinuous,
                        FromTimeH = fromTimeH,
                        FromTimeM = fromTimeM,
                        ToTimeH = toTimeH,
                        ToTimeM = toTimeM,
                        FromDayWeek = fromDayWeek,
                        ToDayWeek = toDayWeek,
                        FromDayMonth = fromDayMonth,
                        ToDayMonth = toDayMonth
                    };
                    RemoteInvocation<AlarmTimeFrameDto>("settings-alarms", "timeframes", dto, "invocation", "timeframe");
                    break;

                case "categoryId":
                    var categoryId = Convert.ToInt32(Request.Form.Get("id"));
                    RemoteInvocation<int>("settings-alarms", "timeframes", categoryId, "invocation", "category");
                    break;
            }

            Response.Write(response);
        }

        /// <summary>
        /// Replaces both the transformer and the list each time it is called. On postback it runs
        /// twice, the second time with the list from ActionProcess when that list is not null.
        /// </summary>
        private void LoadData(List<AlarmTimeFrameDto> timeframes)
        {
            gGridTimeframes.Transformer = SendingTimeFrameToSerialize;
            gGridTimeframes.ObjectList = timeframes.Cast<object>().ToList();
        }

        /// <summary>
        /// The values are strings: "0" is continuous, "1" is periodic. ReadPostedData parses the
        /// posted value into IsContinuous.
        /// </summary>
        private void PopulateContinuousDDL()
        {
            List<object> objects = new List<object>
                {
                    new GenericObject("0", SanitizationHelper.Sanitize(Translate(DictionaryConstants.CONTINUOUS))),
                    new GenericObject("1", SanitizationHelper.Sanitize(Translate(DictionaryConstants.PERIODIC))),
                };
            cContinuous.AvailableList = objects;
        }

        /// <summary>
        /// Option values 1, 2 and 3 become the short Type in ReadPostedData, and
        /// SendingTimeFrameToSerialize turns them back into the same strings.
        /// </summary>
        private void PopulateTypeDDL()
        {
            List<object> objects = new List<object>
                {
                    new GenericObject("1", Translate(DictionaryConstants.DAILY)),
                    new GenericObject("2", Translate(DictionaryConstants.WEEKLY)),
                    new GenericObject("3", Translate((short)800))
                };
            cType.AvailableList = objects;
        }

        /// <summary>
        /// The times stay as the raw posted strings. The numeric fields go through Convert.ToInt16,
        /// so a missing field gives 0 and non-numeric text throws. A missing name becomes "" before
        /// trimming, so CheckData never sees null.
        /// </summary>
        private AlarmTimeFrameDto ReadPostedData(AlarmTimeFrameDto postedTimeframe)
        {
            postedTimeframe.Name = (Request.Form.Get("cName") ?? "").Trim();
            postedTimeframe.FromTimeH = Request.Form.Get("cFromTimeH");
            postedTimeframe.FromTimeM = Request.Form.Get("cFromTimeM");
            postedTimeframe.ToTimeH = Request.Form.Get("cToTimeH");
            postedTimeframe.ToTimeM = Request.Form.Get("cToTimeM");
            postedTimeframe.FromDayWeek = Convert.ToInt16(Request.Form.Get("wFromDayWeek"));
            postedTimeframe.ToDayWeek = Convert.ToInt16(Request.Form.Get("wToDayWeek"));
            postedTimeframe.FromDayMonth = Convert.ToInt16(Request.Form.Get("mFromDayMonth"));
            postedTimeframe.ToDayMonth = Convert.ToInt16(Request.Form.Get("mToDayMonth"));
            postedTimeframe.IsContinuous = Convert.ToInt16(Request.Form.Get("cContinuous"));
            postedTimeframe.Type = Convert.ToInt16(Request.Form.Get("cType"));
            return postedTimeframe;
        }

        /// <summary>
        /// The offline network flag is the only value passed to the client startup data.
        /// </summary>
        private void SetJsStartupData()
        {
            var startUpData = new
            {
                IsInOfflineNetworkMode = SessionHelper.IsInOfflineNetworkMode
            };

            LiteralJsStartupData.SetStartUpData(startUpData);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            HandleRix();

            // Loaded on every request, postbacks included, before any delete or save. If the
            // action fails, the grid shows this list from before the action.
            var loadTimeframes = Get<Dto<List<AlarmTimeFrameDto>>>("settings-alarms", "timeframes");
            var listItemsOutcome = loadTimeframes.Data;

            PopulateTypeDDL();
            PopulateContinuousDDL();
            BuildTimerTable();

            gGridTimeframes.Transformer = TimeFrameToSerialize;
            LoadData(listItemsOutcome.Result);

            // Maps client property names to form field names, for example "recid" to wdeRecordId
            // and "fromDayWeek" to wFromDayWeek. HtmlEncode turns the quotes into &quot; entities
            // before the string is handed to the connector.
            var jss = new StringBuilder("{");
            jss.Append("\"recid\":\"wdeRecordId\", \"name\":\"cName\", \"type\":\"cType\",\"fromTimeH\":\"cFromTimeH\",\"fromTimeM\":\"cFromTimeM\",\"toTimeH\":\"cToTimeH\",\"toTimeM\":\"cToTimeM\",");
            jss.Append("\"isContinuous\":\"cContinuous\",");
            jss.Append("\"fromDayMonth\":\"mFromDayMonth\", \"toDayMonth\":\"mToDayMonth\",");
            jss.Append("\"fromDayWeek\":\"wFromDayWeek\", \"toDayWeek\":\"wToDayWeek\"");
            jss.Append("}");

            GenericClientServerConnector1.RecordStruct = Context.Server.HtmlEncode(jss.ToString());

            // The action runs after the initial load, and its result replaces the loaded list only
            // when it is not null.
            if (IsPostBack)
            {
                var tmp = ActionProcess();
                if (tmp != null)
                {
                    listItemsOutcome.Result = tmp;
                }

                LoadData(listItemsOutcome.Result);
            }

            SetLabels();
            SetJsStartupData();
        }

        #region Nested type: SerializableTimeFrame

        /// <summary>
        /// The field names deliberately equal the form field names, so a grid row can be copied
        /// into the inputs through the RecordStruct mapping. Type and the times are strings; the
        /// days and the continuous flag are shorts.
        /// </summary>
        private class SerializableTimeFrame
        {
            public short cContinuous;
            public string cFromTimeH;

            public string cFromTimeM;
            public string cName;
            public string cToTimeH;
            public string cToTimeM;
            public string cType;

            public short mFromDayMonth;
            public short mToDayMonth;

            public int wdeRecordId;

            public short wFromDayWeek;

            public short wToDayWeek;
        }

        #endregion
    }
}
