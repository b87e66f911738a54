/*
 * Serves the scheduler settings page, where scheduled actions are listed, created, edited and
 * deleted. Each action is a command, a parameter write or a data export, run on a periodic, daily,
 * weekly or on-demand schedule. Page_Load has two paths. When the request carries an "exec" value,
 * ProcessRix answers it with plain text or JSON and ends the response. Otherwise the page loads
 * lists from the "settings-scheduler" service, fills the dropdowns and grids, and on postback
 * saves or deletes through ActionProcess. Records go ScheduledActionDto → Page_ScheduledActionDto
 * → SerializableScheduledAction for the grid, and posted form → Page_ScheduledActionDto →
 * ScheduledActionPostedDto through Map.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business;
using Dalvato.Go.Backend.Shared.Dto.Business.ScheduledActions;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.NetworkFilter;
using Dalvato.Go.Presentation.Web.UC;
using RestSharp;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Scheduler_Actions : WebPage
    {
        #region Privati

        /// <summary>
        ///     Elenco dei separatori nella stringa di stato dell alterante mode
        /// </summary>
        private const string GROUP_SEPARATOR = "@";

        private const string ITEM_SEPARATOR = "$";
        /// <summary>
        /// Upper bound for the posted command argument fields ReadPostedData scans: decArg0 through
        /// decArg9.
        /// </summary>
        private const short MaximumCommandArguments = 10;

        #endregion //Privati

        #region Metodi

        /// <summary>
        /// View model between the service DTOs and the page. The constructor flattens a
        /// ScheduledActionDto into numeric codes. Type is 0 for command, 1 for parameter writing
        /// and 2 for data export. ScheduleType is 1 for periodic, 2 for daily, 3 for weekly and 4
        /// for on demand. Map reads the same codes back, and the dropdowns offer them as string
        /// ids.
        /// </summary>
        public sealed class Page_ScheduledActionDto
        {
            #region Static Fields

            /// <summary>
            /// Image paths for the grid's type and warning icons; Icon and IconWarning wrap them in
            /// img tags.
            /// </summary>
            private static readonly string CommandIcon = @"/media/img/Others/ActionSheduler/" + "act_command.gif";
            private static readonly string DataExportIcon = @"/media/img/Others/ActionSheduler/" + "act_data_export.png";
            private static readonly string ParWriteIcon = @"/media/img/Others/ActionSheduler/" + "act_param_write.gif";
            private static readonly string ValidationWarningIcon = @"/media/img/Others/ActionSheduler/" + "validation_warning.gif";

            #endregion

            #region Private Fields

            /// <summary>
            /// Backing fields for properties whose getters put in a default when the stored value
            /// is missing or out of range.
            /// </summary>
            private string _paramFileName;
            private int _periodInt;
            private string _periodTime;
            private string _serializedTimes;

            #endregion

            #region Constructors

            /// <summary>
            /// Both lists start empty so that ReadPostedData can add days and callers can enumerate
            /// Days without a null check.
            /// </summary>
            public Page_ScheduledActionDto()
            {
                PreSelectedDeviceIds = new List<string>();
                Days = new List<DayOfWeek>();
            }

            /// <summary>
            /// Chains to the parameterless constructor so Days and PreSelectedDeviceIds exist even
            /// when the source has no weekly schedule.
            /// </summary>
            public Page_ScheduledActionDto(ScheduledActionDto scheduledAction, WebPage page)
                : this()
            {
                var cultureInfo = page.CultureInfo;

                Id = scheduledAction.Id;

                Name = scheduledAction.ActionName;
                Enabled = !scheduledAction.ActionDisabled;

                StartDate = scheduledAction.ActionDetails.ScheduleStart;
                EndDate = scheduledAction.ActionDetails.ScheduleEnd;

                RetryDuration = scheduledAction.ActionDetails.RetryDuration;
                RetryTimeout = scheduledAction.ActionDetails.RetryTimeout;

                // A fresh list each time; a warning message is added only when the service filled
                // that text, so an action with no warnings gives IconWarning null.
                WarningMessageList = new List<string>();

                var hasValidationWarningPeriodicityOverflowsGenericSettingsThresholds = scheduledAction.SchedulePeriodicityOverflowsGenericSettingsThresholdsMessage;
                if (!string.IsNullOrEmpty(hasValidationWarningPeriodicityOverflowsGenericSettingsThresholds))
                    WarningMessageList.Add(hasValidationWarningPeriodicityOverflowsGenericSettingsThresholds);

                string hasValidationWarningTooManyActiveTasks = scheduledAction.TaskOfThisActionDisabledBecauseTooManyActiveMessage;
                if (!string.IsNullOrEmpty(hasValidationWarningTooManyActiveTasks))
                    WarningMessageList.Add(hasValidationWarningTooManyActiveTasks);

                // Filters and the selected device ids are copied for every action type, though Map
                // sends Filters back only for commands and parameter writes.
                Filters = scheduledAction.ActionDetails.Filters;
                Culture = scheduledAction.ActionDetails.Filters;
                PreSelectedDeviceIds = scheduledAction.ActionDetails.SelectedDeviceIds;

                // The action kinds are tested with else-if in the order command, parameter
                // writing, data export, so only the first non-null one sets Type. If none is set,
                // Type stays 0.
                if (scheduledAction.Command != null)
                {
                    var command = scheduledAction.Command;
                    CommandId = command.CommandId;

                    Type = 0;
                }
                else if (scheduledAction.ParameterWriting != null)
                {
                    var parameterWriting = scheduledAction.ParameterWriting;
                    // A non-empty file name selects ParamType 0, the parameter map file. Otherwise
                    // ParamType is 1 and the inline serialized parameters are kept.
                    if (!string.IsNullOrEmpty(parameterWriting.ParamFileName))
                    {
                        ParamType = 0;
                        ParamFileName = parameterWriting.ParamFileName;
                    }
                    else
                    {
                        ParamType = 1;
                        SerializedParameters = parameterWriting.SerializedParameters;
                    }

                    Type = 1;
                }
                else if (scheduledAction.DataExport != null)
                {
                    var dataExport = scheduledAction.DataExport;
                    ProfileKey = dataExport.ProfileKey;

                    HasExportFolder = dataExport.HasExportFolder;
                    ExportFolder = dataExport.ExportFolder;

                    HasExportEmailRecipients = dataExport.HasExportEmailRecipients;
                    ExportEmailRecipients = dataExport.ExportEmailRecipients;

                    HasExportCsv = dataExport.HasExportCsv;
                    HasExportPdf = dataExport.HasExportPdf;
                    HasExportPrint = dataExport.HasExportPrint;

                    ExportPeriod = dataExport.ExportPeriod;
                    ExportVariations = dataExport.ExportVariations;
                    ExportUndersamplingIndex = dataExport.ExportUndersamplingIndex;

                    Type = 2;
                }

                // Unlike the action kinds, the schedule checks are separate ifs. If several
                // schedule objects were non-null, the last one wins: on demand (4) over weekly
                // (3), over daily (2), over periodic (1). With none, ScheduleType stays 0.
                if (scheduledAction.ScheduleTimePeriodic != null)
                {
                    ScheduleType = 1;
                    PeriodTime = scheduledAction.ScheduleTimePeriodic.PeriodTime;
                }

                if (scheduledAction.ScheduleTimeDaily != null)
                {
                    ScheduleType = 2;
                    PeriodInt = scheduledAction.ScheduleTimeDaily.PeriodInt;
                    SerializedTimes = scheduledAction.ScheduleTimeDaily.SerializedTimes;
                }

                // Weekly reuses PeriodInt and SerializedTimes like daily and also carries the
                // selected days. The Days list from the DTO is assigned directly, not copied.
                if (scheduledAction.ScheduleTimeWeekly != null)
                {
                    ScheduleType = 3;
                    PeriodInt = scheduledAction.ScheduleTimeWeekly.PeriodInt;
                    SerializedTimes = scheduledAction.ScheduleTimeWeekly.SerializedTimes;
                    Days = scheduledAction.ScheduleTimeWeekly.Days;
                }

                if (scheduledAction.ScheduleTimeOnDemand != null)
                {
                    ScheduleType = 4;
                }
            }

            #endregion

            #region Public Properties

            public string CommandArguments { get; set; }
            public string CommandId { get; set; }
            public string Culture { get; set; }

            public List<DayOfWeek> Days { get; set; }

            public bool Enabled { get; set; }

            public DateTime? EndDate { get; set; }

            /// <summary>
            /// Gives the client an empty string for "no end date", both for null and for
            /// DateTime.MinValue; any other value goes through the date picker helper's format.
            /// </summary>
            public string EndDateString
            {
                get
                {
                    if (!EndDate.HasValue || EndDate.Value == DateTime.MinValue)
                        return "";

                    return JsDateTimePickerHelper.ConversionForth(EndDate.Value);
                }
            }

            public string ExportEmailRecipients { get; set; }
            public string ExportFolder { get; set; }

            public int ExportPeriod { get; set; }
            public int ExportUndersamplingIndex { get; set; }

            public bool ExportVariations { get; set; }

            public string Filters { get; set; }

            public bool HasExportCsv { get; set; }
            public bool HasExportEmailRecipients { get; set; }
            public bool HasExportFolder { get; set; }

            public bool HasExportPdf { get; set; }
            public bool HasExportPrint { get; set; }

            /// <summary>
            /// Any Type other than 0 or 1 falls through to the data export icon, including
            /// out-of-range codes.
            /// </summary>
            public string Icon => "<img src='"
                                  + (Type == 0 ? CommandIcon
                                      : Type == 1 ? ParWriteIcon
                                      : DataExportIcon)
                                  + "'></img>";

            /// <summary>
            /// Returns null when there are no warnings, so the grid cell stays empty. Otherwise all
            /// messages are joined with the HTML line-feed entity &amp;#xA; in the title attribute,
            /// so a tooltip with two warnings shows them on two lines.
            /// </summary>
            public string IconWarning => (WarningMessageList == null || WarningMessageList.Count <= 0)
                ? (null)
                : ("<img src='" + ValidationWarningIcon + "' title='" + string.Join("&#xA;", WarningMessageList) + "'></img>");

            public int Id { get; set; }

            public string Name { get; set; }

            /// <summary>
            /// Never returns null: a missing file name reads as an empty string, which keeps the
            /// serialized grid record free of nulls.
            /// </summary>
            public string ParamFileName
            {
                get { return _paramFileName ?? string.Empty; }
                set { _paramFileName = value; }
            }

            public short ParamType { get; set; }

            /// <summary>
            /// Values below 1 read as 1. A stored 0 (the default when no period was posted) or -5
            /// both come out as 1.
            /// </summary>
            public int PeriodInt
            {
                get { return (_periodInt >= 1) ? _periodInt : 1; }
                set { _periodInt = value; }
            }

            /// <summary>
            /// An empty or null period reads as "00:00:30", which is also the value sent to the
            /// client for a new or non-periodic record.
            /// </summary>
            public string PeriodTime
            {
                get { return (string.IsNullOrEmpty(_periodTime)) ? "00:00:30" : _periodTime; }
                set { _periodTime = value; }
            }

            public List<string> PreSelectedDeviceIds { get; set; }
            public string ProfileKey { get; set; }

            public string RetryDuration { get; set; }
            public string RetryTimeout { get; set; }

            public short ScheduleType { get; set; }

            public string SerializedParameters { get; set; }

            /// <summary>
            /// Only null falls back to "01:00". An empty string posted from the form is kept as it
            /// is.
            /// </summary>
            public string SerializedTimes
            {
                get { return _serializedTimes ?? "01:00"; }
                set { _serializedTimes = value; }
            }

            public DateTime StartDate { get; set; }

            /// <summary>
            /// Unlike EndDateString there is no empty case. StartDate is not nullable, so even
            /// DateTime.MinValue is formatted.
            /// </summary>
            public string StartDateString => JsDateTimePickerHelper.ConversionForth(StartDate);

            public short Type { get; set; }

            public List<string> WarningMessageList { get; set; }

            #endregion
        }

        /// <summary>
        /// One weekday entry in a record's decDays list. The field names match the "subid" and
        /// "subvalue" mapping in the RecordStruct JSON set in Page_Load.
        /// </summary>
        private sealed class SerializableDay
        {
            #region Public Fields

            public bool Active;
            public short DayID;

            #endregion
        }

        /// <summary>
        /// Grid record sent to the client. Each field name is the target of one entry in the
        /// RecordStruct JSON in Page_Load, for example "recid" to wdeRecordId. Renaming a field
        /// here requires the matching change in that string.
        /// </summary>
        private sealed class SerializableScheduledAction
        {
            #region Private Fields

            public readonly IList<SerializableDay> decDays;

            #endregion

            #region Constructors

            public SerializableScheduledAction()
            {
                decDays = new List<SerializableDay>();
                cPreSelectedDeviceIds = new List<string>();
            }

            #endregion

            #region Public Fields

            public short cActionType;
            public string cCulture;
            public string cEndDate;
            public bool cExportCsv;
            public string cExportEmailRecipients;
            public string cExportFolder;
            public bool cExportPdf;
            public int cExportPeriod;
            public bool cExportPrint;
            public int cExportUndersampling;
            public bool cExportVariations;
            public string cFilters;
            public bool cHasExportEmailRecipients;
            public bool cHasExportFolder;
            public bool cIsEnabled;
            public string cName;
            public string cParam;
            public string cParamFileName;
            public short cParamType;
            public int cPeriodInt;
            public string cPeriodTime;
            public List<string> cPreSelectedDeviceIds;
            public string cProfiles;
            public string cRetryDuration;
            public string cRetryTimeout;
            public short cScheduleType;
            public string cStartDate;
            public string cTimes;
            public string decCommand;
            public int wdeRecordId;

            #endregion
        }

        /// <summary>
        /// Value holder for the id/display pairs returned to the client by the getDevices and
        /// getInterfaces requests. Equality compares both id and display.
        /// </summary>
        public class ResponseObj : IEquatable<ResponseObj>
        {
            #region Public Operators

            public static bool operator !=(ResponseObj a, ResponseObj b)
            {
                return !(a == b);
            }

            /// <summary>
            /// Handles nulls before delegating. If exactly one side is null the result is false,
            /// and if both are null it is true. Otherwise the typed Equals compares id and display.
            /// </summary>
            public static bool operator ==(ResponseObj a, ResponseObj b)
            {
                if ((Equals(a, null) && !Equals(b, null)) || (!Equals(a, null) && Equals(b, null)))
                    return false;
                return Equals(a, null) || a.Equals(b);
            }

            #endregion

            #region Public Properties

            public string display { get; set; }
            public string id { get; set; }

            #endregion

            #region Public Methods

            /// <summary>
            /// A non-ResponseObj or a null argument gives false before the typed comparison is
            /// reached.
            /// </summary>
            public override bool Equals(object obj)
            {
                var other = obj as ResponseObj;
                return !ReferenceEquals(other, null) && Equals(other);
            }

            /// <summary>
            ///     Serves as the default hash function.
            /// </summary>
            /// <returns>
            ///     A hash code for the current <see cref="T:System.Object" />.
            /// </returns>
            public override int GetHashCode()
            {
                // Hashes only id, which keeps equal objects on equal hash codes because Equals
                // also requires equal ids.
                return id.GetHashCode();
            }

            public bool Equals(ResponseObj other)
            {
                return Equals(id, other.id)
                       && Equals(display, other.display);
            }

            #endregion
        }

        /// <summary>
        /// Request["exec"] searches query string, form, cookies and server variables, so any
        /// non-empty "exec" value from those sources routes Page_Load to ProcessRix.
        /// </summary>
        public bool IsRixRequest()
        {
            var exec = Request["exec"];
            return (exec != null) && (exec != string.Empty);
        }

        /// <summary>
        /// Answers the page's AJAX calls, dispatching on the posted "exec" value. Most branches
        /// fetch lists from the scheduler service and write them as JSON. loadData writes a
        /// separator-joined string, and unknown values write an empty body. Some branches end the
        /// response themselves; the others rely on Page_Load calling Response.End after this
        /// returns.
        /// </summary>
        public void ProcessRix()
        {
            if ((Request["exec"] == null) || (Request["exec"] == string.Empty))
                return;

            var serializer = new JavaScriptSerializer();
            var lists = new List<ResponseObj>();
            // Dispatch reads Request.Form only. An "exec" present only in the query string
            // therefore gets through IsRixRequest as a null here and lands in the default branch.
            switch (Request.Form["exec"])
            {
                // Both undersampling branches write the service's integer list as a JSON array and
                // return without ending the response; Page_Load's Response.End finishes it.
                case "getWeeklyUndersampling":
                    //Lista settimanale                    
                    var weeklyResult = Get<Dto<List<int>>>("settings-scheduler", "invocation", "weekly-undersampling").Data;
                    Response.Write(serializer.Serialize(weeklyResult.Result));
                    return;
                case "getDailyUndersampling":
                    //Lista giornaliera
                    var dailyResult = Get<Dto<List<int>>>("settings-scheduler", "invocation", "daily-undersampling").Data;
                    Response.Write(serializer.Serialize(dailyResult.Result));
                    return;
                // Sends the argument and interface ids to the service and turns each returned
                // string into a ResponseObj whose id and display are the same text.
                case "getDevices":

                    var argumentId = Request.Form["argumentID"];
                    var interfaceId = Request.Form["interfaceID"];
                    var deviceRequest = new ScheduledActionInvocationDeviceRequestDto { ArgumentId = argumentId, InterfaceId = interfaceId };
                    List<string> listResult2 = Get<Dto<List<string>>, ScheduledActionInvocationDeviceRequestDto>(deviceRequest, "settings-scheduler", "invocation", "devices").Data.Result;
                    foreach (string item in listResult2)
                    {
                        lists.Add(new ResponseObj { id = item, display = item });
                    }
                    // Leaves the switch so the shared write at the end of the method serializes
                    // the device list and ends the response.
                    break;
                // Same pattern as getDevices but keyed only by the argument id, and it writes and
                // ends the response inside the branch.
                case "getInterfaces":
                    var argumentId1 = Request.Form["argumentID"];
                    var invocationRequest = new ScheduledActionInvocationDeviceRequestDto { ArgumentId = argumentId1 };
                    List<string> listResult = Get<Dto<List<string>>, ScheduledActionInvocationDeviceRequestDto>(invocationRequest, "settings-scheduler", "invocation", "interfaces").Data.Result;
                    foreach (string item in listResult)
                    {
                        lists.Add(new ResponseObj { id = item, display = item });
                    }

                    Response.Write(serializer.Serialize(lists.ToList()));
                    Response.End();
                    return;
                // Returns with no output when no command id is posted. Otherwise the request is
                // handed to RemoteInvocation against the alarms settings "actions" route.
                case "getArgumentsHTML":
                    string commandId = Request.Form["commandID"] ?? string.Empty;
                    if (string.IsNullOrEmpty(commandId))
                        return;

                    var test = new ActionCommandInvocationDto { Exec = "getArgumentsHTML", CommandId = commandId };
                    RemoteInvocation<ActionCommandInvocationDto>("settings-alarms", "actions", test, "invocation", "command");
                    return;
                // An empty or missing action id returns with no output. The id string itself, not
                // the parsed value, is what goes into the service route.
                case "loadData":
                    var actionId = Request.Form["actionID"];
                    if (string.IsNullOrEmpty(actionId))
                        return;
                    Convert.ToInt32(actionId);

                    // First call: the scheduler service returns the command id and name stored for
                    // this action.
                    var invocationResult1 = Get<Dto<IdNameDto<string, string>>>("settings-scheduler", "invocation", "action-arguments", actionId).Data;
                    string commandId1 = invocationResult1.Result.Id;
                    string commandName = invocationResult1.Result.Name;
                    var dto = new ActionCommandInvocationDto { Exec = "getArgumentsHTML", CommandId = commandId1 };

                    // Second call: a raw request to the alarms "actions" route fetches the
                    // argument markup for that command, and its body is used unchanged.
                    var res = RawRequest<DtoReq<ActionCommandInvocationDto>>("settings-alarms", "actions", true, new DtoReq<ActionCommandInvocationDto>(dto), "invocation", "command");

                    var builder = new StringBuilder();

                    // Writes "id@content@name" using GROUP_SEPARATOR. For command "C7" named
                    // "Reset" the body is "C7@<markup>@Reset". When the service returns a null
                    // command id nothing is appended and the body is empty.
                    if (commandId1 != null)
                    {
                        builder.Append(commandId1);
                        builder.Append(GROUP_SEPARATOR);
                        builder.Append(res.Content);
                        builder.Append(GROUP_SEPARATOR);
                        builder.Append(commandName);
                    }

                    Response.Write(string.Format("{0}", builder));
                    Response.End();
                    return;
                // Unrecognised or missing "exec" values get an empty body and the response is
                // ended.
                default:
                    Response.Write("");
                    Response.End();
                    return;
            }

            // Only getDevices reaches this point (through its break), so this writes the device
            // list.
            Response.Write(serializer.Serialize(lists.ToList()));
            Response.End();
        }

        public override string RouteId => "scheduler-settings";

        /// <summary>
        /// Escapes for the JavaScript object literal by turning each double quote into two single
        /// quotes. A value of Say "hi" becomes Say ''hi''. The entry always ends with a comma, so
        /// it cannot be the final entry.
        /// </summary>
        private static string BuildDictionaryEntry(string key, string value)
        {
            return BuildDictionaryEntry(key, value.Replace(@"""", "''"), false);
        }

        /// <summary>
        /// Formats one "key":"value" pair without escaping. isLastEntry drops the trailing comma so
        /// the closing brace follows the last pair directly.
        /// </summary>
        private static string BuildDictionaryEntry(string key, string value, bool isLastEntry)
        {
            return string.Format(isLastEntry ? "\"{0}\":\"{1}\"" : "\"{0}\":\"{1}\",", key, value);
        }

        /// <summary>
        /// Writes JavaScript assignments for four globals: two key-to-text objects with texts in
        /// culture c, a month-name array and a weekday-name array. The last entry of each object
        /// calls the three-argument overload with its own quote escaping so that no comma precedes
        /// the closing brace.
        /// </summary>
        private static void InitializeJsDictionaryArrays(StringBuilder builder, CultureInfo c)
        {
            builder.AppendLine();
            builder.Append("actionScheduler_uiDictionary = {");
            // The doubled backslashes in the C# literal become \\ in the generated script, which
            // JavaScript reads as a single backslash in the path.
            builder.Append(BuildDictionaryEntry("defaultDataExportPath", "C:\\\\Dalvato\\\\TelevisDB\\\\Exports"));
            builder.Append(BuildDictionaryEntry("ParametersWarning", DictionaryConstants.WARNING_ABOUT_TOO_FREQUENT_EEPROM_WRITINGS[c]));
            builder.Append(BuildDictionaryEntry("ts_SetMessage", DictionaryConstants.SET_TIMESPAN[c]));
            // Builds the timespan format hint from four localized words joined as
            // days.hours:minutes:seconds and lower-cased with the current culture.
            builder.Append(BuildDictionaryEntry("ts_FormatMessage", (DictionaryConstants.DAYS[c] + "." + DictionaryConstants.HOURS[c] + ":" + DictionaryConstants.MINUTES[c] + ":" + DictionaryConstants.SECONDS[c]).ToLower()));
            builder.Append(BuildDictionaryEntry("ts_confirmText", DictionaryConstants.OK[c]));
            builder.Append(BuildDictionaryEntry("date_selectTimeMessage", DictionaryConstants.SET_DATE_AND_TIME[c]));
            builder.Append(BuildDictionaryEntry("date_ok", DictionaryConstants.OK[c]));
            builder.Append(BuildDictionaryEntry("Label", DictionaryConstants.LABEL[c]));
            builder.Append(BuildDictionaryEntry("Value", DictionaryConstants.VALUE[c]));
            builder.Append(BuildDictionaryEntry("Time", DictionaryConstants.TIME_AS_HOUR[c].Replace(@"""", "''"), true));
            builder.Append("};");
            builder.AppendLine();

            builder.Append("global_nodesDictionary2 = {");
            builder.Append(BuildDictionaryEntry("interface", DictionaryConstants.INTERFACE[c]));
            builder.Append(BuildDictionaryEntry("selector", DictionaryConstants.SELECTOR[c]));
            builder.Append(BuildDictionaryEntry("device", DictionaryConstants.DEVICE[c]));
            builder.Append(BuildDictionaryEntry("resource", DictionaryConstants.RESOURCE[c]));
            builder.Append(BuildDictionaryEntry("id", DictionaryConstants.ID[c]));
            builder.Append(BuildDictionaryEntry("name", DictionaryConstants.NAME[c]));
            builder.Append(BuildDictionaryEntry("type", DictionaryConstants.TYPE[c]));
            builder.Append(BuildDictionaryEntry("model", DictionaryConstants.MODEL[c]));
            builder.Append(BuildDictionaryEntry("resourceTypes", DictionaryConstants.RESOURCE_TYPES[c]));
            builder.Append(BuildDictionaryEntry("address", DictionaryConstants.ADDRESS[c].Replace(@"""", "''"), true));
            builder.Append("};");
            builder.AppendLine();

            // Month names come from the first day of each month in the year 2000, formatted with
            // "MMMM" in culture c, so the array holds January to December in order.
            builder.Append("global_monthsDictionary = [");
            for (int i = 1; i <= 12; i++)
            {
                string p = new DateTime(2000, i, 1).ToString("MMMM", c);
                builder.AppendFormat("'{0}',", p);
            }
            builder.Append("];");
            builder.AppendLine();

            // Day i+1 of January 2000 runs from the 2nd, a Sunday, to the 8th, a Saturday. The
            // array therefore follows DayOfWeek order, index 0 Sunday to 6 Saturday.
            builder.Append("global_daysOfWeekDictionary = [");
            for (int i = 1; i <= 7; i++)
            {
                string p = new DateTime(2000, 1, i + 1).ToString("dddd", c);
                builder.AppendFormat("'{0}',", p);
            }
            builder.Append("];");
        }

        /// <summary>
        /// Grid transformer: turns a Page_ScheduledActionDto into the short-named record shape
        /// mapped by RecordStruct. Also reused in ActionProcess to send a failed submission back to
        /// the client.
        /// </summary>
        private static object ScheduledActionsToSerialize(object o)
        {
            // A direct cast, so anything other than a Page_ScheduledActionDto throws
            // InvalidCastException.
            var page_actiondto = (Page_ScheduledActionDto)o;

            var serializableScheduledAction = new SerializableScheduledAction
            {
                wdeRecordId = page_actiondto.Id,
                cName = page_actiondto.Name ?? string.Empty,
                cIsEnabled = page_actiondto.Enabled,
                cRetryDuration = page_actiondto.RetryDuration,
                cRetryTimeout = page_actiondto.RetryTimeout,

                cStartDate = page_actiondto.StartDateString,
                cEndDate = page_actiondto.EndDateString,
                cScheduleType = page_actiondto.ScheduleType,
                cPeriodInt = page_actiondto.PeriodInt,
                cPeriodTime = page_actiondto.PeriodTime,
                cTimes = page_actiondto.SerializedTimes,

                cActionType = page_actiondto.Type,
                decCommand = page_actiondto.CommandId,
                cParamType = page_actiondto.ParamType,
                cParam = page_actiondto.SerializedParameters,
                cParamFileName = page_actiondto.ParamFileName,

                cHasExportFolder = page_actiondto.HasExportFolder,
                cExportFolder = page_actiondto.ExportFolder,

                cHasExportEmailRecipients = page_actiondto.HasExportEmailRecipients,
                cExportEmailRecipients = page_actiondto.ExportEmailRecipients,

                cExportVariations = page_actiondto.ExportVariations,
                cExportPeriod = page_actiondto.ExportPeriod,
                cExportUndersampling = page_actiondto.ExportUndersamplingIndex,
                cExportCsv = page_actiondto.HasExportCsv,
                cExportPdf = page_actiondto.HasExportPdf,
                cExportPrint = page_actiondto.HasExportPrint,

                cProfiles = page_actiondto.ProfileKey,
                cFilters = page_actiondto.Filters,
                cCulture = page_actiondto.Culture,

                cPreSelectedDeviceIds = page_actiondto.PreSelectedDeviceIds
            };

            // Only selected days are emitted, each with Active true and DayID as the DayOfWeek
            // number. Monday becomes DayID 1, and an action with no days gets an empty decDays.
            foreach (DayOfWeek day in page_actiondto.Days)
            {
                serializableScheduledAction.decDays.Add(new SerializableDay { DayID = (short)day, Active = true });
            }

            return serializableScheduledAction;
        }

        /// <summary>
        /// Runs the posted user action and returns the action list the service sends back.
        /// "deleting" posts the record id to the delete route. "saving" reads the form, maps it and
        /// posts it. On error both paths set the message and the connector state so the client can
        /// show it. Any other action value returns an empty list, which Page_Load then loads into
        /// the grid.
        /// </summary>
        private List<ScheduledActionDto> ActionProcess()
        {
            var thisUserScheduledActionList = new List<ScheduledActionDto>();

            string wdeUserAction = Request.Form.Get("wdeUserAction");
            var postedScheduledAction = new Page_ScheduledActionDto();

            int id;
            // A missing or non-numeric wdeRecordId leaves id at 0 because TryParse's result is
            // ignored.
            int.TryParse(Request.Form.Get("wdeRecordId"), out id);
            postedScheduledAction.Id = id;
            string idString = postedScheduledAction.Id.ToString(CultureInfo.InvariantCulture);

            switch (wdeUserAction)
            {
                case ("deleting"):
                    {
                        Dto<SchedulerActionSaveResponseDto> dtoActionResult = Post<int?, SchedulerActionSaveResponseDto>(id, "settings-scheduler", "actions", "delete").Data;

                        thisUserScheduledActionList = dtoActionResult.Result.ScheduledActions;

                        // A delete error is reported to the connector as a failed save, with user
                        // action "saving", so the client takes the same error path for both
                        // operations.
                        if (dtoActionResult.IsError)
                        {
                            GeneralMessage1.Text = dtoActionResult.Message;
                            GenericClientServerConnector1.RecordId = idString;

                            GenericClientServerConnector1.UserAction = ("saving");
                            GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
                        }
                    }
                    break;

                case ("saving"):
                    {
                        postedScheduledAction = ReadPostedData(postedScheduledAction);
                        var mapped = Map(postedScheduledAction);

                        Dto<SchedulerActionSaveResponseDto> dtoActionResult = Post<ScheduledActionPostedDto, SchedulerActionSaveResponseDto>(mapped, "settings-scheduler", "actions").Data;

                        thisUserScheduledActionList = dtoActionResult.Result.ScheduledActions;

                        // Set before the error check, so the connector gets the id of the action
                        // as the service returned it, whether the save succeeded or not.
                        GenericClientServerConnector1.RecordId = dtoActionResult.Result.PostedAction.Id.ToString();

                        if (dtoActionResult.IsError)
                        {
                            GeneralMessage1.Text = dtoActionResult.Message;

                            GenericClientServerConnector1.UserAction = "saving";
                            // Service-side validation errors get ErrorOnValidate; every other
                            // failure is ErrorOnSave.
                            if (dtoActionResult.Result.IsValidationError)
                                GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnValidate;
                            else
                                GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;

                            //Sovrascrive il contenuto di Jsonstartup
                            //Mette a disposizione una struttura puntata da LiteralJsInputs.Text ogni volta che viene fatto aggiornamento
                            var serializable = new Page_ScheduledActionDto(dtoActionResult.Result.PostedAction, this);
                            // Serialized with the same transformer as grid rows, from the
                            // service's copy of the posted action, so the client can refill the
                            // form in the record shape it already reads.
                            GenericClientServerConnector1.UserActionResultSubmittedData = ScheduledActionsToSerialize(serializable);
                        }
                    }
                    break;
            }

            return thisUserScheduledActionList;
        }

        /// <summary>
        /// Day grid items with ids 0 to 6. The service objects are cast to object because the
        /// grid's ObjectList holds objects.
        /// </summary>
        private List<object> GenerateDayList()
        {
            return new List<GenericObject>
            {
                new GenericObject(0, Translate(12)),
                new GenericObject(1, Translate(13)),
                new GenericObject(2, Translate(14)),
                new GenericObject(3, Translate(15)),
                new GenericObject(4, Translate(16)),
                new GenericObject(5, Translate(17)),
                new GenericObject(6, Translate(18))
            }.Cast<object>().ToList();
        }

        /// <summary>
        /// Wraps the dictionary script from InitializeJsDictionaryArrays in a script block with
        /// CDATA comment markers and puts it into the javascriptArrays literal.
        /// </summary>
        private void InitializeJsArrays()
        {
            var builder = new StringBuilder();

            builder.AppendLine(@"<script language='JavaScript' type='text/JavaScript'>");
            builder.AppendLine(@"//<![CDATA[""");
            builder.AppendLine();
            InitializeJsDictionaryArrays(builder, CultureInfo);
            builder.AppendLine(@"//]]>");
            builder.AppendLine(@"</script>");

            //metto a disposizione una indirezione sotto @javascriptArrays.Text
            javascriptArrays.Text = builder.ToString();
        }

        /// <summary>
        /// Fills the actions grid. The transformer is set again before ObjectList so each row is
        /// serialized through ScheduledActionsToSerialize. Each service DTO is wrapped in a
        /// Page_ScheduledActionDto using this page's culture.
        /// </summary>
        private void LoadData(List<ScheduledActionDto> scheduledActionList)
        {
            GenericGrid.GetObjectToSerialize transformerSchedulerActions = ScheduledActionsToSerialize;

            gGridScheduledActions.Transformer = transformerSchedulerActions;
            // Select is lazy; the ToList call on the next line is where the DTO wrappers are
            // actually built.
            IEnumerable<Page_ScheduledActionDto> ess = scheduledActionList.Select(c => new Page_ScheduledActionDto(c, this));
            gGridScheduledActions.ObjectList = ess.Cast<object>().ToList();


            // The e-mail validator's label is the popup button markup generated for this page.
            genericDirectOutputEmailValidator.Label = RecipientsValidationPopup.GenerateMailValidationHtmlButton_ForCallerPage(this);
        }

        /// <summary>
        /// Shows interface, port and device-count columns with selection checkboxes on the first
        /// level. On the second level it shows the calculated name but hides the address and
        /// resource-count columns.
        /// </summary>
        private void LoadNetworksGrid(NetworkGridSiteDto siteDto)
        {
            NetworksGrid1.Networks = siteDto.Networks;
            NetworksGrid1.Level1Compressed = false;
            NetworksGrid1.ShowLevel = VisibleLevel.OneTwo;
            NetworksGrid1.DisableDevicesInNoLink = false;

            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1DevicesCount.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2Address.ToString()].Visible = false;
            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2CalculatedName.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2ResourcesCount.ToString()].Visible = false;
        }

        /// <summary>
        /// Runs in a fixed order. AJAX requests are answered and cut off first. Then the grids and
        /// dropdowns are built from one service call, the RecordStruct mapping is set, and on
        /// postback the save or delete runs and the grid is reloaded with the returned list.
        /// Labels, the device filter and the script dictionaries are written last.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsRixRequest())
            {
                ProcessRix();
                // Ends the response after ProcessRix so the branches that return without ending it
                // do not go on to render the page. In classic ASP.NET this stops the rest of
                // Page_Load.
                Response.End();
            }

            SetJsStartupData();

            GenericGrid.GetObjectToSerialize transformerSchedulerActions = ScheduledActionsToSerialize;

            gGridScheduledActions.Transformer = transformerSchedulerActions;
            gGridDays.ObjectList = GenerateDayList();

            // One call returns the filter popup, profiles, commands, undersampling list, network
            // site and the current scheduled actions; the steps below all read from it.
            var dto1 = Get<Dto<SchedulerActionsDto>>("settings-scheduler", "actions").Data;
            adaptiveFilter.SetDto(dto1.Result.FilterPopup);

            // The dropdowns must be filled before ActionProcess, because ReadPostedData reads
            // posted values from these controls.
            PopulateDdlScheduleType();
            PopulateDdlActionType();
            PopulateDdlProfiles(dto1.Result.Profiles);
            PopulateDdlParametersType();
            PopulateDdlCommands(dto1.Result.Commands);

            PopulateDdlExportPeriod();
            PopulateDdlExportUndersamplings(dto1.Result.UnderSamplingList);

            LoadNetworksGrid(dto1.Result.Site);
            LoadData(dto1.Result.ScheduledActions);

            // Maps client-side field names to the SerializableScheduledAction field names, with
            // decDays mapped to DayID and Active. The JSON is HTML-encoded before it is given to
            // the connector.
            GenericClientServerConnector1.RecordStruct = Context.Server.HtmlEncode("{\"recid\":\"wdeRecordId\",\"atype\":\"cActionType\",\"periodInt\":\"cPeriodInt\",\"periodTime\":\"cPeriodTime\",\"filters\":\"cFilters\",\"preSelectedDeviceIds\":\"cPreSelectedDeviceIds\",\"culture\":\"cCulture\",\"name\":\"cName\",\"isEnabled\":\"cIsEnabled\",\"paramType\":\"cParamType\",\"param\":\"cParam\",\"paramFileName\":\"cParamFileName\",\"profiles\":\"cProfiles\",\"exportVariations\":\"cExportVariations\",\"exportPeriod\":\"cExportPeriod\",\"exportUndersampling\":\"cExportUndersampling\",\"hasExportFolder\":\"cHasExportFolder\",\"exportFolder\":\"cExportFolder\",\"exportCsv\":\"cExportCsv\",\"exportPdf\":\"cExportPdf\",\"exportPrint\":\"cExportPrint\",\"hasExportEmailRecipients\":\"cHasExportEmailRecipients\",\"exportEmailRecipients\":\"cExportEmailRecipients\",\"stype\":\"cScheduleType\",\"retryDuration\":\"cRetryDuration\",\"retryTimeout\":\"cRetryTimeout\",\"commandID\":\"decCommand\",\"times\":\"cTimes\",\"startDateString\":\"cStartDate\",\"endDateString\":\"cEndDate\",\"decDays\":{\"subid\":\"DayID\",\"subvalue\":\"Active\"}}");

            // On postback the grid is loaded twice. The first load above shows the list fetched at
            // page start, and this one replaces it with the list the save or delete returned.
            if (IsPostBack)
            {
                List<ScheduledActionDto> list = ActionProcess();
                dto1.Result.ScheduledActions = list;
                LoadData(dto1.Result.ScheduledActions);
            }

            SetLabels();
            SetFilter();
            InitializeJsArrays();
        }

        /// <summary>
        /// The string ids "0", "1" and "2" match the Type codes set by the Page_ScheduledActionDto
        /// constructor and switched on by Map.
        /// </summary>
        private void PopulateDdlActionType()
        {
            var availableElements = new List<object>
            {
                new GenericObject("0", DictionaryConstants.COMMAND[CultureCode]),
                new GenericObject("1", DictionaryConstants.PARAMETER_WRITING[CultureCode]),
                new GenericObject("2", DictionaryConstants.DATA_EXPORT[CultureCode])
            };

            cActionType.AvailableList = availableElements;
        }

        /// <summary>
        /// Both branches build the same id/name list from the service's commands; only the offline
        /// check decides which branch runs.
        /// </summary>
        private void PopulateDdlCommands(List<IdNameDto<string, string>> commands)
        {
            if (!SessionHelper.IsInOfflineNetworkMode)
            {
                var availableElements = commands.Select(d => new GenericObject(d.Id, d.Name)).Cast<object>().ToList();
                decCommand.AvailableList = availableElements;
                return;
            }

            var availableElementsWithNoCommand = commands.Select(d => new GenericObject(d.Id, d.Name)).Cast<object>().ToList();
            decCommand.AvailableList = availableElementsWithNoCommand;
        }

        /// <summary>
        /// Export period ids 0 to 2 are parsed back with Convert.ToInt32 in ReadPostedData and
        /// stored as ExportPeriod.
        /// </summary>
        private void PopulateDdlExportPeriod()
        {
            var availableElements = new List<object>
            {
                new GenericObject("0", DictionaryConstants.FLASH[CultureCode]),
                new GenericObject("1", DictionaryConstants.DAILY[CultureCode]),
                new GenericObject("2", DictionaryConstants.WEEKLY[CultureCode])
            };

            cExportPeriod.AvailableList = availableElements;
        }

        /// <summary>
        /// Undersampling entries come from the service's id/name list as they are; the chosen id is
        /// later parsed as ExportUndersamplingIndex.
        /// </summary>
        private void PopulateDdlExportUndersamplings(List<IdNameDto<string, string>> undersamplingList)
        {
            List<object> availableElements = undersamplingList.Select(x => new GenericObject(x.Id, x.Name)).Cast<object>().ToList();
            cExportUndersampling.AvailableList = availableElements;
        }

        /// <summary>
        /// Id "0" is the parameter map file and "1" is inline parameters, matching ParamType in the
        /// constructor and in Map.
        /// </summary>
        private void PopulateDdlParametersType()
        {
            var availableElements = new List<object>
            {
                new GenericObject("0", DictionaryConstants.PARAMETER_MAP[CultureCode]),
                new GenericObject("1", DictionaryConstants.PARAMETERS[CultureCode])
            };

            cParamType.AvailableList = availableElements;
        }

        private void PopulateDdlProfiles(List<IdNameDto<string, string>> profiles)
        {
            var availableElements = new List<object>();

            foreach (var profile in profiles)
            {
                availableElements.Add(new GenericObject(profile.Id, profile.Name));
            }

            cProfiles.AvailableList = availableElements;
        }

        /// <summary>
        /// Ids start at 1 and line up with the ScheduleType cases in Map. ScheduleType 0 has no
        /// entry here.
        /// </summary>
        private void PopulateDdlScheduleType()
        {
            var availableElements = new List<object>
            {
                new GenericObject("1", DictionaryConstants.PERIODIC[CultureCode]),
                new GenericObject("2", DictionaryConstants.DAILY[CultureCode]),
                new GenericObject("3", DictionaryConstants.WEEKLY[CultureCode]),
                new GenericObject("4", DictionaryConstants.ONDEMAND[CultureCode])
            };

            cScheduleType.AvailableList = availableElements;
        }

        /// <summary>
        /// Fills the passed DTO from the raw form fields and returns it. The controls are first
        /// told to read their own posted values, and the day grid's structure is loaded. Text
        /// fields go over unchanged, checkboxes become true when their field is non-empty, and
        /// numeric fields are parsed with Convert. The selected weekday keys are then added to
        /// Days.
        /// </summary>
        private Page_ScheduledActionDto ReadPostedData(Page_ScheduledActionDto postedScheduledAction)
        {
            // These flags make the listed controls take their state from the post, which the
            // decDays.SelectedKeys loop below relies on.
            cName.ReadFromPost = true;
            cIsEnabled.ReadFromPost = true;
            decDays.ReadFromPost = true;

            cScheduleType.ReadFromPost = true;
            cActionType.ReadFromPost = true;
            cParamType.ReadFromPost = true;
            cCulture.ReadFromPost = true;

            decCommand.ReadFromPost = true;
            cProfiles.ReadFromPost = true;
            decDays.ReadFromPost = true;

            gGridDays.LoadRenderingStructure();

            // A missing name becomes an empty string, and surrounding whitespace is removed.
            postedScheduledAction.Name = (Request.Form.Get("cName") ?? "").Trim();
            // A checkbox counts as checked when its field is posted with any non-empty value; an
            // unchecked box is not posted and reads false.
            postedScheduledAction.Enabled = !string.IsNullOrEmpty(Request.Form.Get("cIsEnabled"));

            // Passes the current time as the third argument of the date picker helper for the
            // start date field.
            postedScheduledAction.StartDate = JsDateTimePickerHelper.GetDateTime(Request, "cStartDate", DateTime.Now);
            // An empty or missing end date field gives a null EndDate, which the service receives
            // as no end.
            if (!string.IsNullOrEmpty(Request.Form.Get("cEndDate") ?? ""))
                postedScheduledAction.EndDate = JsDateTimePickerHelper.GetDateTime(Request, "cEndDate", DateTime.Now);
            else
                postedScheduledAction.EndDate = null;

            // Convert.ToInt16 turns a missing field into 0 but throws FormatException on
            // non-numeric text. A posted "3" gives ScheduleType 3, weekly.
            postedScheduledAction.ScheduleType = Convert.ToInt16(Request.Form.Get("cScheduleType"));
            postedScheduledAction.Type = Convert.ToInt16(Request.Form.Get("cActionType"));
            postedScheduledAction.ParamType = Convert.ToInt16(Request.Form.Get("cParamType"));

            postedScheduledAction.RetryDuration = Request.Form.Get("cRetryDuration");
            postedScheduledAction.RetryTimeout = Request.Form.Get("cRetryTimeout");

            // A missing period leaves the field at 0, which the PeriodInt getter reports as 1.
            if (!string.IsNullOrEmpty(Request.Form.Get("cPeriodInt")))
            {
                postedScheduledAction.PeriodInt = Convert.ToInt32(Request.Form.Get("cPeriodInt"));
            }

            postedScheduledAction.PeriodTime = Request.Form.Get("cPeriodTime");
            postedScheduledAction.SerializedTimes = Request.Form.Get("cTimes");

            postedScheduledAction.CommandId = Request.Form.Get("decCommand");

            List<String> list = new List<string>();
            // Each present field from decArg0 to decArg9 is added in index order and absent ones
            // are skipped. Posting decArg0="5" and decArg2="on" gives "5|on", so the argument
            // positions are not kept.
            for (int idx = 0; idx < MaximumCommandArguments; ++idx)
            {
                string s = Request.Form.Get("decArg" + idx);
                if (null != s)
                {
                    list.Add(s);
                }
            }
            // Arguments are joined with "|", so an argument that itself contains "|" cannot be
            // told apart from two arguments.
            postedScheduledAction.CommandArguments = string.Join("|", list);

            postedScheduledAction.SerializedParameters = Request.Form.Get("cParam");
            postedScheduledAction.ParamFileName = Request.Form.Get("cParamFileName");

            string profileKey = Request.Form.Get("cProfiles");
            postedScheduledAction.ProfileKey = profileKey;
            postedScheduledAction.ExportPeriod = Convert.ToInt32(Request.Form.Get("cExportPeriod"));
            postedScheduledAction.ExportVariations = !string.IsNullOrEmpty(Request.Form.Get("cExportVariations"));
            postedScheduledAction.ExportUndersamplingIndex = Convert.ToInt32(Request.Form.Get("cExportUndersampling"));
            postedScheduledAction.HasExportFolder = !string.IsNullOrEmpty(Request.Form.Get("cHasExportFolder"));
            postedScheduledAction.ExportFolder = Request.Form.Get("cExportFolder");
            postedScheduledAction.HasExportEmailRecipients = !string.IsNullOrEmpty(Request.Form.Get("cHasExportEmailRecipients"));
            postedScheduledAction.ExportEmailRecipients = Request.Form.Get("cExportEmailRecipients");
            postedScheduledAction.HasExportCsv = !string.IsNullOrEmpty(Request.Form.Get("cExportCsv"));
            postedScheduledAction.HasExportPdf = !string.IsNullOrEmpty(Request.Form.Get("cExportPdf"));
            postedScheduledAction.HasExportPrint = !string.IsNullOrEmpty(Request.Form.Get("cExportPrint"));
            postedScheduledAction.Filters = Request.Form.Get("cFilters");

            // Keys are split on '_' and the second part is the day number. A key such as "x_1"
            // adds Monday. A key without '_' makes the indexer throw.
            foreach (var selectedKey in decDays.SelectedKeys)
            {
                var day = (DayOfWeek)Convert.ToInt16(selectedKey.Split('_')[1]);
                postedScheduledAction.Days.Add(day);
            }

            return postedScheduledAction;
        }

        /// <summary>
        /// Builds the service's posted DTO. The action payload follows Type: 0 is a command, 1 is
        /// parameter writing and 2 is data export. The schedule object follows ScheduleType from 1
        /// to 4. Name, state, id, retry settings and dates are copied in every case, while a Type
        /// or ScheduleType outside these values leaves that part unset.
        /// </summary>
        private ScheduledActionPostedDto Map(Page_ScheduledActionDto  toSave)
        {
            var dto = new ScheduledActionPostedDto();

            // Filters are sent only for command and parameter writing actions. A data export gets
            // no Filters value.
            switch (toSave.Type)
            {
                case 0: //command
                    dto.Filters = toSave.Filters;
                    dto.Command = new ScheduledCommandDto
                    {
                        CommandId = toSave.CommandId,
                        CommandArguments = toSave.CommandArguments
                    };
                    break;
                case 1: //parameter
                    dto.Filters = toSave.Filters;

                    var dtoP = new ScheduledActionParameterWritingDto();
                    // ParamType 0 sends only the file name and any other value sends only the
                    // inline parameters; the unused one stays unset.
                    if (toSave.ParamType == 0)
                        dtoP.ParamFileName = toSave.ParamFileName;
                    else
                        dtoP.SerializedParameters = toSave.SerializedParameters;
                    dto.ParameterWriting = dtoP;

                    break;
                case 2: //data export
                    var dtoEx = new SchedualedDataExportDto
                    {
                        ProfileKey = toSave.ProfileKey,
                        HasExportFolder = toSave.HasExportFolder,
                        ExportFolder = toSave.ExportFolder,
                        HasExportEmailRecipients = toSave.HasExportEmailRecipients,
                        ExportEmailRecipients = toSave.ExportEmailRecipients,
                        ExportPeriod = toSave.ExportPeriod,
                        ExportVariations = toSave.ExportVariations,
                        ExportUndersamplingIndex = toSave.ExportUndersamplingIndex,
                        HasExportCsv = toSave.HasExportCsv,
                        HasExportPdf = toSave.HasExportPdf,
                        HasExportPrint = toSave.HasExportPrint
                    };
                    dto.DataExport = dtoEx;
                    break;
            }

            dto.Name = toSave.Name;
            dto.Enabled = toSave.Enabled;
            dto.Id = toSave.Id;

            dto.RetryDuration = toSave.RetryDuration;
            dto.RetryTimeout = toSave.RetryTimeout;

            dto.StartDate = toSave.StartDate;
            dto.EndDate = toSave.EndDate;

            // Only the schedule object that matches ScheduleType is created. Weekly passes on the
            // same Days list held by the page DTO.
            switch (toSave.ScheduleType)
            {
                case 1: //Periodica
                    dto.ScheduleTimePeriodic = new ScheduleTimePeriodic { PeriodTime = toSave.PeriodTime };
                    break;
                case 2: //Giornaliera
                    dto.ScheduleTimeDaily = new ScheduleTimeDaily { PeriodInt = toSave.PeriodInt, SerializedTimes = toSave.SerializedTimes };
                    break;
                case 3: //Settimanale
                    dto.ScheduleTimeWeekly = new ScheduleTimeWeekly { PeriodInt = toSave.PeriodInt, SerializedTimes = toSave.SerializedTimes, Days = toSave.Days };
                    break;
                case 4: //On demand

                    dto.ScheduleTimeOnDemand = new ScheduleTimeOnDemand();
                    break;
            }

            return dto;
        }

        /// <summary>
        /// Renders the device search filter as inline markup into literalDeviceSearch, using the
        /// page culture and the third column (1-based) for the description.
        /// </summary>
        private void SetFilter()
        {
            var filter = new NetworkFilterDevicesSection
            {
                Visible = true,
                ColumnDescriptionPosition1Based = 3,
                CultureInfo = CultureInfo
            };

            //Modifica fatta per il filtro nel Mode
            literalDeviceSearch.Text = filter.RenderInline();
        }

        #endregion //Metodi

        #region Nuovo Scheduler

        protected override void SetImages()
        {
        }

        /// <summary>
        /// Passes the client one flag, whether the session is in offline network mode, through the
        /// startup data literal.
        /// </summary>
        private void SetJsStartupData()
        {
            var jsData = new
            {
                IsOfflineSolution = SessionHelper.IsInOfflineNetworkMode
            };
            LiteralJsStartupData.SetStartUpData(jsData);
        }

        /// <summary>
        /// Sets every visible text in the page culture, partly through Translate and partly by
        /// direct dictionary lookups. In offline network mode the profile label shows a different
        /// message, and the toolbar's filter preview is hidden.
        /// </summary>
        protected override void SetLabels()
        {
            scheduledActionListTitle.InnerText = Translate(DictionaryConstants.ACTIONS);
            colName.HeaderText = Translate(DictionaryConstants.NAME);
            colType.HeaderText = Translate(DictionaryConstants.TYPE);
            scheduleTitle.InnerText = Translate(DictionaryConstants.EXECUTION_SCHEDULE);
            actionTitle.InnerText = Translate(DictionaryConstants.ACTION);
            filtersTitle.InnerText = Translate(DictionaryConstants.DEVICES);
            dayOfTheWeekTitle.InnerText = DictionaryConstants.DAYS_OF_THE_WEEK[CultureCode];
            excecutionTimesTitle.InnerText = DictionaryConstants.EXECUTION_TIMES[CultureCode];
            parametersTitle.InnerText = DictionaryConstants.PARAMETERS[CultureCode];
            lblCommand.Label = Translate(DictionaryConstants.COMMAND);
            cHasExportFolder.Label = DictionaryConstants.FOLDER[CultureCode] + ":";
            cHasExportEmailRecipients.Label = DictionaryConstants.EMAIL_RECIPIENTS[CultureCode] + ":";
            lblScheduleType.Label = Translate(DictionaryConstants.TYPE);
            lblActionType.Label = Translate(DictionaryConstants.TYPE);
            lblParamType.Label = Translate(DictionaryConstants.TYPE);
            lblParFileName.Label = DictionaryConstants.FILE_NAME[CultureCode];

            if (SessionHelper.IsInOfflineNetworkMode)
            {
                lblProfile.Label = Translate(DictionaryConstants.DEVICE_TEMPLATE_WILL_BE_CHOSEN_IN_THE_PHYSICAL_NETWORK);
            }
            else
            {
                lblProfile.Label = DictionaryConstants.PROFILE[CultureCode];
            }
            
            lblFilterLanguage.Label = DictionaryConstants.LANGUAGE[CultureCode];
            lblName.Label = Translate(DictionaryConstants.NAME);
            lblPeriodInt.Label = DictionaryConstants.PERIOD[CultureInfo];
            lblPeriodTime.Label = DictionaryConstants.PERIOD[CultureInfo];
            lblStartDate.Label = DictionaryConstants.START_DATE[CultureInfo];
            lblEndDate.Label = DictionaryConstants.END_DATE[CultureInfo];
            lblRetryDuration.Label = DictionaryConstants.RETRY_DURATION[CultureInfo];
            lblRetryTimeout.Label = DictionaryConstants.RETRY_INTERVAL[CultureCode];
            time_emptyMessage.InnerText = DictionaryConstants.NO_TIME_DEFINED[CultureInfo];
            param_emptyMessage.InnerText = DictionaryConstants.NO_PARAMETER_DEFINED[CultureInfo];
            param_new_label.InnerText = DictionaryConstants.LABEL[CultureInfo];
            param_new_value.InnerText = DictionaryConstants.VALUE[CultureInfo];
            param_case_sensitive.InnerText = "(" + DictionaryConstants.CASE_SENSITIVE[CultureInfo] + ")";
            btnManageFilters.Attributes["value"] = DictionaryConstants.EDIT[CultureInfo];

            lblExportPeriod.Label = DictionaryConstants.PERIOD[CultureInfo];
            lblExportUndersampling.Label = DictionaryConstants.UNDERSAMPLING[CultureInfo];
            cExportVariations.Label = DictionaryConstants.EXPORT_VARIATIONS[CultureInfo];
            cExportCsv.Label = DictionaryConstants.EXPORT_CSV[CultureInfo];
            cExportPdf.Label = DictionaryConstants.EXPORT_PDF[CultureInfo];
            cExportPrint.Label = DictionaryConstants.PRINT[CultureInfo];

            cIsEnabled.Label = DictionaryConstants.ENABLED[CultureInfo];

            lblColSelectAllDevices.Text = Translate(DictionaryConstants.ALL_DEVICES);

            ToolBar1.FilterPreviewVisible = !SessionHelper.IsInOfflineNetworkMode;
        }

        /// <summary>
        /// Builds a three-level page title: settings, scheduler, actions.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.SCHEDULER));
            PageTitle1.AddLevel(Translate(DictionaryConstants.ACTIONS));
        }

        protected override int BusinessFunctionId => 0;

        #endregion Nuovo Scheduler
    }
}
