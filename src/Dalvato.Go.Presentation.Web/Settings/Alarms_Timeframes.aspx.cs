/*
 * Backs the page for listing, creating, editing and deleting alarm timeframes (daily, weekly and
 * monthly time windows) kept in TheSupervisor.Instance.Timeframes. Page_Load fills the type and
 * continuity selects, writes the time and day selects as raw HTML, and loads the grid with one
 * TimeframeDTO per stored timeframe. On postback, ActionProcess reads "wdeUserAction" and
 * "wdeRecordId" from the form, then deletes or saves, and the grid is loaded again so it shows the
 * change. Posted fields go through ReadPostedData into a TimeframeDTO; SerializableTimeFrame field
 * names match the form control ids the client record structure points to.
 */
#region INCLUDE

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using Dalvato.Go.Business;
using Dalvato.Go.Business.Alarms.Timeframes;
using Dalvato.Go.Business.Offline;
using Dalvato.Go.Business.Users;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Dictionary;
using Dalvato.Go.DictionaryProvider.Text;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;
using Dalvato.Go.Business.UserActivityLogging;

#endregion

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Alarms_Timeframes : WebPage
    {
        #region Nested Classes

        /// <summary>
        /// Flat, string-and-short view of an AbstractTimeframe that the grid, the client form and
        /// the offline export all share. Hours and minutes are strings so they match the select
        /// option values, and the weekly and monthly day fields sit side by side, with only one
        /// pair meaningful for a given Type.
        /// </summary>
        public sealed class TimeframeDTO
        {
            #region CONSTRUCTORS

            public TimeframeDTO()
            {
            }

            /// <summary>
            /// Copies the common fields, then the day range and continuity for weekly or monthly
            /// frames. A frame from 07:05 to 18:30 gives FromTimeH "7", FromTimeM "5", ToTimeH
            /// "18", ToTimeM "30", unpadded, like the option values of the hour and minute selects.
            /// </summary>
            public TimeframeDTO(AbstractTimeframe interval, CultureInfo culture)
            {
                Name = interval.Name;
                FromTimeH = interval.FromTime.Hour.ToString();
                FromTimeM = interval.FromTime.Minute.ToString();
                ToTimeH = interval.ToTime.Hour.ToString();
                ToTimeM = interval.ToTime.Minute.ToString();

                Type = interval.Type;
                Id = interval.PersistenceState.Id;

                // Daily frames have no day range, so FromDay/ToDay fields and IsContinuous keep
                // their default of 0.
                switch (Type)
                {
                    case (TimeframeType.Daily):
                        break;

                    case (TimeframeType.Weekly):
                        WeeklyTimeframe weeklyTimeFrame = interval as WeeklyTimeframe;
                        // If the object is not really a WeeklyTimeframe the constructor returns at
                        // once, which also leaves Description null.
                        if (weeklyTimeFrame == null)
                            return;

                        // Continuity is stored inverted: 0 means continuous and 1 means periodic,
                        // matching the "0"/"1" options of PopulateContinusDDL and the
                        // `IsContinuous == 0` tests in Save.
                        IsContinuous = Convert.ToInt16(weeklyTimeFrame.IsContinuous ? 0 : 1);
                        FromDayWeek = Convert.ToInt16(weeklyTimeFrame.FromDay);
                        ToDayWeek = Convert.ToInt16(weeklyTimeFrame.ToDay);
                        break;

                    case (TimeframeType.Monthly):
                        MonthlyTimeframe monthlyTimeFrame = interval as MonthlyTimeframe;
                        if (monthlyTimeFrame == null)
                            return;

                        IsContinuous = Convert.ToInt16(monthlyTimeFrame.IsContinuous ? 0 : 1);
                        FromDayMonth = Convert.ToInt16(monthlyTimeFrame.FromDay);
                        ToDayMonth = Convert.ToInt16(monthlyTimeFrame.ToDay);
                        break;
                }

                // Description is built last and only on the normal path; it is shown in the grid's
                // description column.
                Description = Translation.TimeframeDescription(culture, interval, false);
            }

            #endregion

            #region PUBLIC METHODS

            /// <summary>
            /// Copies every DTO field unchanged into the offline transfer type, so the same
            /// 0-means-continuous encoding and unpadded time strings carry over.
            /// </summary>
            public OfflineTimeFrame TransformToOfflineTimeFrame()
            {
                return new OfflineTimeFrame
                {
                    Description = Description,
                    FromDayMonth = FromDayMonth,
                    FromDayWeek = FromDayWeek,
                    FromTimeH = FromTimeH,
                    FromTimeM = FromTimeM,
                    Id = Id,
                    IsContinuous = IsContinuous,
                    Name = Name,
                    ToDayMonth = ToDayMonth,
                    ToDayWeek = ToDayWeek,
                    ToTimeH = ToTimeH,
                    ToTimeM = ToTimeM,
                    Type = Type
                };
            }

            #endregion

            #region PUBLIC PROPERTIES

            /// <summary>
            /// 0 = continuous, 1 = periodic; see the constructor.
            /// </summary>
            public short IsContinuous { get; set; }

            /// <summary>
            /// DayOfWeek numbers 0–6 as posted by the weekly selects; Save casts them back to
            /// System.DayOfWeek, where 0 is Sunday.
            /// </summary>
            public short FromDayWeek { get; set; }

            public short ToDayWeek { get; set; }

            /// <summary>
            /// Day of month 1–31 as offered by the monthly selects; used only when Type is monthly.
            /// </summary>
            public short FromDayMonth { get; set; }

            public short ToDayMonth { get; set; }

            /// <summary>
            /// Persistence id of the stored timeframe; Save looks it up with GetByPersistenceId,
            /// and a value with no match leads to a new timeframe whose id is written back here.
            /// </summary>
            public int Id { get; set; }

            public string Name { get; set; }

            /// <summary>
            /// Kept as text and parsed with short.Parse in Save, so a null or non-numeric value
            /// throws there.
            /// </summary>
            public string FromTimeH { get; set; }

            public string FromTimeM { get; set; }

            public string ToTimeH { get; set; }

            public string ToTimeM { get; set; }

            public TimeframeType Type { get; set; }

            public string Description { get; set; }

            #endregion
        }

        #endregion

        protected override int BusinessFunctionId
        {
            get
            {
                return 0;
            }
        }

        #region PAGE METHODS

        /// <summary>
        /// Fills the type select; ReadPostedData casts the chosen value straight to TimeframeType,
        /// so each option value must equal the numeric value of the matching enum member.
        /// </summary>
        protected void PopulateTypeDDL()
        {
            List<object> typeList = new List<object>()
            {
                new GenericObject("1", Translate(DictionaryConstants.DAILY)),
                new GenericObject("2", Translate(DictionaryConstants.WEEKLY)),
                new GenericObject("3", Translate((short)800))
            };
            cType.AvailableList = typeList;
        }

        /// <summary>
        /// Writes a select whose option values 0–6 are later cast to DayOfWeek; the labels come
        /// from the dictionary, and id and name are both set to controlName so the value posts
        /// under that key.
        /// </summary>
        protected void CreateDaysWeekDDL(string controlName, StringBuilder html)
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
        /// Writes a select with one option per day 1 to 31; the value is the bare number and the
        /// label is zero-padded, so day 3 posts "3" but reads "03".
        /// </summary>
        protected void CreateDaysMonthDDL(string controlName, StringBuilder html)
        {
            html.AppendFormat("<select id=\"{0}\" name=\"{0}\">", controlName);

            for (int i = 1; i <= 31; i++)
                html.AppendFormat("<option value=\"{0}\">{1}</option>", i, i.ToString().PadLeft(2, '0'));

            html.Append("</select>");
        }

        /// <summary>
        /// Hour select 0–23 with unpadded values, so a posted "7" round-trips with the DTO's
        /// FromTimeH/ToTimeH strings.
        /// </summary>
        protected void CreateHourDDL(string controlName, StringBuilder html)
        {
            html.AppendFormat("<select id=\"{0}\" name=\"{0}\" >", controlName);

            for (int i = 0; i <= 23; i++)
                html.AppendFormat("<option value=\"{0}\">{1}</option>", i, i.ToString().PadLeft(2, '0'));

            html.Append("</select>");
        }

        /// <summary>
        /// Minute select in five-minute steps, giving twelve options 0, 5, … 55 with unpadded
        /// values and two-digit labels.
        /// </summary>
        protected void CreateMinutesDDL(string controlName, StringBuilder html)
        {
            html.AppendFormat("<select id=\"{0}\" name=\"{0}\">", controlName);

            for (int i = 0; i <= 55; i = i + 5)
                html.AppendFormat("<option value=\"{0}\">{1}</option>", i, i.ToString().PadLeft(2, '0'));

            html.Append("</select>");
        }

        /// <summary>
        /// Builds the whole time and day panel as one HTML string and hands it to the ltdo
        /// direct-output control. The select ids written here (cFromTimeH, wFromDayWeek,
        /// mToDayMonth and so on) are the keys ReadPostedData reads and the names listed in the
        /// record structure set in Page_Load.
        /// </summary>
        protected void BuidTimerTable()
        {
            StringBuilder html = new StringBuilder();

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

            // Both weekly and both monthly selects are always written; which pair the client uses
            // is left to the chosen type.
            CreateDaysWeekDDL("wFromDayWeek", html);
            CreateDaysWeekDDL("wToDayWeek", html);
            CreateDaysMonthDDL("mFromDayMonth", html);
            CreateDaysMonthDDL("mToDayMonth", html);

            html.Append("</div>");

            // Assigned on every request because Page_Load calls this method before any postback
            // handling.
            ltdo.Label = html.ToString();
        }

        /// <summary>
        /// "0" is continuous and "1" periodic, the same inverted encoding the DTO and Save use.
        /// </summary>
        protected void PopulateContinusDDL()
        {
            List<object> typeList = new List<object>()
            {
                new GenericObject("0", Translate(DictionaryConstants.CONTINUOUS)),
                new GenericObject("1", Translate(DictionaryConstants.PERIODIC))
            };
            cContinuous.AvailableList = typeList;
        }

        /// <summary>
        /// Runs the whole request: set up controls, bind the grid, handle a posted action if there
        /// is one, then rebind and set labels. Loading data again after ActionProcess is what makes
        /// a delete or save show in the grid on the same response.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // While data acquisition is running, page and record edit commands are hidden and only
            // the command for editing during acquisition is shown.
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
            {
                ToolBar1.PageEditCommandsVisible = false;
                ToolBar1.RecordEditCommandsVisible = false;
                ToolBar1.EditPageWhenAcquisitionRunningVisible = true;
            }

            PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);

            // The selects and HTML panel are built before any postback is handled so they exist on
            // every request, including error responses that refill the form.
            PopulateTypeDDL();
            PopulateContinusDDL();
            BuidTimerTable();
            // LoadData sets the grid transformer again to SendingTimeFrameToSerialize, so that is
            // the one in effect when the rows are serialized.
            GenericGrid.GetObjectToSerialize serializeGridToDelegate = new GenericGrid.GetObjectToSerialize(TimeFrameToSerialize);
            this.gGridTimeframes.Transformer = serializeGridToDelegate;
            LoadData();

            // Maps each client record key to the form control id that holds it; recid points at
            // "wdeRecordId", which ActionProcess reads to find the record.
            string recordStruct = "{recid:\"wdeRecordId\", name:\"cName\", type:\"cType\",fromTimeH:\"cFromTimeH\",fromTimeM:\"cFromTimeM\",toTimeH:\"cToTimeH\",toTimeM:\"cToTimeM\",isContinuous:\"cContinuous\",fromDayMonth:\"mFromDayMonth\", toDayMonth:\"mToDayMonth\",fromDayWeek:\"wFromDayWeek\", toDayWeek:\"wToDayWeek\"}";
            GenericClientServerConnector1.RecordStruct = SanitizationHelper.Sanitize(recordStruct);

            if (IsPostBack)
            {
                // A postback raised by the start/stop popup is not treated as a save or delete.
                if (!popupStartStop.IsStartStopButtonClicked())
                {
                    ActionProcess();
                }

                LoadData();
            }

            SetLabels();
            SetJsStartupData();
        }

        /// <summary>
        /// Passes the offline-network-mode flag to client script as the "startUpData" object.
        /// </summary>
        private void SetJsStartupData()
        {
            var data = new { SessionHelper.IsInOfflineNetworkMode };
            LiteralJsStartupData.SetStartUpData(data, "startUpData");
        }

        /// <summary>
        /// Turns a grid row into the object the client reads, with field names equal to the form
        /// control ids. The type goes out as its numeric value in text, e.g. a type whose value is
        /// 2 becomes "2", matching the type select options.
        /// </summary>
        private static object SendingTimeFrameToSerialize(object o)
        {
            var timeFrame = (TimeframeDTO)o;

            var timeFrameToSerialize = new SerializableTimeFrame();
            timeFrameToSerialize.wdeRecordId = timeFrame.Id;
            timeFrameToSerialize.cName = timeFrame.Name;
            timeFrameToSerialize.cType = Convert.ToInt16(timeFrame.Type).ToString();
            timeFrameToSerialize.cFromTimeH = timeFrame.FromTimeH;
            timeFrameToSerialize.cFromTimeM = timeFrame.FromTimeM;
            timeFrameToSerialize.cToTimeH = timeFrame.ToTimeH;
            timeFrameToSerialize.cToTimeM = timeFrame.ToTimeM;
            timeFrameToSerialize.cContinuous = timeFrame.IsContinuous;
            timeFrameToSerialize.wFromDayWeek = timeFrame.FromDayWeek;
            timeFrameToSerialize.wToDayWeek = timeFrame.ToDayWeek;
            timeFrameToSerialize.mFromDayMonth = timeFrame.FromDayMonth;
            timeFrameToSerialize.mToDayMonth = timeFrame.ToDayMonth;

            return timeFrameToSerialize;
        }

        /// <summary>
        /// Sets the grid's row transformer and rebuilds its list from the live timeframe collection
        /// each time it is called.
        /// </summary>
        protected void LoadData()
        {
            GenericGrid.GetObjectToSerialize serializeGridToDelegate = new GenericGrid.GetObjectToSerialize(SendingTimeFrameToSerialize);
            this.gGridTimeframes.Transformer = serializeGridToDelegate;

            // AlwaysTimeframe entries are left out, so they are never shown and cannot be edited
            // or deleted here.
            IEnumerable<object> timeFrames =
                from timeFrame in TheSupervisor.Instance.Timeframes
                where !(timeFrame is AlwaysTimeframe)
                select new TimeframeDTO(timeFrame, CultureInfo);

            gGridTimeframes.ObjectList = timeFrames.ToList();
        }

        #region SAVE/DELETE UI ACTIONS

        /// <summary>
        /// Handles one posted action. "deleting" removes by id; "saving" reads the form, checks the
        /// name and creates or updates. Any other action value, including none, does nothing. On
        /// failure the connector is given the record id and the result type so the client can
        /// report the error and reopen the record.
        /// </summary>
        private void ActionProcess()
        {
            string action = Request.Form.Get("wdeUserAction");

            TimeframeDTO dataToWorkWith = new TimeframeDTO();
            object oTheId = Request.Form.Get("wdeRecordId");
            int theId;
            try
            {
                // A missing or non-numeric record id throws here and ends the request before any
                // action runs.
                theId = int.Parse(oTheId.ToString());
            }
            catch (OverflowException ex)
            {
                throw ex;
            }
            catch (FormatException ex)
            {
                throw ex;
            }

            dataToWorkWith.Id = theId;

            switch (action)
            {
                case "deleting":
                    {
                        // The delete error path reports back with the "saving" action and
                        // ErrorOnSave result type, the same values the save error paths use.
                        ActionResult deleteResult = Delete(dataToWorkWith);
                        if (deleteResult.Type != ActionResultType.Success)
                        {
                            GeneralMessage1.Text = deleteResult.GetMessage(CultureInfo);
                            GenericClientServerConnector1.RecordId = dataToWorkWith.Id.ToString();
                            GenericClientServerConnector1.UserAction = "saving";
                            GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
                        }
                        break;
                    }

                case "saving":
                    {
                        dataToWorkWith = ReadPostedData(dataToWorkWith);
                        // Only an empty name stops a save here; the dictionary message is shown
                        // and the posted values are sent back so the form keeps what the user
                        // entered.
                        if (CheckData(dataToWorkWith))
                        {
                            ActionResult saveResult = Save(dataToWorkWith);
                            // After a successful save of a new timeframe, Id already holds the new
                            // persistence id, so the client learns which record was created.
                            GenericClientServerConnector1.RecordId = dataToWorkWith.Id.ToString();
                            if (saveResult.Type != ActionResultType.Success)
                            {
                                GeneralMessage1.Text = saveResult.GetMessage(CultureInfo);
                                GenericClientServerConnector1.UserAction = "saving";
                                GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
                                // The submitted data goes out through TimeFrameToSerialize, which
                                // turns a null name into an empty string.
                                GenericClientServerConnector1.UserActionResultSubmittedData = TimeFrameToSerialize(dataToWorkWith);
                            }
                        }
                        else
                        {
                            GeneralMessage1.Text = DictionaryFacade.GetDictionaryItem(SessionHelper.CultureCode, 1, 1146);
                            GenericClientServerConnector1.RecordId = dataToWorkWith.Id.ToString();
                            GenericClientServerConnector1.UserAction = "saving";
                            GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnValidate;
                            GenericClientServerConnector1.UserActionResultSubmittedData = TimeFrameToSerialize(dataToWorkWith);
                        }
                        break;
                    }

                default:
                    return;
            }
        }

        /// <summary>
        /// Removes the stored timeframe with the posted id and records a user activity entry with
        /// its name and text form.
        /// </summary>
        private ActionResult Delete(TimeframeDTO toDelete)
        {
            AbstractTimeframe interval = TheSupervisor.Instance.Timeframes.GetByPersistenceId(toDelete.Id);
            // An id with no stored timeframe counts as success, so deleting a record that is
            // already gone shows no error.
            if (interval == null)
                return ActionResult.Success();
            TheSupervisor.Instance.Timeframes.Remove(interval);

            var u = this.User;
            // toDelete carries only the Id, so the name logged here is the DTO's default Name,
            // null for a DTO built by the parameterless constructor.
            UserAction.Instance.Trace(
                u,
                UserActivityLoggingType.AlarmIntervalDeleted,
                UserActivityLoggingMessages.AlarmsIntervalsCreateAndModify,
                new AlarmsIntervalsInfo(toDelete.Name, interval.ToString()));

            return ActionResult.Success();
        }

        /// <summary>
        /// Creates or updates a stored timeframe from the posted DTO. The name must not match any
        /// other timeframe after trimming and upper-casing, so "Night " clashes with "night" unless
        /// both have the same Id. Times are parsed from the hour and minute strings; a null or
        /// non-numeric value throws FormatException or ArgumentNullException.
        /// </summary>
        private ActionResult Save(TimeframeDTO toSave)
        {
            // Prefix for the trace messages written in this method.
            string ambit = "Alarms_Timeframes Save";

            // Control if a iframe exist with the same name.
            AbstractTimeframe timeFrameExist = TheSupervisor.Instance.Timeframes.FirstOrDefault(x => (toSave.Id != x.PersistenceState.Id) && ((toSave.Name ?? "").Trim().ToUpper() == (x.Name ?? "").Trim().ToUpper()));
            // The duplicate-name check runs before anything is parsed or changed, so a clash
            // leaves the collection untouched.
            if (timeFrameExist != null) return ActionResult.Error((msg) => Translate((short)1211));

            Time fromTime = new Time(short.Parse(toSave.FromTimeH), short.Parse(toSave.FromTimeM));
            Time toTime = new Time(short.Parse(toSave.ToTimeH), short.Parse(toSave.ToTimeM));

            // Whether this is a create or an update is decided only by whether a stored timeframe
            // has the posted id.
            AbstractTimeframe timeFrame = TheSupervisor.Instance.Timeframes.GetByPersistenceId(toSave.Id);
            if (timeFrame == null)
            {
                AbstractTimeframe newTiemFrame;
                // Only on creation does the posted Type pick the concrete class; a Type outside
                // the three handled values returns an invalid-data error without adding anything.
                switch (toSave.Type)
                {
                    case TimeframeType.Daily:
                        newTiemFrame = new DailyTimeframe(toSave.Name, fromTime, toTime, true);
                        break;

                    case TimeframeType.Weekly:
                        // FromDayWeek/ToDayWeek are cast to System.DayOfWeek, so a posted 0
                        // becomes Sunday and 6 Saturday.
                        newTiemFrame = new WeeklyTimeframe(toSave.Name, (DayOfWeek)toSave.FromDayWeek, (DayOfWeek)toSave.ToDayWeek, fromTime, toTime, toSave.IsContinuous == 0, true);
                        break;

                    case TimeframeType.Monthly:
                        newTiemFrame = new MonthlyTimeframe(toSave.Name, toSave.FromDayMonth, toSave.ToDayMonth, fromTime, toTime, toSave.IsContinuous == 0, true);
                        break;

                    default:
                        return ActionResult.Error((msg) => Translate(DictionaryConstants.INVALID_OR_MISSING_DATA_1));
                }
                // Introduce is given the new object before its PersistenceState.Id is read on the
                // next line, which then holds the id handed back to the client.
                TheSupervisor.Instance.Timeframes.Introduce(newTiemFrame);
                toSave.Id = newTiemFrame.PersistenceState.Id;

                var u = this.User;
                UserAction.Instance.Trace(
                    u,
                    UserActivityLoggingType.AlarmIntervalCreated,
                    UserActivityLoggingMessages.AlarmsIntervalsCreateAndModify,
                    new AlarmsIntervalsInfo(toSave.Name, newTiemFrame.ToString()));
            }
            else
            {
                // The old name is kept before the object is changed so a rename can be detected
                // after the update.
                string oldName = timeFrame.Name;
                string newName = toSave.Name;

                timeFrame.Name = toSave.Name;
                timeFrame.FromTime = fromTime;
                timeFrame.ToTime = toTime;

                // The switch uses the stored timeframe's own Type, so an update never changes a
                // timeframe's class; a posted Type that differs is ignored.
                switch (timeFrame.Type)
                {
                    case TimeframeType.Daily:
                        break;

                    case TimeframeType.Weekly:
                        var weeklyTimeFrame = (WeeklyTimeframe)timeFrame;
                        weeklyTimeFrame.IsContinuous = toSave.IsContinuous == 0;
                        weeklyTimeFrame.FromDay = (DayOfWeek)toSave.FromDayWeek;
                        weeklyTimeFrame.ToDay = (DayOfWeek)toSave.ToDayWeek;
                        break;

                    case TimeframeType.Monthly:
                        var monthlyTimeFrame = (MonthlyTimeframe)timeFrame;
                        monthlyTimeFrame.IsContinuous = toSave.IsContinuous == 0;
                        monthlyTimeFrame.FromDay = toSave.FromDayMonth;
                        monthlyTimeFrame.ToDay = toSave.ToDayMonth;
                        break;
                }
                // The modified object is handed to Introduce again, the same call used for a new
                // timeframe.
                TheSupervisor.Instance.Timeframes.Introduce(timeFrame);

                // Renames are pushed to offline sites through
                // ChangeTimeFrameNameInAllOfflineSites, using a case-insensitive comparison, so a
                // change only in letter case is not pushed; any exception there is traced and
                // swallowed so the save still returns success.
                try
                {
                    if (!(oldName ?? "").Equals(newName ?? "", StringComparison.InvariantCultureIgnoreCase))              //<--If name have been changed...
                    {
                        Tracer.Trace(TraceLevel.Information, ambit + "Detected changes in alarmstimeframe name, we need to replicate those changes in offline sites.");
                        OfflineNetworksManager.Instance.ChangeTimeFrameNameInAllOfflineSites(oldName, newName);     //<--...we need to replicate changes in offline sites.
                    }
                }
                catch (Exception exc)
                {
                    Tracer.Trace(TraceLevel.Error, ambit + exc.Message);                     //<--The show must go on.
                }

                // Updates are logged with the same activity type and message as creations.
                var u = this.User;
                UserAction.Instance.Trace(
                    u,
                    UserActivityLoggingType.AlarmIntervalCreated,
                    UserActivityLoggingMessages.AlarmsIntervalsCreateAndModify,
                    new AlarmsIntervalsInfo(toSave.Name, timeFrame.ToString()));
            }

            return ActionResult.Success();
        }

        #endregion

        #region TimeFrameMethods

        /// <summary>
        /// Import path for a timeframe received from an offline site. A stored timeframe with the
        /// same trimmed, upper-cased name is overwritten, whatever its id; otherwise a new one is
        /// created. Nothing is logged and no result is returned.
        /// </summary>
        public static void SaveFromOfflineImportOverwritingSameName(OfflineTimeFrame toSave)
        {
            AbstractTimeframe timeFrame = TheSupervisor.Instance.Timeframes.FirstOrDefault(x => ((toSave.Name ?? "").Trim().ToUpper() == (x.Name ?? "").Trim().ToUpper()));

            // The time strings are parsed before the create or update choice, so bad times throw
            // even when nothing would be written.
            Time fromTime = new Time(short.Parse(toSave.FromTimeH), short.Parse(toSave.FromTimeM));
            Time toTime = new Time(short.Parse(toSave.ToTimeH), short.Parse(toSave.ToTimeM));

            if (timeFrame == null)
            {
                AbstractTimeframe newTiemFrame;
                switch (toSave.Type)
                {
                    case TimeframeType.Daily:
                        newTiemFrame = new DailyTimeframe(toSave.Name, fromTime, toTime, true);
                        break;

                    case TimeframeType.Weekly:
                        newTiemFrame = new WeeklyTimeframe(toSave.Name, (DayOfWeek)toSave.FromDayWeek, (DayOfWeek)toSave.ToDayWeek, fromTime, toTime, toSave.IsContinuous == 0, true);
                        break;

                    case TimeframeType.Monthly:
                        newTiemFrame = new MonthlyTimeframe(toSave.Name, toSave.FromDayMonth, toSave.ToDayMonth, fromTime, toTime, toSave.IsContinuous == 0, true);
                        break;

                    // An unknown type is silently skipped, unlike Save, which returns an error.
                    default:
                        return;
                }
                TheSupervisor.Instance.Timeframes.Introduce(newTiemFrame);
                toSave.Id = newTiemFrame.PersistenceState.Id;
            }
            else
            {
                // On a name match the stored name takes the imported spelling, so "NIGHT" can
                // replace "Night"; as in Save the stored Type picks which day fields are updated.
                timeFrame.Name = toSave.Name;
                timeFrame.FromTime = fromTime;
                timeFrame.ToTime = toTime;

                switch (timeFrame.Type)
                {
                    case TimeframeType.Daily:
                        break;

                    case TimeframeType.Weekly:
                        var weeklyTimeFrame = (WeeklyTimeframe)timeFrame;
                        weeklyTimeFrame.IsContinuous = toSave.IsContinuous == 0;
                        weeklyTimeFrame.FromDay = (DayOfWeek)toSave.FromDayWeek;
                        weeklyTimeFrame.ToDay = (DayOfWeek)toSave.ToDayWeek;
                        break;

                    case TimeframeType.Monthly:
                        var monthlyTimeFrame = (MonthlyTimeframe)timeFrame;
                        monthlyTimeFrame.IsContinuous = toSave.IsContinuous == 0;
                        monthlyTimeFrame.FromDay = toSave.FromDayMonth;
                        monthlyTimeFrame.ToDay = toSave.ToDayMonth;
                        break;
                }

                TheSupervisor.Instance.Timeframes.Introduce(timeFrame);
            }
        }

        /// <summary>
        /// Fills the DTO from the posted form fields named after the select and text-box ids
        /// written by BuidTimerTable and the page markup.
        /// </summary>
        private TimeframeDTO ReadPostedData(TimeframeDTO postedTimeframe)
        {
            // Trimming means a name of only spaces becomes empty and is rejected by CheckData.
            postedTimeframe.Name = (Request.Form.Get("cName") ?? "").Trim();
            postedTimeframe.FromTimeH = Request.Form.Get("cFromTimeH");
            postedTimeframe.FromTimeM = Request.Form.Get("cFromTimeM");
            postedTimeframe.ToTimeH = Request.Form.Get("cToTimeH");
            postedTimeframe.ToTimeM = Request.Form.Get("cToTimeM");
            // Convert.ToInt16 turns a missing field (null) into 0 and throws FormatException on
            // non-numeric text, so absent day fields read as 0.
            postedTimeframe.FromDayWeek = Convert.ToInt16(Request.Form.Get("wFromDayWeek"));
            postedTimeframe.ToDayWeek = Convert.ToInt16(Request.Form.Get("wToDayWeek"));
            postedTimeframe.FromDayMonth = Convert.ToInt16(Request.Form.Get("mFromDayMonth"));
            postedTimeframe.ToDayMonth = Convert.ToInt16(Request.Form.Get("mToDayMonth"));
            postedTimeframe.IsContinuous = Convert.ToInt16(Request.Form.Get("cContinuous"));
            // The type value is cast without a range check; an unknown number only fails later, in
            // Save's default branch on creation.
            postedTimeframe.Type = (TimeframeType)Convert.ToInt16(Request.Form.Get("cType"));

            return postedTimeframe;
        }

        /// <summary>
        /// The only rule checked before saving is a non-empty name; time and day values are not
        /// checked here.
        /// </summary>
        private static bool CheckData(TimeframeDTO data)
        {
            if (string.IsNullOrEmpty(data.Name)) return false;
            return true;
        }

        #endregion

        #endregion

        /// <summary>
        /// Sets the translated grid titles, column headers, field labels and empty-grid message;
        /// the name label gets "*" and the type label ":".
        /// </summary>
        protected override void SetLabels()
        {
            GroupsListTitle.InnerText = Translate(DictionaryConstants.TIME_INTERVALS);

            colGroupName.HeaderText = Translate(DictionaryConstants.NAME);
            colGroupDescription.HeaderText = Translate((short)71, 0);

            GroupDetailsTitle.InnerText = Translate(DictionaryConstants.DETAILS);

            lblName.Label = Translate(DictionaryConstants.NAME) + "*";
            lblType.Label = Translate(DictionaryConstants.TYPE) + ":";

            gGridTimeframes.EmptyDataMessage = Translate((short)1158);
        }

        protected override void SetImages()
        {
        }

        /// <summary>
        /// Builds the page title breadcrumb in the order settings, alarms, time intervals.
        /// </summary>
        protected override void SetTitle()
        {
            this.PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            this.PageTitle1.AddLevel(Translate(DictionaryConstants.ALARMS));
            this.PageTitle1.AddLevel(Translate(DictionaryConstants.TIME_INTERVALS));
        }

        /// <summary>
        /// Same mapping as SendingTimeFrameToSerialize except that a null name becomes an empty
        /// string; used to send the submitted data back with a failed save.
        /// </summary>
        private static object TimeFrameToSerialize(object o)
        {
            var timeFrame = (TimeframeDTO)o;

            var timeFrameToSerialize = new SerializableTimeFrame();
            timeFrameToSerialize.wdeRecordId = timeFrame.Id;
            timeFrameToSerialize.cName = timeFrame.Name ?? string.Empty;
            timeFrameToSerialize.cType = Convert.ToInt16(timeFrame.Type).ToString();
            timeFrameToSerialize.cFromTimeH = timeFrame.FromTimeH;
            timeFrameToSerialize.cFromTimeM = timeFrame.FromTimeM;
            timeFrameToSerialize.cToTimeH = timeFrame.ToTimeH;
            timeFrameToSerialize.cToTimeM = timeFrame.ToTimeM;
            timeFrameToSerialize.wFromDayWeek = timeFrame.FromDayWeek;
            timeFrameToSerialize.wToDayWeek = timeFrame.ToDayWeek;
            timeFrameToSerialize.mFromDayMonth = timeFrame.FromDayMonth;
            timeFrameToSerialize.mToDayMonth = timeFrame.ToDayMonth;
            timeFrameToSerialize.cContinuous = timeFrame.IsContinuous;

            return timeFrameToSerialize;
        }

        #region Nested class

        /// <summary>
        /// Field-for-field shape the client record structure expects: each field name is a form
        /// control id, so serialized values fill the matching controls.
        /// </summary>
        private class SerializableTimeFrame
        {
            /// <summary>
            /// Uses the DTO encoding: 0 continuous, 1 periodic.
            /// </summary>
            public short cContinuous;

            public string cFromTimeH;

            public string cFromTimeM;

            public string cName;

            public string cToTimeH;

            public string cToTimeM;

            public string cType;

            public short mFromDayMonth;

            public short mToDayMonth;

            /// <summary>
            /// Persistence id of the record; the record structure maps the client's recid key to
            /// this name.
            /// </summary>
            public int wdeRecordId;

            public short wFromDayWeek;

            public short wToDayWeek;
        }

        #endregion
    }
}
