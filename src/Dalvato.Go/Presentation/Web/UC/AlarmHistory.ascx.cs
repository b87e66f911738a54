/*
 * User control that renders the detail popup of one historical alarm instance, identified by the
 * "ai" request value, and saves its note. Render writes a hidden "ai" input, fetches the instance
 * through the page's Get, and emits a header, a status trace, rising and falling action tables and
 * a note textarea. SaveAlarmInstance posts the note to the same resource and stores the returned
 * instance, which Render later replaces with a fresh fetch. Free-text fields are HTML-encoded,
 * while timestamps, states and outcomes are written in their default string form.
 */
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Alarms;
using Dalvato.Go.Constants;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class AlarmHistory : WebUserControl
    {
        /// <summary>
        /// Matches the name and id of the note textarea written by WriteAlarmNote, so the posted
        /// note can be read under this key.
        /// </summary>
        public const string InputName = "alarmnote";

        /// <summary>
        /// Users lacking this permission get a read-only, disabled textarea.
        /// </summary>
        private const int AlarmNotePermissionId = 119;
        
        public void SaveAlarmInstance(string note)
        {
            // int.Parse throws on a missing or non-numeric "ai" value; the round trip through int
            // turns "007" into "7". The request goes to alarms/history-detail/{id}/note with the
            // note as body.
            var response = ((BaseWebPage)Page).Post<string, HistoricalAlarmInstanceDto>(
                note,
                "alarms",
                "history-detail", int.Parse(Request["ai"]).ToString(),
                "note",
                null
                );
            // On failure the previously held instance stays unchanged and nothing is reported.
            if (!response.IsSuccessStatusCode)
            {
                return;
            }
            HistoricalAlarmInstance = response.Data.Result;
        }

        private HistoricalAlarmInstanceDto HistoricalAlarmInstance { get; set; }

        protected override void Render(HtmlTextWriter stream)
        {
            // Parsed before any output, so a bad "ai" value throws before the wrapper div is
            // opened.
            var alarmInstanceId = int.Parse(Request["ai"]);
            // The {0} placeholder is filled by the Write overload that takes format arguments; an
            // integer needs no encoding.
            stream.Write(@"<input type=""hidden"" name=""ai"" value=""{0}"">
                  <div id=""pnlWrapperAlarmHistoryPopup"">", alarmInstanceId);
            var response = ((BaseWebPage)Page).Get<Dto<HistoricalAlarmInstanceDto>>("alarms", "history-detail", alarmInstanceId.ToString());
            // A null Result selects the not-found message below instead of the detail sections.
            HistoricalAlarmInstance = response.Data.Result;
            if (HistoricalAlarmInstance == null)
            {
                stream.Write(Translate(DictionaryConstants.REQUESTED_ALARM_INSTANCE_DOES_NOT_EXIST));
            }
            else
            {
                var deviceName = HistoricalAlarmInstance.DeviceName;
                var alarmName = HistoricalAlarmInstance.AlarmName;
                var alarmCode = HistoricalAlarmInstance.AlarmCode;

                WriteHeader(stream, deviceName, alarmCode, alarmName);
                WriteInstanceTrace(stream, HistoricalAlarmInstance);
                
                // Actions are split by edge, rising ones under the Active heading and the rest
                // under Inactive; each table is written even when it has no rows.
                WriteActions(stream, true, HistoricalAlarmInstance.Detail.Actions.Where(x => x.IsRising));
                WriteActions(stream, false, HistoricalAlarmInstance.Detail.Actions.Where(x => !x.IsRising));

                WriteAlarmNote(stream, HistoricalAlarmInstance.Detail.Note);
            }
            stream.Write("</div>");
        }

        private void WriteActions(HtmlTextWriter stream, bool transitionEdgeIsRising, IEnumerable<HistoricalAlarmActionDto> actions)
        {
            // Writes the heading and a five-column header row; the loop below must emit exactly
            // five cells per row to match it.
            stream.Write(@"<h4><span>{0}</h4>
                    <table class=""actions"">
                        <tr>
                            <th scope=""col"">{1}</th>
                            <th scope=""col"">{2}</th>
                            <th scope=""col"">{3}</th>
                            <th scope=""col"">{4}</th>
                            <th scope=""col"">{5}</th>
                        </tr>",Translate(transitionEdgeIsRising ? DictionaryConstants.ACTIVE : DictionaryConstants.INACTIVE),
                       Translate(DictionaryConstants.DATE_AND_TIME),
                       Translate(DictionaryConstants.ACTION), 
                       Translate(DictionaryConstants.SETTINGS), 
                       Translate(DictionaryConstants.ROUTING_STATUS), 
                       Translate(DictionaryConstants.ROUTING_RETRIES));
            foreach (var action in actions)
            {
                // Example: category "Mail" with action "Notify" gives "Mail, Notify", while an
                // empty or null category gives just "Notify".
                var actionName = !string.IsNullOrEmpty(action.CategoryName) ? action.CategoryName + ", " + action.BusinessActionName : action.BusinessActionName;
                // The description fills the Settings column; name and description are encoded,
                // while timestamp, outcome and retry count are not.
                stream.Write("<tr><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td><td>{4}</td></tr>", 
                       action.TimeStamp, HttpUtility.HtmlEncode(actionName), HttpUtility.HtmlEncode(action.BusinessActionDesciption), action.Outcome, action.RetryCount);
            }
            stream.Write("</table>");
        }
        
        private void WriteAlarmNote(HtmlTextWriter stream, string note)
        {
        	// An empty string leaves the textarea editable; otherwise both readonly and disabled
        	// are added, and a disabled field is not submitted with its form.
        	var isReadonly = SessionHelper.HasPermission(AlarmNotePermissionId) ? "" : @"readonly=""readonly"" disabled";
            // The stored note is HTML-encoded inside the textarea so any markup in it shows as
            // plain text.
            var s = @"<h4><span>"+Translate(DictionaryConstants.ALARM_NOTE)+ @"</span></h4>
                    <form>
                        <table class=""actions"">
                            <tr><th><textarea id=""alarmnote"" name=""alarmnote"" "+isReadonly+@" style=""width:750px; font-size:normal; font-family:Verdana, sans serif"">"+ HttpUtility.HtmlEncode(note) + "</textarea></th></tr>" + @"
                        </table>
                    </form>";
            stream.Write(s);
        }

        private void WriteHeader(HtmlTextWriter stream, string deviceName, string alarmCode, string alarmName)
        {
            // Element ids are fixed strings, so they stay the same wherever the control is placed.
            stream.Write(@"<h3><span>{0}</span></h3>
                        <p><strong><span id=""ctl00_ContentArea_txtDevice"">{1}</span></strong>: <span id=""Span1"">{2}</span></p>
                        <p><strong><span id=""ctl00_ContentArea_txtCode"">{3}</span></strong>: <span id=""ctl00_ContentArea_txtBeginCode"">{4}</span></p>
                        <p><strong><span id=""ctl00_ContentArea_txtResource"">{5}</span></strong>: <span id=""ctl00_ContentArea_txtBeginResource"">{6}</span></p>",
                        Translate(DictionaryConstants.ALARM_DETAILS),
                        Translate(DictionaryConstants.DEVICE), HttpUtility.HtmlEncode(deviceName), 
                        Translate(DictionaryConstants.CODE), HttpUtility.HtmlEncode(alarmCode),
                        Translate(DictionaryConstants.ALARM), HttpUtility.HtmlEncode(alarmName));
        }

        private void WriteInstanceTrace(HtmlTextWriter stream, HistoricalAlarmInstanceDto alarmInstance)
        {
            stream.Write(@"<h4><span>{0}</span></h4>
                  <table class=""actions"">
                    <tr>
                        <th scope=""col"">{1}</th>
                        <th scope=""col"">{2}</th>
                        <th scope=""col"">{3}</th>
                    </tr>", Translate(DictionaryConstants.ALARM_INSTANCE_TRACE), 
                            Translate(DictionaryConstants.DATE_AND_TIME), 
                            Translate(DictionaryConstants.ALARM_INTERNAL_STATUS), 
                            Translate(DictionaryConstants.ALARM_EXTERNAL_STATUS));
            
                // A state is bolded only when it changed in that row; external changes flagged
                // irrelevant are not bolded.
                foreach(var status in alarmInstance.Detail.Statuses)
                {
                    stream.Write("<tr><td>{0}</td><td>{1}{2}{3}</td><td>{4}{5}{6}</td></tr>",
                        status.Timestamp,
                        status.IsInternalChanged ? "<strong>" : "",
                        status.AlarmInternalState,
                        status.IsInternalChanged ? "</strong>" : "",
                        status.IsExternalChanged && !status.IsExternalIrrelevant ? "<strong>" : "",
                        status.ExternalState,
                        status.IsExternalChanged && !status.IsExternalIrrelevant ? "</strong>" : "");
                }
            

            stream.Write("</table>");
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }
    }
}
