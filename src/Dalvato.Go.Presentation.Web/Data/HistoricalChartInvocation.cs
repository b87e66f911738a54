/*
 * Builds the JSON configuration for an amCharts stock chart from the visible resources of the
 * historical data request held in the session, and writes it to the HTTP response. Process filters
 * the hierarchy's resources by the visible coordinates, sorts them, and then builds one analog
 * panel plus one panel per digital resource. Every graph's value field is the resource coordinates
 * string, and the data set maps each coordinates string to itself, so graphs and data columns line
 * up. The chart and data set are first serialized with empty placeholders ("dataSets":[] and
 * "dataProvider":null), and those exact text fragments are then replaced with the real JSON. A
 * "cancel" request stops the data request instead of building anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Dictionary;
using DeviceFormatter = Dalvato.Go.Presentation.Common.DeviceFormatter;
using ResourceFormatter = Dalvato.Go.Presentation.Common.ResourceFormatter;
using Dalvato.Go.Business.Data.Historical.Reports;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Business.Data;

namespace Dalvato.Go.Presentation.Web.Data
{
    public class HistoricalChartInvocation : WebRemoteInvocation
    {
        public const int ResourcesThreshold = 15;
        /// <summary>
        /// Horizontal distance in pixels between successive analog value axes on the right side. It
        /// also sets the per-axis share of the right panel margin in Process, so axes and margin
        /// stay in step.
        /// </summary>
        const int AxisOffset = 60;
        const int LegendMarkerWidth = 16;
        const int LegendValueWidth = 50;
        const int LegendWidth = 280;
        /// <summary>
        /// The analog panel takes 70 of the 100 height percent; the remaining 30 are split evenly
        /// among the digital panels in BuildDigitalPanels.
        /// </summary>
        const int PercentHeightAnalog = 70;
        const int PercentHeightTotal = 100;
        /// <summary>
        /// Axis ids are "v" plus the resource coordinates and graph ids are "g" plus the same
        /// coordinates, so each id comes from the resource that created it.
        /// </summary>
        const string PrefixAxisId = "v";
        const string PrefixGraphId = "g";

        /// <summary>
        /// Fixed identifier returned for this invocation type.
        /// </summary>
        public override string Key => "HistoricalChartInvocation";

        /// <summary>
        /// Label column width used by every legend that BuildLegend creates.
        /// </summary>
        private static int ComputedLabelWidth => 198;

        /// <summary>
        /// Creates the legend settings shared by the analog panel and each digital panel; only the
        /// target div id and marker shape differ. The "[[title]]" label text is an amCharts
        /// placeholder, filled with the graph title built by ComputeResourceAndDeviceName.
        /// </summary>
        private static StockLegend BuildLegend(string divId, string markerType)
        {
            return new StockLegend
                   {
                       DivId = divId,
                       Position = "absolute",
                       Left = 0,
                       LabelText = "[[title]]",
                       LabelWidth = ComputedLabelWidth,
                       ValueWidth = LegendValueWidth,
                       ValueAlign = "right",
                       Width = LegendWidth,
                       AutoMargins = false,
                       MarginLeft = 0,
                       MarginTop = 0,
                       MarginRight = 0,
                       MarginBottom = 0,
                       FontSize = 11,
                       EqualWidths = true,
                       MaxColumns = 10000,
                       Spacing = 0,
                       VerticalGap = 5,
                       Switchable = true,
                       TextClickEnabled = true,
                       MarkerType = markerType
                   };
        }
        /// <summary>
        /// Export settings for DataExportCsvFile.GenerateHistoricalJson: values are emitted as
        /// numbers where possible, headers are skipped, and timestamps use the chart settings' .NET
        /// timestamp format in the given culture. Sorting is ByDeviceThenTypeThenIndex, the same
        /// order Process uses for the panels.
        /// </summary>
        private static HistoricalDataExportSettings Settings(string cultureCode)
        {
            return new HistoricalDataExportSettings
                   {
                       CultureInfo = System.Globalization.CultureInfo.CreateSpecificCulture(cultureCode),
                       AddBlankLineBetweenConfigurations = false,
                       RenderFatalErrors = false,
                       ResourceSorting = ResourceSorting.ByDeviceThenTypeThenIndex,
                       ShowCoalescenceType = false,
                       ShowContextChangeRecords = false,
                       SkipHeaders = true,
                       SpecificFieldSeparator = ";",
                       SpecificDateTimeFormat = HistoricalChartSettingsInvocation.DotNetDataTimestampFormat,
                       UseGlyphForWeirdValues = false,
                       UseMetadataGlyphs = false,
                       UseNumericValuesIfPossible = true,
                       ValueFormat = "{0}"
                   };
        }

        /// <summary>
        /// Looks up a dictionary entry by the culture's name, a module number and a key number;
        /// BuildPeriodSelector uses it for labels that have no DictionaryConstants entry.
        /// </summary>
        private static string Translate(System.Globalization.CultureInfo cultureCode, int key, int module)
        {
            return DictionaryFacade.GetDictionaryItem(cultureCode.Name, module, key);
        }

        #region Private methods

        /// <summary>
        /// Creates one value axis per distinct measurement unit among the analog resources, in
        /// sorted order. Non-analog resources are skipped and get their own axes in
        /// BuildDigitalPanels.
        /// </summary>
        private List<ValueAxis> BuildAnalogAxes(IEnumerable<IGeneralResource> sortedResources)
        {
            int offset = 0;

            List<ValueAxis> valueAxes = new List<ValueAxis>();

            foreach (IGeneralResource resource in sortedResources)
            {
                if (!ResourceFormatter.IsOfAnalogType(resource))
                    continue;

                // The unit string is the grouping key, so two analog resources with the same unit
                // share one axis. BuildAnalogGraphs repeats the same lookup to attach graphs to
                // these axes.
                string unit = ResourceFormatter.MeasurementUnit(CultureInfo, resource);
                // Only the first resource with a given unit creates the axis, so the axis id
                // carries that first resource's coordinates.
                if (valueAxes.Any(a => a.Unit == unit))
                    continue;

                valueAxes.Add(new ValueAxis
                              {
                                  Id = PrefixAxisId + resource.Coordinates,
                                  DashLength = 10,
                                  Position = "right",
                                  GridAlpha = 0.5f,
                                  Offset = offset,
                                  GridThickness = 1,
                                  Unit = unit,
                                  AxisThickness = 2,
                                  GridColor = "#CCCCCC",
                                  AxisColor = "#222222",
                                  AxisAlpha = 1,
                                  Precision = 1
                              });

                // Each new axis is pushed further right. For example, with units A, B, C the
                // offsets are 0, 60 and 120, matching a right panel margin of 3 * 60 = 180 in
                // Process.
                offset += AxisOffset;
            }

            return valueAxes;
        }

        /// <summary>
        /// Builds one line graph per analog resource in sorted order and binds it to the axis
        /// created for its unit by BuildAnalogAxes. Colors come from the shared dispenser, which is
        /// also used for the digital panels.
        /// </summary>
        private List<StockGraph> BuildAnalogGraphs(IEnumerable<IGeneralResource> sortedResources,
                                                   ColorDispenser colorDispenser,
                                                   List<ValueAxis> valueAxes)
        {
            var graphs = new List<StockGraph>();
            foreach (IGeneralResource resource in sortedResources)
            {
                string id = PrefixGraphId + resource.Coordinates;

                if (!ResourceFormatter.IsOfAnalogType(resource))
                    continue;

                string unit = ResourceFormatter.MeasurementUnit(CultureInfo, resource);

                string axis = "";
                // Looks up the axis by unit, using the same MeasurementUnit call that
                // BuildAnalogAxes used to create the axes.
                var valueAxis = valueAxes.Find(a => a.Unit == unit);
                // If no axis is found, axis stays empty and BuildGraph leaves the graph's
                // ValueAxis unset.
                if (valueAxis != null) axis = valueAxis.Id;

                // The value field is the coordinates string, which is the same name the data set's
                // field mappings use. This is what ties the graph to its data column.
                graphs.Add(BuildGraph(id,
                                      resource.Coordinates.ToString(),
                                      colorDispenser.GetColor(resource),
                                      ComputeResourceAndDeviceName(resource),
                                      unit,
                                      axis));
            }

            return graphs;
        }

        /// <summary>
        /// Chart-wide cursor settings. CategoryBalloonDateFormats maps each grouping period code to
        /// the date pattern shown in the cursor's category balloon; it matches the list Process
        /// gives the category axis.
        /// </summary>
        private ChartCursorSettings BuildChartCursorSettings()
        {

            var dateFormats = new List<PeriodFormat>
                              { new PeriodFormat("YYYY", "YYYY"), 
                                new PeriodFormat("MM", "MMM, YYYY"),
                                new PeriodFormat("WW", "MMM DD, YYYY"),
                                new PeriodFormat("DD", "MMM DD, YYYY"),
                                new PeriodFormat("hh", "JJ:NN"),
                                new PeriodFormat("mm", "JJ:NN"),
                                new PeriodFormat("ss", "JJ:NN:SS"),
                                new PeriodFormat("fff", "JJ:NN:SS")
                              };

            return new ChartCursorSettings
                   {
                       ValueLineEnabled = true,
                       ValueLineBalloonEnabled = true,
                       ValueBalloonsEnabled = true,
                       CategoryBalloonEnabled = true,
                       CategoryBalloonDateFormats = dateFormats,
                       Enabled = true,
                       BulletsEnabled = true,
                       CursorColor = "#FF0000",
                       GraphBulletSize = 1.8f,
                       CursorAlpha = 1,
                       BulletSize = 8,
                       CursorPosition = "start"
                   };
        }

        /// <summary>
        /// Produces the data set JSON for the chart. It writes an error JSON to the response and
        /// returns an empty string when the session has no computed profile. Otherwise it stops the
        /// data request, runs the historical JSON export into a buffer, and places that buffer
        /// where the data provider belongs in the serialized data set.
        /// </summary>
        private string BuildDataSetSerialized(IEnumerable<IGeneralResource> unsortedResources)
        {
            // The request is invalidated before ComputedProfile is read, so the profile check uses
            // the value read after invalidation.
            SessionHelper.DataSession.Request.Invalidate();
            var profile = SessionHelper.DataSession.Request.ComputedProfile;
            if (profile == null)
            {
                // String.Format-style output: doubled braces produce literal JSON braces, and the
                // three arguments fill result, message and data.
                Response.Write("{{\"result\":\"{0}\",\"message\":\"{1}\",\"data\":\"{2}\"}}",
                               "noRequest",
                               DictionaryConstants.NO_REQUEST_IN_SESSION.Translate(CultureCode),
                               String.Empty);
                return "";
            }
            if (profile.Visible.Count == 0)
            {
                Response.Write("{{\"result\":\"{0}\",\"message\":\"{1}\",\"data\":\"{2}\"}}",
                               "noResource",
                               DictionaryConstants.GIVEN_REQUEST_CONTAINS_NO_RESOURCE.Translate(CultureCode),
                               String.Empty);
            }

            // The request is stopped before the export reads its data through
            // GenerateHistoricalJson.
            DataRequest.Stop();
            var jsonData = new StringBuilder();
            // Each mapping sends a coordinates column to a field of the same name, matching the
            // ValueField of the graph built for that resource.
            var mappings = unsortedResources.Select(cs => new FieldMapping
                                                          {
                                                              FromField = cs.Coordinates.ToString(),
                                                              ToField = cs.Coordinates.ToString()
                                                          })
                                            .ToList();

            // The exporter hands back text chunks through the callback; they are appended in order
            // to form the data provider JSON.
            DataExportCsvFile.GenerateHistoricalJson(text => jsonData.Append(text),
                                                     DataRequest,
                                                     Settings(CultureCode));

            // CategoryField names the timestamp column that the chart uses for its date axis.
            var ds = new DataSet
                     {
                         FieldMappings = mappings,
                         DataProvider = null, // Place holder for real data that will be added later
                         CategoryField = "Timestamp"
                     };
            // The serialized output must contain the exact text "dataProvider":null for the
            // following Replace to insert the data.
            var response = Go.Common.Helpers.JsonHelper.Serialize(ds);

            // In order to avoid json description of large amounts of data, the data is swapped after serialization
            string jsonDataString = jsonData.ToString();
            // If the serializer writes the null property in any other form, the Replace matches
            // nothing and the data set is returned without data.
            response = response.Replace(@"""dataProvider"":null", @"""dataProvider"":" + jsonDataString);

            return response;
        }

        /// <summary>
        /// Builds one small panel per non-analog resource, each with its own axis, step graph and
        /// legend. The list stays empty when the request's sample option has a value.
        /// </summary>
        private List<StockPanel> BuildDigitalPanels(ReadOnlyList<IGeneralResource> sortedResources,
                                                    ColorDispenser colorDispenser)
        {
            var digitalPanels = new List<StockPanel>();

            // Counts the digital resources up front so the remaining height can be split before
            // any panel is created.
            int digitalCount = sortedResources.Count(r => !ResourceFormatter.IsOfAnalogType(r));
            int panelHeight = 0;
            if (digitalCount > 0)
            {
                // Splits the 30 remaining percent evenly, using Math.Round's default
                // round-half-to-even. For example, 3 digital resources give 10, 4 give 7.5 rounded
                // to 8, 7 give about 4.29 rounded to 4, and 12 give 2.5 rounded to 2. With zero
                // digital resources no division happens and the height stays 0.
                panelHeight = Convert.ToInt32(Math.Round(Convert.ToDouble(PercentHeightTotal - PercentHeightAnalog) / digitalCount, 0));
            }

            int digitalIndex = 0;

            // Digital panels are only built when no sample count is set in the request options;
            // otherwise digital resources get no panel at all.
            if (!SessionHelper.DataSession.Request.Options.Samples.HasValue)
            {
                foreach (IGeneralResource resource in sortedResources)
                {
                    if (ResourceFormatter.IsOfAnalogType(resource))
                        continue;

                    string unit = ResourceFormatter.MeasurementUnit(CultureInfo, resource);
                    // Each digital axis uses the "v" prefix with the digital resource's own
                    // coordinates, and the graph below is bound to it by this id.
                    string digitalId = PrefixAxisId + resource.Coordinates;

                    // The single axis has no unit or offset, since it belongs only to this panel's
                    // one graph.
                    var valueAxes = new List<ValueAxis>
                                    {
                                        new ValueAxis
                                        {
                                            Id = digitalId,
                                            DashLength = 5,
                                            Position = "right",
                                            GridAlpha = 0.5f,
                                            GridThickness = 1,
                                            Offset = 0,
                                            AxisThickness = 2,
                                            GridColor = "#CCCCCC",
                                            AxisColor = "#222222",
                                        }
                                    };
                    // The panel hides its category axis, so only the analog panel shows dates. The
                    // step graph uses thickness 1, fill alpha 0.5 and period value "High", and
                    // legend div ids count up per digital resource as legend-digital-0,
                    // legend-digital-1 and so on.
                    var digitalPanel = new StockPanel
                    {
                        Title = "",
                        AllowTurningOff = false,
                        ShowCategoryAxis = false,
                        PercentHeight = panelHeight,
                        ValueAxes = valueAxes,
                        ChartCursor = new ChartCursor
                        {
                            CategoryBalloonEnabled = true,
                            ValueLineBalloonEnabled = true,
                            ValueLineEnabled = true,
                            FullWidth = false,
                            CursorAlpha = 1,
                            ShowNextAvailable = false,
                            OneBalloonOnly = false,
                            CursorPosition = "start"
                        },
                        CategoryAxis = new CategoryAxis
                        {
                            DashLength = 5,
                            ParseDates = true,
                            EqualSpacing = false,
                        },
                        StockGraphs = new List<StockGraph>
                        {
                            BuildGraph(PrefixGraphId + resource.Coordinates,
                                        resource.Coordinates.ToString(),
                                        colorDispenser.GetColor(resource),
                                        ComputeResourceAndDeviceName(resource),
                                        unit,
                                        digitalId,
                                        "step",
                                        1f,
                                        0.5f,
                                        "High")
                        },
                        StockLegend = BuildLegend(string.Format("legend-digital-{0}", digitalIndex++),
                                              "triangleDown"),
                    };
                    // Panels are added in the sorted resource order, so their vertical order
                    // follows device, then type, then index.
                    digitalPanels.Add(digitalPanel);

                }
            }
            return digitalPanels;
        }

        /// <summary>
        /// Common graph factory. ValueField and CompareField both take the coordinates string, and
        /// NegativeLineColor equals LineColor so values below zero are drawn in the same color. The
        /// defaults fit analog lines (line, thickness 2, no fill, average when grouping);
        /// BuildDigitalPanels overrides them for step graphs.
        /// </summary>
        private StockGraph BuildGraph(string id,
                                      string value,
                                      string color,
                                      string title,
                                      string unit,
                                      string axis = null,
                                      string type = "line",
                                      float lineThickness = 2f,
                                      float fillAlphas = 0f,
                                      string periodValue = "Average")
        {
            // The legend value text shows the current value followed by the unit string passed in,
            // for example "[[value]] V" when the unit is "V".
            var graph = new StockGraph
                        {
                            Type = type,
                            Id = id,
                            ValueField = value,
                            LineColor = color,
                            NegativeLineColor = color,
                            CompareField = value,
                            Title = title,
                            ShowBalloon = true,
                            BalloonText = "[[title]]: <b>[[value]]</b>",
                            LineThickness = lineThickness,
                            FillAlphas = fillAlphas,
                            Comparable = false,
                            UseDataSetColors = false,
                            PeriodValue = periodValue,
                            Precision = 1,
                            Connect = true,
                            LegendValueText = "[[value]] " + unit,
                            Bullet = "none",
                            PointPosition = "start"
                        };
            // An empty or null axis leaves ValueAxis unset on the graph.
            if (!String.IsNullOrEmpty(axis))
                graph.ValueAxis = axis;

            return graph;
        }

        /// <summary>
        /// Assembles the panel list with the analog panel always first, followed by any digital
        /// panels. The out parameter returns the analog axis count, which Process uses to size the
        /// right margin.
        /// </summary>
        private List<StockPanel> BuildPanels(ReadOnlyList<IGeneralResource> sortedResources, out int numberOfAnalogAxes)
        {
            var panels = new List<StockPanel>();

            var valueAxes = BuildAnalogAxes(sortedResources);
            // The number of analog axes equals the number of distinct analog units.
            numberOfAnalogAxes = valueAxes.Count;
          
            // One dispenser, sized by the visible resource count, is passed to both the analog and
            // digital builders so all graphs draw colors from the same source. This line reads
            // ComputedProfile from the session directly.
            var colorDispenser = new ColorDispenser(SessionHelper.DataSession.Request.ComputedProfile.Visible.Count);

            // The analog panel is the only one that shows the category axis, and its cursor shows
            // a single balloon at a time. Its legend targets the "legend-analog" div with circle
            // markers.
            var analogPanel = new StockPanel
                {
                    Title = "",
                    AllowTurningOff = false,
                    ShowCategoryAxis = true,
                    PercentHeight = PercentHeightAnalog,
                    ValueAxes = valueAxes,
                    CategoryAxis = new CategoryAxis
                    {
                        DashLength = 5,
                        ParseDates = true,
                        EqualSpacing = false,
                        CenterLabelOnFullPeriod = false
                    },
                    StockGraphs = BuildAnalogGraphs(sortedResources, colorDispenser, valueAxes),
                    StockLegend = BuildLegend("legend-analog", "circle"),
                    ChartCursor = new ChartCursor
                    {
                        CategoryBalloonEnabled = true,
                        ValueLineBalloonEnabled = true,
                        ValueLineEnabled = true,
                        BulletsEnabled = true,
                        FullWidth = false,
                        CursorAlpha = 1,
                        ShowNextAvailable = false,
                        OneBalloonOnly = true,
                        CursorPosition = "start"
                    },
                };

            // The analog panel is added even when there are no analog resources; in that case it
            // has no graphs and no axes.
            panels.Add(analogPanel);

            // Digital panels come after the analog panel and take the remaining height percent.
            var digitalPanels = BuildDigitalPanels(sortedResources, colorDispenser);
            panels.AddRange(digitalPanels);

            return panels;
        }

        /// <summary>
        /// Builds the period buttons below the chart. Each entry pairs a count with an amCharts
        /// period code (hh, DD, MM, YTD, MAX), and MAX is selected initially. Labels come from
        /// DictionaryConstants or from Translate with fixed module and key numbers. The date input
        /// fields are disabled.
        /// </summary>
        PeriodSelector BuildPeriodSelector()
        {
            var ci = CultureInfo;
            // Label text is built from a dictionary entry with "1 " prepended; it labels the 7-day
            // entry below.
            string maxLabel = "1 " + Translate(ci, 794, 1);
            string ytdLabel = Translate(ci, 30114, 1);
            string maxLabelText = Translate(ci, 227, 1);

            List<PeriodItem> periods = new List<PeriodItem>();
            periods.Add(new PeriodItem { Count = 1, Label = "1 " + DictionaryConstants.HOUR[ci], Period = "hh" });
            periods.Add(new PeriodItem { Count = 3, Label = "3 " + DictionaryConstants.HOURS[ci], Period = "hh" });
            periods.Add(new PeriodItem { Count = 1, Label = "1 " + DictionaryConstants.DAY[ci], Period = "DD" });
            periods.Add(new PeriodItem { Count = 7, Label = maxLabel, Period = "DD" });
            periods.Add(new PeriodItem { Count = 1, Label = "1 " + DictionaryConstants.MONTH[ci], Period = "MM" });
            periods.Add(new PeriodItem { Count = 1, Label = ytdLabel, Period = "YTD" });
            periods.Add(new PeriodItem { Label = maxLabelText, Period = "MAX", Selected = true });
            return new PeriodSelector
                   {
                       Position = "bottom",
                       Periods = periods,
                       InputFieldsEnabled = false
                   };
        }

        /// <summary>
        /// Graph and legend title: the device name, then a space, then the resource name, each
        /// using long alias before long name.
        /// </summary>
        private string ComputeResourceAndDeviceName(IGeneralResource resource)
        {
            string deviceName = DeviceFormatter.Name(resource.Device, NamingPriority.LongAliasThenLongName);
            string resourceName = ResourceFormatter.Name(CultureInfo, resource, NamingPriority.LongAliasThenLongName);
            return deviceName + " " + resourceName;
        }

        #endregion Private methods

        /// <summary>
        /// Handles the chart request. A "cancel" exec stops the data request and replies noResult.
        /// An empty visible list replies with the plain text NODATA. Otherwise the chart JSON is
        /// built with an empty dataSets array, the data set JSON is spliced into it, and the result
        /// is written as the response body.
        /// </summary>
        protected override void Process()
        {
            DebugHelper.WriteLine("HistoricalChartInvocation.rix invoked");

            // If a cancel request is received, abort data access
            if (Request["exec"] as string == "cancel")
            {
                // The lambda sets the session step to one below ResultsAreAvailable and stops the
                // data request; it is passed to Activity.YouHaveTwoMinutes along with a status
                // message.
                Activity.YouHaveTwoMinutes(
                "Canceling chart request.",
                    () =>
                  {
                      SessionHelper.DataSession.SetStep(Step.ResultsAreAvailable - 1);
                      this.DataRequest.Stop();
                  },
                null
                    );
                // The JSON reply is written right after the call, and the method then returns
                // without building a chart.
                Response.Write("{{\"result\":\"{0}\",\"message\":\"{1}\",\"data\":\"{2}\"}}",
                               "noResult",
                               "@Request Canceled",
                               "");
                return;
            }

            // Visible holds the coordinates the user chose; only resources whose coordinates
            // appear here are charted.
            var coordinatesList = SessionHelper.DataSession.Request.ComputedProfile.Visible;

            // With nothing visible, the body is the bare word NODATA even though the content type
            // is JSON, so the client has to check for this text.
            if (!coordinatesList.Any())
            {
                Context.Response.Clear();
                Context.Response.ContentType = "application/json; charset=utf-8";
                Context.Response.Write("NODATA");
                return;
            }

            var hierarchy = SessionHelper.DataSession.Request.AggregatedHierarchy;
            // Resources that the hierarchy cannot resolve (null) or whose coordinates are not
            // visible are dropped. The query is lazy and runs when Sorted enumerates it.
            var resources = hierarchy.ResourceCoordinates.Select(hierarchy.GetResource)
                                     .Where(r => r != null && coordinatesList.Contains(r.Coordinates));

            // The sorting matches the export setting (by device, then by resource). This order
            // decides which resource names each axis and in what order the panels and legends
            // appear.
            var sortedResources = ResourceFormatter.Sorted(resources, ResourceSorting.ByDeviceThenTypeThenIndex);

            // Period-to-pattern map for the category axis; it is the same list
            // BuildChartCursorSettings uses for the cursor balloon.
            var timestampConversion = new List<PeriodFormat>
                                      {
                                          new PeriodFormat("YYYY", "YYYY"),
                                          new PeriodFormat("MM", "MMM, YYYY"),
                                          new PeriodFormat("WW", "MMM DD, YYYY"),
                                          new PeriodFormat("DD", "MMM DD, YYYY"),
                                          new PeriodFormat("hh", "JJ:NN"),
                                          new PeriodFormat("mm", "JJ:NN"),
                                          new PeriodFormat("ss", "JJ:NN:SS"),
                                          new PeriodFormat("fff", "JJ:NN:SS"),
                                      };



            // Filled by BuildPanels and used below for the right margin. For example, 2 analog
            // axes give a margin of 120 pixels.
            int numberOfAnalogAxes;
            var stockPanels = BuildPanels(sortedResources, out numberOfAnalogAxes);


            // DataSets starts as an empty list so the serializer writes "dataSets":[], which is
            // the text replaced after serialization. The category axis starts at seconds and
            // groups into the listed coarser periods once the point count passes MaxSeries from
            // the generic settings. The chart language is the culture's two-letter ISO code.
            var stockChart = new StockChart
                             {
                                 Type = "stock",
                                 PathToImages = "../script/amchartsjs/images/",
                                 DataSets = new List<DataSet>(),
                                 Panels = stockPanels,
                                 ChartCursorSettings = BuildChartCursorSettings(),
                                 ChartScrollbarSettings = new ChartScrollbarSettings
                                                          {
                                                              Height = 25,
                                                              Color = "#333333"
                                                          },
                                 PeriodSelector = BuildPeriodSelector(),
                                 Balloon = new Balloon
                                           {
                                               AdjustBorderColor = true,
                                               Color = "#333333",
                                               FillColor = "#FFFFFF",
                                               CornerRadius = 2
                                           },
                                 UsePrefixes = true,
                                 Precision = 1,
                                 PanelsSettings = new PanelsSettings
                                                  {
                                                      MarginLeft = 0,
                                                      MarginRight = (numberOfAnalogAxes * AxisOffset),
                                                      MarginBottom = 5
                                                  },
                                 ValueAxesSettings = new ValueAxesSettings
                                                     {
                                                         Inside = false,
                                                         AxisAlpha = 1,
                                                         AxisColor = "#000000",
                                                         AxisThickness = 1,
                                                         TickLength = 4
                                                     },
                                 CategoryAxesSettings = new CategoryAxesSettings
                                                        {
                                                            EqualSpacing = false,
                                                            MinPeriod = "ss",
                                                            GroupToPeriods = new List<string>
                                                                             {
                                                                                 "ss", "mm", "10mm", "30mm", "hh", "DD", "WW", "MM", "YYYY"
                                                                             },
                                                            MaxSeries = GenericSettings.HistoricalAmChartMaxRenderedSamples.Value,
                                                            DateFormat = timestampConversion,
                                                        },
                                 LegendSettings = new LegendSettings
                                                  {
                                                      TextClickEnabled = true,
                                                      Switchable = true,
                                                      EqualWidths = true,
                                                      ForceWidth = true,
                                                      VerticalGap = 5,
                                                      ValueWidth = LegendValueWidth
                                                  },
                                 Language = CultureInfo.TwoLetterISOLanguageName
                             };

            // The chart is serialized before the data set is built, so the large data JSON never
            // passes through the serializer.
            var stockChartSerialized = Go.Common.Helpers.JsonHelper.Serialize(stockChart);
            // BuildDataSetSerialized may write an error JSON to the response; the Clear below
            // removes anything already buffered before the chart is written.
            var dataSetSerialized = BuildDataSetSerialized(sortedResources);
            // Splices the data set JSON into the array. This works only if the serializer writes
            // the empty list exactly as "dataSets":[].
            stockChartSerialized = stockChartSerialized.Replace(@"""dataSets"":[]", @"""dataSets"":[" + dataSetSerialized + "]");

            // Clear discards earlier buffered output, including any error JSON written by
            // BuildDataSetSerialized, so the response body holds only the chart JSON.
            Context.Response.Clear();
            Context.Response.ContentType = "application/json; charset=utf-8";
            Context.Response.Write(stockChartSerialized);
        }

        /// <summary>
        /// Reads the current session request on every access; nothing is cached in this instance.
        /// </summary>
        IHistoricalDataRequest DataRequest { get { return SessionHelper.DataSession.Request; } }
    }
}
