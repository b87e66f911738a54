/*
 * Turns historical data requests into CSV text and, by a second pass over that text, into JSON; it
 * also writes a one-off CSV snapshot of current resource values. The core GenerateHistorical
 * writes two header lines, then pulls coalescences from the request one by one and turns each into
 * a row or skips it. Every overload feeds that core method through an Action<string>, so strings,
 * text writers and files share one code path. Row layout is set by the settings flags: an optional
 * type letter, the timestamp, an optional context-change cell, then one cell per visible resource.
 */
namespace Dalvato.Go.Business.Data.Historical.Reports
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;

    using Dalvato.Go.Business.Actions;
    using Dalvato.Go.Business.Data.Historical;
    using Dalvato.Go.Business.Network;
    using Dalvato.Go.Business.Presentation;
    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.BusinessObjects.Ids;
    using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
    using Dalvato.Go.Common.DataTypes;
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.Constants;
    using Dalvato.Go.Trace;

    public static class DataExportCsvFile
    {
        /// <summary>
        /// The system Environment.NewLine returns different character strings depending on the operating system.
        /// As csv must be platform independent, we use a fixed Windows-like separator.
        /// </summary>
        private const string NewLine = "\r\n";

        /// <summary>
        /// Type letter written in the first column when ShowCoalescenceType is set; fatal-error
        /// rows use "E", which is written directly and not taken from this map.
        /// </summary>
        private static readonly Map<CoalescenceType, string> MapCoalescenceType = new Map<CoalescenceType, string>(
            CoalescenceType.ContextChange, "-",
            CoalescenceType.SynchronousBased, "S",
            CoalescenceType.VariationAggregation, "V");

        public static string GenerateHistorical(IHistoricalDataRequest request, HistoricalDataExportSettings settings)
        {
            StringBuilder stringBuilder = new StringBuilder();
            // Collects the whole export in memory; GenerateHistoricalJson relies on this overload
            // to get text it can split.
            GenerateHistorical(text => stringBuilder.Append(text), request, settings);
            return stringBuilder.ToString();
        }

        public static void GenerateHistorical(TextWriter textWriter, HistoricalDataRequest request, HistoricalDataExportSettings settings)
        {
            GenerateHistorical(textWriter.Write, request, settings);
        }

        public static int GenerateHistorical(string filePath, IHistoricalDataRequest request, HistoricalDataExportSettings settings)
        {
            // Opening with append false replaces any existing file; the returned count is the
            // number of data rows written.
            using (StreamWriter streamWriter = new StreamWriter(filePath, false, Encoding.UTF8))
            {
                return GenerateHistorical(streamWriter.Write, request, settings);
            }
        }

        /// <summary>
        /// Core export. It returns the number of data rows written, not counting the two header
        /// lines or the blank separator lines. Any exception is traced and then rethrown.
        /// </summary>
        public static int GenerateHistorical(Action<string> writer, IHistoricalDataRequest request, HistoricalDataExportSettings settings)
        {
            try
            {
                // Only lines built by GetCoalescenceRow are counted, so skipped coalescences,
                // headers and separators are not included.
                int countLines = 0;
                RenderHeader(writer, request, settings);
                // -1 marks that no coalescence has been seen yet, so no blank line is written
                // before the first configuration.
                int lastHierarchySurrogateId = -1;
                // Start must come before Pull; Pull returning null ends the loop.
                request.Start();
                for (IHistoricalCoalescence coalescence = request.Pull(); coalescence != null; coalescence = request.Pull())
                {
                    // A blank line is written only when the hierarchy changes between consecutive
                    // coalescences. For ids 5, 5, 7 there is one blank line, before the row for 7.
                    if (settings.AddBlankLineBetweenConfigurations && lastHierarchySurrogateId != -1 && lastHierarchySurrogateId != coalescence.Hierarchy.SurrogateId)
                    {
                        AddConfigurationSeparator(writer);
                    }

                    // Updated even when the row below is skipped, so a change that happens at a
                    // skipped coalescence produces no blank line at the next row that is written.
                    lastHierarchySurrogateId = coalescence.Hierarchy.SurrogateId;
                    // A null row means the settings exclude this coalescence; it is neither
                    // written nor counted.
                    string row = GetCoalescenceRow(request, coalescence, settings);
                    if (row != null)
                    {
                        writer(row + NewLine);
                        countLines++;
                    }
                }

                return countLines;
            }
            catch (Exception e)
            {
                Tracer.Trace(TraceLevel.Error, typeof(DataExportCsvFile), nameof(GenerateHistorical) + "(Action<String>, HistoricalDataRequest, HistoricalDataExportSettings)", new object[] {writer, request, settings}, "Error while exporting historical data.", e);
                throw;
            }
        }

        public static void GenerateHistoricalJson(Action<string> writer, IHistoricalDataRequest request, HistoricalDataExportSettings settings)
        {
            try
            {
                // This mutates the caller's request options. Empty slots keep every row at a fixed
                // column count, so each value field lines up with its column header.
                request.Options.FillEmptyResultSlots = true;
                string csvData = GenerateHistorical(request, settings);
                writer("[");

                IEnumerable<IGeneralResource> resources = request.SortedResources(settings.ResourceSorting);
                // Same order as the data cells, which GetCoalescenceRow takes from SortedResources
                // with the same ResourceSorting; position 0 names the timestamp.
                string[] columnHeader = new string[] {"Timestamp"}.Union(resources.Select(r => r.Coordinates.ToString())).ToArray();

                // Splitting on '\n' alone leaves the '\r' of each CSV line ending on the last
                // field, which is why values below strip it.
                string[] lines = csvData.Split('\n');
                int nLine = 0;
                // Index maths for a data row. With type letter and context column both shown, a
                // row is [type, timestamp, context, v1, v2...]: timestampIndex 1 and valueOffset
                // 2.
                int headerLines = settings.SkipHeaders ? 0 : 2;
                int timestampIndex = settings.ShowCoalescenceType ? 1 : 0;
                int valueOffset = timestampIndex + (settings.ShowContextChangeRecords ? 1 : 0);
                bool wroteObject = false;
                foreach (string line in lines)
                {
                    List<string> rowParts = new List<string>();
                    // Separator split without removing empties, so empty cells keep their
                    // positions.
                    string[] parts = line.Split(new string[] {settings.FieldSeparator}, StringSplitOptions.None);
                    // Header lines, and lines whose field count differs from a data row (such as
                    // the blank configuration separator, the trailing empty element, error and
                    // context-change rows), produce no object.
                    if (nLine++ >= headerLines && parts.Length > 1 && parts.Length == valueOffset + columnHeader.Length)
                    {
                        for (int i = 0; i < parts.Length; i++)
                        {
                            if (i == timestampIndex)
                            {
                                // Parsed back with the same format and culture the CSV used, then
                                // written as round-trip ISO 8601 in UTC.
                                DateTime timestamp = DateTime.ParseExact(parts[i].Replace("\r", ""), settings.DateTimeFormat, settings.CultureInfo).ToUniversalTime();
                                rowParts.Add(string.Format("\"{0}\":\"{1:O}\"", columnHeader[0], timestamp));
                            }
                            else if (i > valueOffset)
                            {
                                // The context cell at index valueOffset is skipped. In the worked
                                // case i = 3 maps to columnHeader[1] and i = 4 to columnHeader[2].
                                // Empty cells add no property, so objects can have different key
                                // sets.
                                string value = parts[i].Replace("\r", "");
                                if (!string.IsNullOrEmpty(value))
                                {
                                    // Decimal commas become dots so numbers are valid JSON. Other
                                    // text is written as a JSON string.
                                    string cleanValue = value.Replace(",", ".");
                                    double number;
                                    if (double.TryParse(cleanValue, NumberStyles.Float, CultureInfo.InvariantCulture, out number) && !double.IsNaN(number) && !double.IsInfinity(number))
                                    {
                                        // "R" writes a round-trippable invariant form, e.g. "12,5"
                                        // parses as 12.5 and is written 12.5.
                                        cleanValue = number.ToString("R", CultureInfo.InvariantCulture);
                                    }
                                    else
                                    {
                                        // The original text, not the comma-replaced one, is
                                        // quoted, with backslashes and quotes escaped.
                                        cleanValue = "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
                                    }

                                    rowParts.Add("\"" + columnHeader[i - valueOffset] + "\":" + cleanValue);
                                }
                            }
                        }

                        // A comma goes before every object except the first.
                        if (wroteObject)
                        {
                            writer(",");
                        }

                        writer("{");
                        writer(string.Join(",", rowParts.ToArray()));
                        writer("}");
                        wroteObject = true;
                    }
                }

                writer("]");
            }
            catch (Exception e)
            {
                Tracer.Trace(TraceLevel.Error, typeof(DataExportCsvFile), nameof(GenerateHistoricalJson) + "(Action<String>, HistoricalDataRequest, HistoricalDataExportSettings)", new object[] {writer, request, settings}, "Error while exporting historical data.", e);
                throw;
            }
        }

        public static void GenerateRealTime(string filePath, SiteProjection projection, CultureInfo culture, bool fallBack)
        {
            // An empty configured separator falls back to the culture's list separator.
            string separator = GenericSettings.HistoricalCsvExportFieldSeparator.Value;
            if (string.IsNullOrEmpty(separator))
            {
                separator = culture.TextInfo.ListSeparator;
            }

            // The old file is removed before writing; its second argument is false.
            FileSystemHelper.SafeDelete(filePath, false);

            var valuePresentationOptions = Business.Presentation.ValuePresentationOptions.Usual(culture);
            valuePresentationOptions.Fallback = fallBack;

            using (StreamWriter writer = new StreamWriter(filePath, false, Encoding.UTF8))
            {
                // Header row of four translated labels: device, resource, value, unit. WriteLine
                // ends lines with the writer's own line ending, not the NewLine constant.
                writer.WriteLine(DictionaryConstants.DEVICE [culture] + separator + DictionaryConstants.RESOURCE [culture] + separator + DictionaryConstants.VALUE [culture] + separator + DictionaryConstants.UNIT [culture]);
                foreach (IGeneralResource res in projection.Resources)
                {
                    // One row per resource in the projection, with names chosen by long alias
                    // first and the current value formatted with the culture's usual options.
                    writer.WriteLine(Presentation.Facade.DeviceName(res.Device, NamingPriority.LongAliasThenLongName) + separator + Presentation.Facade.ResourceName(culture, res, NamingPriority.LongAliasThenLongName) + separator + Presentation.Facade.Value(res.CurrentValue, valuePresentationOptions) + separator + Presentation.Facade.ResourceMeasurementUnit(culture, res));
                }
            }
        }

        /// <summary>
        /// Wraps the file export. Any error while opening, writing or flushing the file reaches the
        /// Failed branch here.
        /// </summary>
        public static DataExportResult TrySaveCsvTo(string filePath, IHistoricalDataRequest request, HistoricalDataExportSettings settings)
        {
            int logLinesCount;
            try
            {
                // On success the count is the number of data rows written by the core export.
                logLinesCount = GenerateHistorical(filePath, request, settings);
            }
            catch (Exception exception)
            {
                return DataExportResult.Failed(exception);
            }

            return DataExportResult.Done(logLinesCount);
        }

        private static void AddConfigurationSeparator(Action<string> writer)
        {
            writer(NewLine);
        }

        private static string GetCoalescenceRow(IHistoricalDataRequest historicalDataRequest, IHistoricalCoalescence coalescence, HistoricalDataExportSettings settings)
        {
            // Returning null anywhere below tells the caller to skip this coalescence.
            string row = string.Empty;

            string rawTimestamp = coalescence.Timestamp.ToString(settings.DateTimeFormat, settings.CultureInfo);

            // Fatal errors are checked before the coalescence type, so an error row never uses the
            // type map.
            if (coalescence.FatalError)
            {
                if (!settings.RenderFatalErrors)
                {
                    return null;
                }

                if (settings.ShowCoalescenceType)
                {
                    row += "E" + settings.FieldSeparator;
                }

                row += rawTimestamp + settings.FieldSeparator;
                // After the timestamp comes the translated errors label, then empty cells: one
                // separator plus one per visible resource.
                row += DictionaryConstants.ERRORS.Translate(settings.CultureInfo) + settings.FieldSeparator + StringHelper.Multiply(settings.FieldSeparator, historicalDataRequest.ComputedProfile.Visible.Count);
                return row;
            }

            if (settings.ShowCoalescenceType)
            {
                row += MapCoalescenceType [coalescence.Type] + settings.FieldSeparator;
            }

            row += rawTimestamp + settings.FieldSeparator;

            // Context-change rows keep a timestamp but replace the resource cells with a
            // description and padding.
            if (coalescence.Type == CoalescenceType.ContextChange)
            {
                if (!settings.ShowContextChangeRecords)
                {
                    return null;
                }

                row += RenderContextChangePart(historicalDataRequest, coalescence, settings);
                return row;
            }
            else
            {
                // Coalescences with no data on any visible resource produce no row.
                if (!coalescence.HasResourceDataOn(historicalDataRequest.ComputedProfile.Visible))
                {
                    return null;
                }

                // Empty cell that fills the context column in ordinary rows, so columns stay
                // aligned with context-change rows.
                if (settings.ShowContextChangeRecords)
                {
                    row += settings.FieldSeparator;
                }

                // The same sorted list that RenderHeader and the JSON column headers use, so cell
                // i belongs to header i.
                List<IGeneralResource> resources = historicalDataRequest.SortedResources(settings.ResourceSorting).ToList();
                int count = resources.Count;
                foreach (IGeneralResource res in resources)
                {
                    ResourceCoordinates resourceCoordinates = res.Coordinates;
                    // Counts down so that no separator follows the last cell: with 3 resources
                    // separators follow the first two only.
                    count--;

                    DeviceCoordinates devicedeviceCoordinates = resourceCoordinates.DeviceCoordinates;
                    HistoricalDeviceValue deviceValue = coalescence [devicedeviceCoordinates];
                    HistoricalResourceValue resourceValue = coalescence [resourceCoordinates];

                    // Both the resource value and its device's value are passed, so the
                    // presentation layer can take the device state into account.
                    string valuePresentation = Presentation.Facade.Value(resourceValue, deviceValue, res, settings.ValuePresentationOptions());
                    row += Prepare(valuePresentation, settings);
                    if (count > 0)
                    {
                        row += settings.FieldSeparator;
                    }
                }
            }

            return row;
        }

        private static string Prepare(string text, HistoricalDataExportSettings settings)
        {
            // Every text cell goes through AsCsvField with the same separator and NewLine as the
            // rows, so header and data cells are handled alike.
            return text.AsCsvField(settings.FieldSeparator, NewLine);
        }

        private static string RenderContextChangePart(IHistoricalDataRequest historicalDataRequest, IHistoricalCoalescence coalescence, HistoricalDataExportSettings settings)
        {
            // Parts are joined with a space, and only if both are present: external state first,
            // then system time change given in minutes and seconds.
            string row = string.Empty;

            if (coalescence.ContextChange.External.HasValue)
            {
                row += (string.IsNullOrEmpty(row) ? string.Empty : " ") + Presentation.Facade.ExternalResourceState(settings.CultureInfo, coalescence.ContextChange.External.Value);
            }

            if (coalescence.ContextChange.SystemTimeChange.HasValue)
            {
                string text = Presentation.Facade.TimeSpan(settings.CultureInfo, coalescence.ContextChange.SystemTimeChange.Value,
                    new TimeSpanFormat(TimeSpanElement.Minutes, TimeSpanElement.Seconds, false, true));
                row += (string.IsNullOrEmpty(row) ? string.Empty : " ") + DictionaryConstants.SYSTEM_TIME_CHANGE [settings.CultureInfo] + ": " + text;
            }

            // Only the joined description goes through Prepare; then one separator and one more
            // per visible resource.
            return Prepare(row, settings) + settings.FieldSeparator + StringHelper.Multiply(settings.FieldSeparator, historicalDataRequest.ComputedProfile.Visible.Count);
        }

        private static void RenderHeader(Action<string> writer, IHistoricalDataRequest historicalDataRequest, HistoricalDataExportSettings settings)
        {
            // With SkipHeaders nothing is written, and GenerateHistoricalJson then treats every
            // line as possible data.
            if (settings.SkipHeaders)
            {
                return;
            }

            string deviceHeader;
            // Both lines start with empty cells above the timestamp and, when shown, the type and
            // context columns. With both shown that is three separators.
            string resourceHeader = deviceHeader = settings.FieldSeparator + (settings.ShowCoalescenceType ? settings.FieldSeparator : string.Empty) + (settings.ShowContextChangeRecords ? settings.FieldSeparator : string.Empty);

            foreach (DeviceCoordinates deviceCoordinates in historicalDataRequest.DeviceSet)
            {
                // Devices that cannot be found in the aggregated hierarchy's logical space add no
                // columns.
                IGeneralDevice device = historicalDataRequest.AggregatedHierarchy.LogicalSpace [deviceCoordinates];
                if (device == null)
                {
                    continue;
                }

                bool first = true;
                // Only resources in the visible profile get a column, sorted the same way as the
                // data rows.
                foreach (IGeneralResource resource in Presentation.Facade.SortedResources(device.Resources, settings.ResourceSorting).Where(r => historicalDataRequest.ComputedProfile.Visible.Contains(r.Coordinates)).ToList())
                {
                    // The device description goes only above the device's first resource; each
                    // further resource gets an empty cell on the device line.
                    if (first)
                    {
                        string deviceDescription = string.Format(settings.DeviceHeaderFormat, Presentation.Facade.DeviceName(device, NamingPriority.LongAliasThenLongName), device.Coordinates);
                        deviceHeader += Prepare(deviceDescription, settings);
                        deviceHeader += settings.FieldSeparator;
                    }
                    else
                    {
                        deviceHeader += settings.FieldSeparator;
                    }

                    // ResourceHeaderFormat receives the name as {0}, the unit as {1} and the
                    // coordinates as {2}; DeviceHeaderFormat above receives the name and the
                    // coordinates.
                    string resourceDescription = string.Format(settings.ResourceHeaderFormat, Presentation.Facade.ResourceName(settings.CultureInfo, resource, NamingPriority.LongAliasThenLongName),
                        Presentation.Facade.ResourceMeasurementUnit(settings.CultureInfo, resource), resource.Coordinates);
                    resourceHeader += Prepare(resourceDescription, settings);
                    resourceHeader += settings.FieldSeparator;

                    first = false;
                }
            }

            // Each cell adds a separator after it, so both header lines end with one.
            writer(deviceHeader + NewLine);
            writer(resourceHeader + NewLine);
        }
    }
}
