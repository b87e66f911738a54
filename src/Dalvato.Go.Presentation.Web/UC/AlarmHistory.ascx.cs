/*
 * Renders the details popup for one stored alarm instance, picked by the integer "ai" request
 * value, and saves an operator note back to it. Render writes raw HTML straight to the output
 * stream: a hidden "ai" input, a header, the status trace, the rising-edge and falling-edge action
 * tables, and a textarea holding the note. SaveAlarmInstance reloads the instance from the same
 * "ai" value, sets the note on it and on any live alarm whose current instance has the same
 * persistence id, then saves the stored record. Both methods load the instance into the shared
 * field themselves, so neither depends on the other having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dalvato.Go.Alarms;
using Dalvato.Go.Alarms.Persistence;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Business.Network.Logical;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class AlarmHistory : WebUserControl
    {
        /// <summary>
        /// Must equal the textarea name that WriteAlarmNote writes as a literal; the two strings
        /// are not linked in code, so a rename has to change both.
        /// </summary>
        public const string InputName = "alarmnote";

        /// <summary>
        /// Assigned by Render and by SaveAlarmInstance from the "ai" request value before they read
        /// it, so it holds nothing from earlier calls.
        /// </summary>
        private HistoricalAlarmInstance historicalAlarmInstance;

        #region Handlers

        /// <summary>
        /// int.Parse throws if "ai" is missing or not a number, before anything is changed.
        /// </summary>
        public void SaveAlarmInstance(string note)
        {
            historicalAlarmInstance = TheSupervisor.Instance.GetAlarmInstance(int.Parse(Request["ai"] as string));
            historicalAlarmInstance.Instance.Note = note;

            // Looks for a running alarm whose CurrentInstance has the same persistence id as the
            // stored instance, so the live object shows the new note as well; alarms with no
            // current instance are skipped by the null check.
            var liveAlarmInstance = TheSupervisor.Instance.AlarmComputer.Alarms.FirstOrDefault(a => a.CurrentInstance != null && a.CurrentInstance.PersistenceState.Id == historicalAlarmInstance.Instance.PersistenceState.Id);
            // When no live alarm matches, only the stored instance gets the note.
            if (liveAlarmInstance?.CurrentInstance != null)
                liveAlarmInstance.CurrentInstance.Note = note;

            // Save is called only on the stored instance; the live instance only has its Note
            // property set.
            historicalAlarmInstance.Instance.Save();
        }
        #endregion

        #region Overrides

        protected override void Render(HtmlTextWriter stream)
        {
            // int.Parse throws before any output is written if "ai" is absent or not numeric; the
            // parsed value is echoed into a hidden input named "ai".
            int ai = int.Parse(Request["ai"] as string);
            stream.Write($"<input type=\"hidden\" name=\"ai\" value=\"{ai}\"><div id=\"pnlWrapperAlarmHistoryPopup\">");

            historicalAlarmInstance = TheSupervisor.Instance.GetAlarmInstance(ai);
            // An unknown id writes only the translated not-found message inside the wrapper div,
            // with no header or tables.
            if (historicalAlarmInstance == null)
            {
                stream.Write(SanitizationHelper.Sanitize(Translate(DictionaryConstants.REQUESTED_ALARM_INSTANCE_DOES_NOT_EXIST)));
            }
            else
            {

                // Actions are split by the stored edge value: only the short value of Rising goes
                // to the first list, and every other value, not just Falling, ends up in the
                // second.
                var rising = new List<AlarmActionPersistenceItem>();
                var falling = new List<AlarmActionPersistenceItem>();

                historicalAlarmInstance.Instance.ActionsTaken.ForEach(subject =>
                {
                    if (subject.TransitionEdge == (short)TransitionEdge.Rising)
                    {
                        rising.Add(subject);
                    }
                    else
                    {
                        falling.Add(subject);
                    }
                });

                // The "code" shown in the header is the numeric ResourceId of the alarm's resource
                // coordinates, passed as the alarmCode argument of WriteHeader.
                ResourceCoordinates resourceId = historicalAlarmInstance.Instance.AlarmCoordinates.ToResource();
                string deviceName = AlarmFormatter.GetDeviceName(historicalAlarmInstance);
                string alarmName = AlarmFormatter.GetAlarmName(CultureInfo, historicalAlarmInstance, TheSupervisor.Instance.AlarmComputer);
                string alarmIndex = resourceId.ResourceId.ToString();

                // The order of these calls sets the order of the sections on the page: header,
                // trace, active actions, inactive actions, note.
                WriteHeader(stream, deviceName, alarmIndex, alarmName);
                WriteInstanceTrace(stream, historicalAlarmInstance);
                WriteActions(stream, TransitionEdge.Rising, rising);
                WriteActions(stream, TransitionEdge.Falling, falling);
                WriteAlarmNote(stream, historicalAlarmInstance.Instance.Note);
            }
            // Written in both branches, so the wrapper div is always closed.
            stream.Write("</div>");
        }

        protected override void SetImages()
        { }

        protected override void SetLabels()
        { }

        #endregion

        #region Private Methods

        /// <summary>
        /// The heading is the ACTIVE text for Rising and INACTIVE for any other edge. One row is
        /// written per action whose BusinessActionId is found in ActionProvider.Actions; an empty
        /// list gives a table with only the header row.
        /// </summary>
        private void WriteActions(HtmlTextWriter stream, TransitionEdge edge, IEnumerable<AlarmActionPersistenceItem> actions)
        {
            stream.Write(
                "<h4><span>" + SanitizationHelper.Sanitize(Translate(edge == TransitionEdge.Rising ? DictionaryConstants.ACTIVE : DictionaryConstants.INACTIVE)) + "</h4>" +
                "<table class=\"actions\">" +
                    "<tr>" +
                        "<th scope=\"col\">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.DATE_AND_TIME)) + "</th>" +
                        "<th scope=\"col\">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.ACTION)) + "</th>" +
                        "<th scope=\"col\">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.SETTINGS)) + "</th>" +
                        "<th scope=\"col\">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.ROUTING_STATUS)) + "</th>" +
                        "<th scope=\"col\">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.ROUTING_RETRIES)) + "</th>" +
                    "</tr>");

            foreach (var actionClosure in actions)
            {
                var action = ActionProvider.Actions.FirstOrDefault(a => a.PersistenceState.Id == actionClosure.BusinessActionId);
                // Actions whose business action no longer exists are dropped without a row or a
                // message.
                if (action == null)
                    continue;

                // The category is looked up only when AlarmCategoryId has a value; if no category
                // matches, the row falls back to the plain action name. With category "Night" and
                // action "Email", the name shown is "Night, Email".
                var category = (actionClosure.AlarmCategoryId.HasValue)
                                   ? TheSupervisor.Instance.AlarmCategories.FirstOrDefault(
                                       c => actionClosure.AlarmCategoryId.HasValue && c.PersistenceState.Id == actionClosure.AlarmCategoryId.Value)
                                   : null;
                string actionName = category != null ? category.Name + ", " + action.Name : action.Name;

                // Timestamp and RetryCount are not sanitized; the timestamp uses the control's
                // culture. Every text column goes through SanitizationHelper.
                stream.Write("<tr>" +
                                 "<td>" + actionClosure.Timestamp.ToString(CultureInfo) + "</td>" +
                                 "<td>" + SanitizationHelper.Sanitize(actionName) + "</td>" +
                                 "<td>" + SanitizationHelper.Sanitize(ActionFormatter.Long(action, "<br/>", CultureInfo)) + "</td>" +
                                 "<td>" + SanitizationHelper.Sanitize(AlarmFormatter.TranslateActionOutcome(CultureInfo, actionClosure.Outcome)) + "</td>" +
                                 $"<td>{actionClosure.RetryCount}</td>" +
                             "</tr>");
            }

            stream.Write("</table>");
        }

        /// <summary>
        /// The sanitized note is placed in a textarea named "alarmnote", the same name as
        /// InputName.
        /// </summary>
        private void WriteAlarmNote(HtmlTextWriter stream, string note)
        {
            stream.Write("<h4><span>" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.ALARM_NOTE)) + "</span></h4>" +
                "<form>" +
                    "<table class=\"actions\">" +
                        "<tr>" +
                            "<th><textarea id=\"alarmnote\" name=\"alarmnote\" style=\"width:750px; font-size:normal; font-family:Verdana, sans serif\">" + SanitizationHelper.Sanitize(note) + "</textarea></th>" +
                        "</tr>" +
                    "</table>" +
                "</form>");
        }

        /// <summary>
        /// Writes three label-and-value paragraphs: device, code and alarm. Labels are translated
        /// and values are sanitized, and the span ids are fixed strings.
        /// </summary>
        private void WriteHeader(HtmlTextWriter stream, string deviceName, string alarmCode, string alarmName)
        {
            stream.Write(
                "<h3><span>" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.ALARM_DETAILS)) + "</span></h3>" +
                "<p>" +
                    "<strong><span id=\"ctl00_ContentArea_txtDevice\">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.DEVICE)) + "</span></strong>" +
                    ": " +
                    "<span id=\"Span1\">" + SanitizationHelper.Sanitize(deviceName) + "</span>" +
                "</p>" +
                "<p>" +
                    "<strong><span id=\"ctl00_ContentArea_txtCode\">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.CODE)) + "</span></strong>" +
                    ": " +
                    "<span id=\"ctl00_ContentArea_txtBeginCode\">" + SanitizationHelper.Sanitize(alarmCode) + "</span>" +
                "</p>" +
                "<p>" +
                    "<strong><span id=\"ctl00_ContentArea_txtResource\">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.ALARM)) + "</span></strong>" +
                    ": " +
                    "<span id=\"ctl00_ContentArea_txtBeginResource\">" + SanitizationHelper.Sanitize(alarmName) + "</span>" +
                "</p>");
        }

        /// <summary>
        /// Writes one row per entry in Statuses, in stored order. A cell is bold when its state
        /// differs from the row before, so the first row is always bold. For internal states A, A,
        /// B the rows are bold, plain, bold.
        /// </summary>
        private void WriteInstanceTrace(HtmlTextWriter stream, HistoricalAlarmInstance alarmInstance)
        {
            stream.Write(
                "<h4><span>" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.ALARM_INSTANCE_TRACE)) + "</span></h4>" +
                "<table class=\"actions\">" +
                    "<tr>" +
                        "<th scope=\"col\">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.DATE_AND_TIME)) + "</th>" +
                        "<th scope=\"col\">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.ALARM_INTERNAL_STATUS)) + "</th>" +
                        "<th scope=\"col\">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.ALARM_EXTERNAL_STATUS)) + "</th>" +
                    "</tr>");

            AlarmStatus previous = null;
            var coordinates = alarmInstance.Instance.AlarmCoordinates.ToResource();

            foreach (var status in alarmInstance.Instance.Statuses)
            {
                string internal_ = AlarmFormatter.GetAlarmInternalState(CultureInfo, status.Value.Internal);
                bool internalStateChanged = previous == null || (previous.Value.Internal != status.Value.Internal);
                string prefix0 = internalStateChanged ? "<strong>" : "";
                string suffix0 = internalStateChanged ? "</strong>" : "";

                // The external column shows NOT_APPLICABLE when the alarm is refractory, or when
                // there is no alarm and the site's resource at these coordinates is a
                // LogicalResource; otherwise it shows the formatted external state.
                bool refractoryAlarm = alarmInstance.Instance.Alarm != null && alarmInstance.Instance.Alarm.AcquisitionStateRefractory;
                bool logicalResourceWithoutAlarm = (alarmInstance.Instance.Alarm == null && TheSupervisor.Instance.CurrentSite[coordinates] is LogicalResource);
                string external = (refractoryAlarm || logicalResourceWithoutAlarm) ? Translate(DictionaryConstants.NOT_APPLICABLE) : AlarmFormatter.GetResourceExternalState(CultureInfo, status.Value.External);
                // This is the same check as refractoryAlarm; for a refractory alarm the external
                // cell is never bold.
                bool externalRefractory = alarmInstance.Instance.Alarm != null && alarmInstance.Instance.Alarm.AcquisitionStateRefractory;
                bool externalStateChanged = previous == null || (previous.Value.External != status.Value.External);
                string prefix1 = (externalStateChanged && !externalRefractory) ? "<strong>" : "";
                string suffix1 = (externalStateChanged && !externalRefractory) ? "</strong>" : "";

                stream.Write("<tr>" +
                                  "<td>" + status.Timestamp.ToString(CultureInfo) + "</td>" +
                                  "<td>" + prefix0 + SanitizationHelper.Sanitize(internal_) + suffix0 +"</td>" +
                                  "<td>" + prefix1 + SanitizationHelper.Sanitize(external) + suffix1 +"</td>" +
                                "</tr>");
                // Updated only after the row is written, so each comparison is made against the
                // row just before it.
                previous = status;
            }

            stream.Write("</table>");
        }
        #endregion
    }
}
