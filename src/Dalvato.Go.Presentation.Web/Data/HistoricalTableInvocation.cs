/*
 * Writes the historical data table as HTML fragments in answer to remote calls. Process reads the
 * exec, count and nextId query values and then starts, continues or cancels the data session's
 * historical request. Render pulls coalescences one at a time through RenderSiteConfiguration and
 * writes device and resource header rows whenever the site or the date changes. Each snapshot row
 * is held back until the variation rows after it have been read, because its expand toggle needs
 * their count. The _lastCoalescence field carries the next unrendered coalescence from the render
 * loop to the paging links that Process writes afterwards.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;

using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Constants;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Presentation.Web.Data {
    /// <summary>
    /// HistoricalTableInvocation.
    /// </summary>
    public class HistoricalTableInvocation: WebRemoteInvocation {
        public override string Key {
            get {
                return "HistoricalTableInvocation";
            }
        }

        const string EndTableRow = "</tr>";

        /// <summary>
        /// Holds the class of the last striped row; the OddEvenClass getter flips it on every read,
        /// so the first snapshot row gets "odd".
        /// </summary>
        private string _oddEvenClass = "evn";
        /// <summary>
        /// Holds the coalescence pulled next but not yet rendered; null means the request has
        /// nothing more, and Process then writes no paging links.
        /// </summary>
        private IHistoricalCoalescence _lastCoalescence;
        /// <summary>
        /// Filled from translations at the start of each valid Process call and sanitized only when
        /// written into header cells.
        /// </summary>
        private string _notPresentUnsanitized;
        private string _offlineUnsanitized;
        private string _timeOfUnsanitized;

        /// <summary>
        /// Builds one value cell. An empty text gives a self-closed cell, and any other text is
        /// sanitized before it is written. A resource counts as absent when it has no compact
        /// resource or its status is not Present.
        /// </summary>
        private static string ClassifyResourceValue(string unsanitizedText, HistoricalResourceValue value, IGeneralResource compactResource, bool isFirst, bool absenceIsCommon) {
            var isAbsent = compactResource == null || value.Historical != HistoricalStatus.Present;
            // Variation rows pass absenceIsCommon true, so present cells are marked "pr" and
            // absent ones get no class; snapshot rows pass false, so absent cells are marked "np".
            // In both cases the first column of a device also gets "fst".
            var className = absenceIsCommon ? GetClassWhenAbsenceIsCommon(isFirst, isAbsent) : GetClassWhenAbsenceIsRare(isFirst, isAbsent);
            var fullResult = string.IsNullOrEmpty(unsanitizedText) ? "<td" + className + "/>" : "<td" + className + ">" + unsanitizedText.Sanitize() + "</td>";
            return fullResult;
        }

        private static string GetClassWhenAbsenceIsCommon(bool isFirst, bool isAbsent) {
            // Gives fst, "fst pr", nothing, or "pr" for first-absent, first-present, other-absent
            // and other-present cells.
            return isFirst ? isAbsent ? " class=\"fst\"" : " class=\"fst pr\"" : isAbsent ? "" : " class=\"pr\"";
        }

        private static string GetClassWhenAbsenceIsRare(bool isFirst, bool isAbsent) {
            // Gives "fst np", fst, np, or nothing for first-absent, first-present, other-absent
            // and other-present cells; resource headers use the same mapping.
            return isFirst ? isAbsent ? " class=\"fst np\"" : " class=\"fst\"" : isAbsent ? " class=\"np\"" : "";
        }

        /// <summary>
        /// Chooses the CSS class of a context change cell from the external state when there is
        /// one, else from a system time change; any other case falls through to "unexpected".
        /// </summary>
        private static string GetSiteValueStyle(HistoricalContextChangeValue value) {
            if (value.External != null) {
                switch (value.External.Value) {
                    case ResourceExternalState.AcquisitionStopped: return "acquisitionstart";
                    case ResourceExternalState.Running: return "acquisitionstop";
                    case ResourceExternalState.PlantPowerOff: return "plantpoweroff";
                }
            }
            else
                if (value.SystemTimeChange != null) return "systemtimechange";
            return "unexpected";
        }

        /// <summary>
        /// Writes the pending run of absent snapshot cells as one cell, with colspan when the run
        /// is longer than one, and resets the counter. If the run began at a device's first column
        /// it gets "fst np" and startDevice is cleared, so later runs of that device lose the fst
        /// marker.
        /// </summary>
        private static void RenderSnapshotNotPresentCells(FastStringBuilder builder, ref int notPresentCellCount, ref bool startDevice) {
            if (notPresentCellCount <= 0) return;
            if (startDevice) {
                if (1 == notPresentCellCount)
                    builder.Append("<td class=\"fst np\"/>"); else {
                    builder.Append("<td class=\"fst np\" colspan=\"");
                    builder.Append(notPresentCellCount.ToString(CultureInfo.InvariantCulture));
                    builder.Append("\"/>");
                }
                startDevice = false;
            }
            else {
                if (1 == notPresentCellCount)
                    builder.Append("<td class=\"np\"/>"); else {
                    builder.Append("<td class=\"np\" colspan=\"");
                    builder.Append(notPresentCellCount.ToString(CultureInfo.InvariantCulture));
                    builder.Append("\"/>");
                }
            }
            notPresentCellCount = 0;
        }

        /// <summary>
        /// Variation rows merge empty cells the same way but without any class, because absence is
        /// the normal case there.
        /// </summary>
        private static void RenderVariationNotPresentCells(FastStringBuilder builder, ref int notPresentCellCount) {
            if (notPresentCellCount <= 0) return;
            if (1 == notPresentCellCount)
                builder.Append("<td/>"); else {
                builder.Append("<td colspan=\"");
                builder.Append(notPresentCellCount.ToString(CultureInfo.InvariantCulture));
                builder.Append("\"/>");
            }
            notPresentCellCount = 0;
        }

        private string OddEvenClass {
            get {
                // Any value other than "evn" or the empty string switches to "evn"; otherwise the
                // result is "odd", giving odd, evn, odd... on successive reads.
                _oddEvenClass = (_oddEvenClass != "evn" && _oddEvenClass != String.Empty) ? "evn" : "odd";
                return _oddEvenClass;
            }
        }

        /// <summary>
        /// Builds one hidden variation row with an empty toggle cell and a time cell, in the same
        /// column order as the snapshot rows. Consecutive empty cells inside a device are merged
        /// into one colspan cell. Example: device A with r1 valued, r2 and r3 empty, then device B
        /// r4 valued gives a "fst pr" cell, a colspan 2 cell and a "fst pr" cell.
        /// </summary>
        private string GetVariationRow(IHistoricalDataRequest historicalDataRequest, IHistoricalCoalescence coalescence) {
            var builder = new FastStringBuilder();
            builder.Append("<tr class=\"v\" style=\"display:none\"><td class=\"tgl\"/><td class=\"time\">" +
                Translation.Time(CultureInfo, coalescence.Timestamp).Sanitize() + "</td>");
            DeviceCoordinates currentDeviceId = null;
            // Stands in until the first resource of a device loads its real device value.
            var currentDeviceValue = new HistoricalDeviceValue { Historical = HistoricalStatus.Present };
            int notPresentCellCount = 0;
            foreach (var resourceCoordinates in historicalDataRequest.ComputedProfile.Visible) {
                var compactResource = coalescence.Hierarchy.LogicalSpace[resourceCoordinates];
                // The first resource of each device is always written as its own cell, even
                // without a compact resource, so device boundaries stay aligned with the header
                // columns.
                var newDevice = currentDeviceId == null || !resourceCoordinates.DeviceCoordinates.Equals(currentDeviceId);
                if (compactResource == null && !newDevice) {
                    ++notPresentCellCount;
                    continue;
                }
                if (newDevice) {
                    currentDeviceValue = coalescence[resourceCoordinates.DeviceCoordinates];
                }
                var value = coalescence[resourceCoordinates];
                var unsanitizedText = ResourceFormatter.ValueOrEmpty(CultureInfo, value, currentDeviceValue, compactResource);
                // A flush happens before every written cell, so a merged run never crosses a
                // device boundary.
                if (newDevice || !string.IsNullOrEmpty(unsanitizedText)) {
                    RenderVariationNotPresentCells(builder, ref notPresentCellCount);
                    builder.Append(ClassifyResourceValue(unsanitizedText, value, compactResource, newDevice, true));
                }
                else {
                    ++notPresentCellCount;
                }
                currentDeviceId = resourceCoordinates.DeviceCoordinates;
            }
            // Flushes any empty cells left after the last resource so the row spans every visible
            // column.
            RenderVariationNotPresentCells(builder, ref notPresentCellCount);
            builder.Append(EndTableRow);
            return builder.ToString();
        }

        protected override void Process() {
            // With no session helper nothing is written; with an empty visible profile a message
            // takes the place of the table.
            if (null != SessionHelper) {
                SessionHelper.TraceDataSessionState("Hist. Invoc. ");
                if (SessionHelper.DataSession.Request.ComputedProfile.Visible.Count == 0) {
                    TranslationEntry entry = DictionaryConstants.GIVEN_REQUEST_CONTAINS_NO_RESOURCE;
                    var message = entry[CultureCode].Sanitize();
                    Response.Write("<div class=\"generalmessage actionfeedback\"><p>" + message + "</p></div>");
                    return;
                }
            }
            else {
                return;
            }
            bool error = false;
            string exec = Request["exec"] as string;
            // Both parses share one error flag, so a bad count or a bad nextId alike leads to the
            // error message instead of any rendering.
            int count = (Request["count"] as string).TryParse(0, 300, 100, ref error, CultureInfo.InvariantCulture);
            // Zero means no limit: the render loop can then run until the request yields no more
            // coalescences.
            if (0 == count) count = int.MaxValue;
            // nextId is only echoed into element ids and anchors so that every batch of paging
            // controls is unique on the page.
            int nextId = (Request["nextId"] as string).TryParse(0, ref error, CultureInfo.InvariantCulture);
            if (error) {
                TranslationEntry entry = DictionaryConstants.THERE_ARE_ERRORS;
                var message = entry[CultureCode].Sanitize();
                Response.Write("<div class=\"generalmessage actionfeedback\"><p>" + message + "</p></div>");
            }
            else {
                // Translations are loaded before the switch because the header rows written during
                // Render read these fields.
                _notPresentUnsanitized = Translate(588);
                _offlineUnsanitized = Translate(DictionaryConstants.OFFLINE);
                _timeOfUnsanitized = Translate(DictionaryConstants.TIME_OF);
                switch (exec) {
                    case "start":
                        // A running request is stopped and invalidated before it restarts, so the
                        // first Pull starts the data again from its beginning.
                        if (SessionHelper.DataSession.Request.IsRunning) SessionHelper.DataSession.Request.Stop();
                        SessionHelper.DataSession.Request.Invalidate();
                        SessionHelper.DataSession.Request.Start();
                        _lastCoalescence = SessionHelper.DataSession.Request.Pull();
                        if (_lastCoalescence == null) {
                            TranslationEntry entry = DictionaryConstants.NO_AVAILABLE_DATA_TO_VIEW;
                            var message = entry[CultureCode].Sanitize();
                            Response.Write("<div class=\"generalmessage actionfeedback\"><p>" + message + "</p></div>");
                        }
                        Render(count);
                        break;
                    // Continues from the coalescence left in _lastCoalescence by the previous
                    // render, without restarting the request.
                    case "continue":
                        Render(count);
                        break;
                    // Stops the request and clears the pending coalescence, so the check below
                    // returns without any paging links.
                    case "cancel":
                        SessionHelper.DataSession.Request.Stop();
                        _lastCoalescence = null;
                        break;
                }

                // Utilizzato per "pulire" la zona in cui verra' inserita la barra di controllo
                Response.Write("<div class=\"clearer\"></div>");
                // Nothing remains to fetch, so no paging or loading controls are written.
                if (_lastCoalescence == null) return;
                Response.Write(string.Format("<div id=\"cursorCommands{0}\" class=\"cursorCommands\">", nextId));
                var proposedPagings = GenericSettings.HistoricalTableProposedPagingNumbers.Value;
                foreach (int proposedPaging in proposedPagings) {
                    // Proposed page sizes below one are skipped; the "all remaining" link below
                    // covers the unlimited case with a value of zero.
                    if (proposedPaging < 1) continue;
                    Response.Write(string.Format("<a href=\"#toolHistoricalFiller{0}\" class=\"linkNext\" onclick=\"nextInvocation({1})\">", nextId, proposedPaging)
                        + string.Format("{0} {1}", DictionaryConstants.NEXT[CultureCode].Sanitize(), proposedPaging) + "</a>");
                }
                Response.Write(string.Format("<a href=\"#toolHistoricalFiller{0}\" class=\"linkNext\" onclick=\"nextInvocation(0)\">",
                    nextId) + DictionaryConstants.ALL_RAMAINING[CultureCode].Sanitize() + "</a>");
                Response.Write("</div>");
                // Hidden progress message with a cancel link, tied to this batch through nextId.
                Response.Write(string.Format("<div id=\"loadingMessage{0}\" class=\"generalmessage updateprogress\" style=\"display:none\">", nextId)
                    + "<p><img src=\"/media/img/Common/Ajax/Progress.gif\" alt=\"\"/>" + Translate(1177).Sanitize() +
                    " -" + string.Format("<a href=\"#toolHistoricalFiller{0}\" class=\"linkNext\" onclick=\"cancelInvocation()\">", nextId)
                    + DictionaryConstants.CANCEL[CultureCode].Sanitize() + "</a></p></div>");
            }

        }

        private void Render(int upTo) {
            // Each call opens and closes its own table, so every batch is a separate table
            // element.
            Response.Write("<table class=\"preformatted compacthistorical\" expandclass=\"grtExpandButton\" collapseclass=\"grtCollapseButton\" expandtext=\"+\" collapsetext=\"-\" id=\"gridRealTime\" style=\"border-collapse: collapse; float: left;\" border=\"1\" cellspacing=\"0\" rules=\"all\"><tbody>");
            RenderSiteConfiguration(SessionHelper.DataSession.Request, upTo);
            Response.Write("</tbody></table>");
        }

        /// <summary>
        /// Writes the time cell and one message cell spanning all visible resource columns.
        /// </summary>
        private void RenderContextMessage(FastStringBuilder builder, int cellCount, IHistoricalCoalescence coalescence) {
            string unsanitized = Translation.HistoricalContextChangeMessage(CultureInfo, coalescence);
            string message = unsanitized.Sanitize();
            builder.Append("<td class=\"time\">" + Translation.Time(CultureInfo, coalescence.Timestamp) + "</td>"
            + "<td colspan=\"" + cellCount.ToString(CultureInfo.InvariantCulture) + "\" class=\"fst " + GetSiteValueStyle(coalescence.ContextChange) + "\">" + message + "</td>"
            );
        }

        private void RenderDeviceHeader(int coordinateCount, IGeneralDevice device, DeviceCoordinates coordinates) {
            string className = string.Empty;
            // A device missing from the site and an offline device both get the np class; only the
            // label text differs.
            bool isNotPresent = device == null, isOffline = device != null && !device.IsOnline;
            if (isNotPresent | isOffline) {
                className = " class=\"np\"";
            }
            Response.Write(string.Format("<th colspan=\"{0}\"{1}>", coordinateCount, className));
            Response.Write(isNotPresent ? string.Format("{0} {1}", coordinates, _notPresentUnsanitized.Sanitize()) :
                              isOffline ? string.Format("{0} {1}", coordinates, _offlineUnsanitized.Sanitize()) :
                              DeviceFormatter.Name(device, NamingPriority.LongAliasThenLongName).Sanitize()
                          );
            Response.Write("</th>");
        }

        /// <summary>
        /// Writes one header row with a cell spanning the toggle and time columns, then one cell
        /// per run of consecutive visible resources that share device coordinates. Example: A1, A2,
        /// B1 give A with colspan 2 and B with colspan 1; a device that comes back later gets a
        /// header of its own.
        /// </summary>
        private void RenderDeviceHeaders(IHistoricalDataRequest historicalDataRequest, int lastSiteId) {
            if (0 == historicalDataRequest.ComputedProfile.Visible.Count) return;
            Response.Write("<tr class=\"dev\">" + "<th colspan=\"2\"></th>");
            int coordinateCount = 0;
            DeviceCoordinates current = historicalDataRequest.ComputedProfile.Visible.First().DeviceCoordinates;
            // Without a hierarchy for this site every device is shown as not present.
            var site = historicalDataRequest.GetHierarchyAt(lastSiteId)?.LogicalSpace;
            var device = site == null ? null : site[current];
            foreach (var resourceCoordinates in historicalDataRequest.ComputedProfile.Visible) {
                var deviceCoordinates = resourceCoordinates.DeviceCoordinates;
                if (deviceCoordinates != current) {
                    RenderDeviceHeader(coordinateCount, device, current);
                    coordinateCount = 0;
                    current = deviceCoordinates;
                    device = site == null ? null : site[current];
                }
                ++coordinateCount;
            }
            // The last run is written after the loop, since only a change of device writes the run
            // before it.
            RenderDeviceHeader(coordinateCount, device, current);
            Response.Write(EndTableRow);
        }

        /// <summary>
        /// The cell spans all visible columns and shows the translated error message next to the
        /// time.
        /// </summary>
        private void RenderFatalError(FastStringBuilder builder, int cellCount, IHistoricalCoalescence coalescence) {
            TranslationEntry anError = DictionaryConstants.THERE_ARE_ERRORS;
            var timeSanitized = anError[CultureCode].Sanitize();
            builder.Append("<td class=\"time\">" + Translation.Time(CultureInfo, coalescence.Timestamp) + "</td>" +

                string.Format("<td colspan=\"{0}\" class=\"fst unexpected\">{1}</td>", cellCount, timeSanitized));
        }

        /// <summary>
        /// Writes the held-back snapshot, preceded by headers when needed, then its queued
        /// variation rows. A change of site writes device headers and forces resource headers;
        /// otherwise resource headers appear only when the formatted date changes. When no snapshot
        /// is pending it returns without touching the queue, so variations read before the first
        /// snapshot are written after that snapshot.
        /// </summary>
        private void RenderPostponedCoalescences(IHistoricalDataRequest historicalDataRequest, IHistoricalCoalescence lastSnapshotOrSingle, ref string lastDate, ref int lastSiteId, Queue<string> variationRows) {
            if (lastSnapshotOrSingle == null) return;
            bool forceCommonHeaders = false;
            if (lastSiteId != lastSnapshotOrSingle.Hierarchy.SurrogateId) {
                lastSiteId = lastSnapshotOrSingle.Hierarchy.SurrogateId;
                RenderDeviceHeaders(historicalDataRequest, lastSiteId);
                forceCommonHeaders = true;
            }
            if (forceCommonHeaders ||
                lastDate != Translation.Date(CultureInfo, lastSnapshotOrSingle.Timestamp)) {
                lastDate = Translation.Date(CultureInfo, lastSnapshotOrSingle.Timestamp);
                RenderResourceHeaders(historicalDataRequest, lastDate, lastSiteId);
            }
            // The queue length passed here is the number of hidden rows that the toggle will show
            // or hide.
            RenderSnapshotOrSingle(historicalDataRequest, lastSnapshotOrSingle, variationRows.Count);
            while (variationRows.Count > 0) {
                Response.Write(variationRows.Dequeue());
            }
        }

        /// <summary>
        /// Resource names sit in a row headed by the time label and date; absent or offline
        /// resources get an empty cell with the np class, and the unit is appended unless it is one
        /// of the invisible units.
        /// </summary>
        private void RenderResourceHeaders(IHistoricalDataRequest historicalDataRequest, string date, int lastSiteId) {
            Response.Write("<tr class=\"res\">" + "<th class=\"fst\" colspan=\"2\">"
            + _timeOfUnsanitized.Sanitize() + " " + date + "</th>"
            );
            DeviceCoordinates current = null;
            foreach (var resourceCoordinates in historicalDataRequest.ComputedProfile.Visible) {
                var site = historicalDataRequest.GetHierarchyAt(lastSiteId)?.LogicalSpace;
                var resource = site == null ? null : site[resourceCoordinates];
                bool newDevice = resourceCoordinates.DeviceCoordinates != current;
                bool isNotPresent = resource == null || !resource.IsOnline;
                string className = GetClassWhenAbsenceIsRare(newDevice, isNotPresent);
                string resourceNameWithMeasurementUnit = string.Empty;
                if (!isNotPresent) {
                    var resourceName = ResourceFormatter.Name(CultureInfo, resource, NamingPriority.LongAliasThenLongName);
                    var measurementUnit = Translate(resource.MeasurementUnitCode);
                    resourceNameWithMeasurementUnit = ResourceFormatter.IsInvisibleMeasurementUnit(resource.MeasurementUnitCode) ?
                     resourceName : resourceName + " (" + measurementUnit + ")";

                }
                Response.Write("<th" + className + ">" + resourceNameWithMeasurementUnit.Sanitize() + "</th>");
                current = resourceCoordinates.DeviceCoordinates;
            }
            Response.Write(EndTableRow);
        }

        /// <summary>
        /// Headers always start afresh for each call, because lastSiteId starts at -1 and lastDate
        /// at null.
        /// </summary>
        private void RenderSiteConfiguration(IHistoricalDataRequest historicalDataRequest, int upTo) {
            string lastDate = null;
            int lastSiteId = -1;
            var variationRows = new Queue<string>();
            IHistoricalCoalescence lastSnapshotOrSingle = null;
            int coalescenceCount = 0;
            // The loop goes on while fewer than upTo rows are counted, and after that only while
            // the current coalescence is a non-fatal variation, so trailing variations still join
            // their snapshot. Example: with upTo 2, the third snapshot stops the loop and remains
            // in _lastCoalescence for the next "continue".
            while (_lastCoalescence != null && (coalescenceCount < upTo ||
                (!_lastCoalescence.FatalError && _lastCoalescence.Type == CoalescenceType.VariationAggregation))) {
                try {
                    // Coalescences with no data on the visible resources are dropped without
                    // counting, unless they are context changes, which carry a message instead of
                    // values.
                    if (!_lastCoalescence.HasResourceDataOn(historicalDataRequest.ComputedProfile.Visible) &&
                        _lastCoalescence.Type != CoalescenceType.ContextChange
                     ) {
                        // do nothing and/or skip coalescence
                    } else {
                        // Fatal errors, context changes, synchronous and regular coalescences each
                        // make one counted row, and the previously held row is flushed first.
                        if (_lastCoalescence.FatalError || _lastCoalescence.Type == CoalescenceType.ContextChange
                            || _lastCoalescence.Type == CoalescenceType.SynchronousBased || _lastCoalescence.Type == CoalescenceType.Regular) { // snapshot, single, fatal error handled here
                            ++coalescenceCount;
                            RenderPostponedCoalescences(historicalDataRequest, lastSnapshotOrSingle, ref lastDate, ref lastSiteId, variationRows);
                            // A copy is kept as the pending row while further coalescences are
                            // pulled.
                            lastSnapshotOrSingle = _lastCoalescence.DeepClone();
                        }
                        else
                            if (_lastCoalescence.Type == CoalescenceType.VariationAggregation) { // variation
                                // Variation rows are rendered at once but only queued, because
                                // they have to follow the snapshot row that owns them.
                                string variationRow = GetVariationRow(historicalDataRequest, _lastCoalescence);
                                variationRows.Enqueue(variationRow);
                            }
                    }
                    _lastCoalescence = SessionHelper.DataSession.Request.Pull();
                }
                catch {
                    Tracer.Trace(TraceLevel.Error, this, "RenderSiteConfiguration(historicalDataRequest, Int32)",
                        new object[] { historicalDataRequest, upTo }, "Rendering aborted due to an exception.");
                    break;
                }
            }
            // Flushes the last pending snapshot, which no later snapshot would otherwise write.
            RenderPostponedCoalescences(historicalDataRequest, lastSnapshotOrSingle, ref lastDate, ref lastSiteId, variationRows);
        }

        /// <summary>
        /// Writes one striped row for a snapshot, or a "single" row for a context change, which
        /// does not advance the striping. Fatal errors and context changes fill all columns with a
        /// single message cell. Other rows have one cell per visible resource, and absent ones are
        /// merged into colspan runs per device. Example: device A with r1 and r2 absent and r3
        /// present gives a "fst np" colspan 2 cell, then r3's cell.
        /// </summary>
        private void RenderSnapshotOrSingle(IHistoricalDataRequest historicalDataRequest, IHistoricalCoalescence coalescence, int childrenVariations) {
            var builder = new FastStringBuilder();
            var classs = coalescence.Type == CoalescenceType.ContextChange ? "single" : OddEvenClass;
            builder.Append("<tr class=\"" + classs + "\">");
            // The toggle link receives the number of variation rows that follow so the script can
            // show or hide exactly those.
            if (childrenVariations > 0) {
                builder.Append(string.Format("<td class=\"tgl\"><a class=\"grtExpandButton\" onclick=\"javascript:TglRows(this,{0});\">+</a></td>", childrenVariations));
            }
            else {
                builder.Append("<td class=\"tgl\"/>");
            }
            if (coalescence.FatalError) {
                RenderFatalError(builder, historicalDataRequest.ComputedProfile.Visible.Count, coalescence);
            }
            else {
                if (coalescence.Type == CoalescenceType.ContextChange) {
                    RenderContextMessage(builder, historicalDataRequest.ComputedProfile.Visible.Count, coalescence);
                }
                else {
                    builder.Append("<td class=\"time\">" + Translation.Time(CultureInfo, coalescence.Timestamp) + "</td>");
                    DeviceCoordinates currentDeviceId = null;
                    int notPresentCellCount = 0;
                    bool startDevice = false;
                    foreach (var resourceCoordinates in historicalDataRequest.ComputedProfile.Visible) {
                        var compactResource = coalescence.Hierarchy.LogicalSpace[resourceCoordinates];
                        var newDevice = resourceCoordinates.DeviceCoordinates != currentDeviceId;
                        var hasNoContent = coalescence[resourceCoordinates].Historical != HistoricalStatus.Present;
                        // prima verifica
                        if (newDevice) {
                            RenderSnapshotNotPresentCells(builder, ref notPresentCellCount, ref startDevice);
                        }
                        if (hasNoContent) {
                            // se è assente
                            if (newDevice) startDevice = true;
                            ++notPresentCellCount;
                        }
                        else {
                            // se non è assente
                            RenderSnapshotNotPresentCells(builder, ref notPresentCellCount, ref startDevice);
                            var deviceValue = coalescence[resourceCoordinates.DeviceCoordinates];
                            var value = coalescence[resourceCoordinates];
                            var unsanitizedText = ResourceFormatter.ValueOrEmpty(CultureInfo, value, deviceValue, compactResource);
                            // Absence here is rare, so an "np" class is added only when the
                            // resource has no compact resource.
                            var formattedData = ClassifyResourceValue(unsanitizedText, value, compactResource, newDevice, false);
                            builder.Append(formattedData);
                        }
                        currentDeviceId = resourceCoordinates.DeviceCoordinates;
                    }
                    // ultima verifica
                    RenderSnapshotNotPresentCells(builder, ref notPresentCellCount, ref startDevice);
                    builder.Append(EndTableRow);
                }
            }
            Response.Write(builder.ToString());
        }
    }
}
