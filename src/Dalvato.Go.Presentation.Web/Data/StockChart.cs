using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dalvato.Go.Presentation.Web.Data
{
    /// <summary>
    /// Javascript stock chart representation.
    /// </summary>
    [DataContract]
    public class StockChart
    {
        #region Properties

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        [DataMember(Name = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the path to images.
        /// </summary>
        /// <value>
        /// The path to images.
        /// </value>
        [DataMember(Name = "pathToImages")]
        public string PathToImages { get; set; }

        /// <summary>
        /// Gets or sets the data sets.
        /// </summary>
        /// <value>
        /// The data sets.
        /// </value>
        [DataMember(Name = "dataSets")]
        public List<DataSet> DataSets { get; set; }

        /// <summary>
        /// Gets or sets the panels.
        /// </summary>
        /// <value>
        /// The panels.
        /// </value>
        [DataMember(Name = "panels")]
        public List<StockPanel> Panels { get; set; }

        /// <summary>
        /// Gets or sets the chart cursor settings.
        /// </summary>
        /// <value>
        /// The chart cursor settings.
        /// </value>
        [DataMember(Name = "chartCursorSettings")]
        public ChartCursorSettings ChartCursorSettings { get; set; }

        /// <summary>
        /// Gets or sets the chart scrollbar settings.
        /// </summary>
        /// <value>
        /// The chart scrollbar settings.
        /// </value>
        [DataMember(Name = "chartScrollbarSettings")]
        public ChartScrollbarSettings ChartScrollbarSettings { get; set; }

        /// <summary>
        /// Gets or sets the period selector.
        /// </summary>
        /// <value>
        /// The period selector.
        /// </value>
        [DataMember(Name = "periodSelector")]
        public PeriodSelector PeriodSelector { get; set; }

        /// <summary>
        /// Gets or sets the balloon.
        /// </summary>
        /// <value>
        /// The balloon.
        /// </value>
        [DataMember(Name = "balloon")]
        public Balloon Balloon { get; set; }

        /// <summary>
        /// Gets or sets the date format of the data.
        /// </summary>
        /// <value>
        /// The date format of the data.
        /// </value>
        [DataMember(Name = "dataDateFormat")]
        public string DataDateFormat { get; set; }

        /// <summary>
        /// Gets or sets the value axes settings.
        /// </summary>
        /// <value>
        /// The value axes settings.
        /// </value>
        [DataMember(Name = "valueAxesSettings")]
        public ValueAxesSettings ValueAxesSettings { get; set; }

        /// <summary>
        /// Gets or sets the panels settings.
        /// </summary>
        /// <value>
        /// The panels settings.
        /// </value>
        [DataMember(Name = "panelsSettings")]
        public PanelsSettings PanelsSettings { get; set; }

        /// <summary>
        /// Gets or sets the export configurations.
        /// </summary>
        /// <value>
        /// The export configurations.
        /// </value>
        [DataMember(Name = "exportConfig")]
        public ExportConfig ExportConfig { get; set; }

        /// <summary>
        /// Gets or sets the legend settings.
        /// </summary>
        /// <value>
        /// The legend settings.
        /// </value>
        [DataMember(Name = "legendSettings")]
        public LegendSettings LegendSettings { get; set; }

        /// <summary>
        /// Gets or sets the category axes settings.
        /// </summary>
        /// <value>
        /// The category axes settings.
        /// </value>
        [DataMember(Name = "categoryAxesSettings")]
        public CategoryAxesSettings CategoryAxesSettings { get; set; }

        /// <summary>
        /// Gets or sets the precision.
        /// </summary>
        /// <value>
        /// The precision.
        /// </value>
        [DataMember(Name = "precision")]
        public int Precision { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use prefixes].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use prefixes]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "usePrefixes")]
        public bool UsePrefixes { get; set; }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        /// <value>
        /// The language.
        /// </value>
        [DataMember(Name = "language")]
        public string Language { get; set; }

        /// <summary>
        /// Gets or sets the theme.
        /// </summary>
        /// <value>
        /// The theme.
        /// </value>
        [DataMember(Name = "theme")]
        public string Theme { get; set; }

        #endregion
    }

    /// <summary>
    /// Javascript chart scrollbar settings representation.
    /// </summary>
    [DataContract]
    public class ChartScrollbarSettings
    {
        #region Properties

        /// <summary>
        /// Gets or sets the graph.
        /// </summary>
        /// <value>
        /// The graph.
        /// </value>
        [DataMember(Name = "graph")]
        public string Graph { get; set; }

        /// <summary>
        /// Gets or sets the type of the graph.
        /// </summary>
        /// <value>
        /// The type of the graph.
        /// </value>
        [DataMember(Name = "graphType")]
        public string GraphType { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        [DataMember(Name = "height")]
        public int Height { get; set; }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>
        /// The color.
        /// </value>
        [DataMember(Name = "color")]
        public string Color { get; set; }

        #endregion
    }

    /// <summary>
    /// Javascript panels settings representation.
    /// </summary>
    [DataContract]
    public class PanelsSettings
    {
        #region Properties

        /// <summary>
        /// Gets or sets the left margin.
        /// </summary>
        /// <value>
        /// The left margin.
        /// </value>
        [DataMember(Name = "marginLeft")]
        public int MarginLeft { get; set; }

        /// <summary>
        /// Gets or sets the right margin.
        /// </summary>
        /// <value>
        /// The right margin.
        /// </value>
        [DataMember(Name = "marginRight")]
        public int MarginRight { get; set; }

        /// <summary>
        /// Gets or sets the bottom margin.
        /// </summary>
        /// <value>
        /// The bottom margin.
        /// </value>
        [DataMember(Name = "marginBottom")]
        public int MarginBottom { get; set; }

        #endregion
    }

    /// <summary>
    /// Javascript value axes settings representation.
    /// </summary>
    [DataContract]
    public class ValueAxesSettings
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether [inside].
        /// </summary>
        /// <value>
        /// <c>true</c> if [inside]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "inside")]
        public bool Inside { get; set; }

        /// <summary>
        /// Gets or sets the color of the axis.
        /// </summary>
        /// <value>
        /// The color of the axis.
        /// </value>
        [DataMember(Name = "axisColor")]
        public string AxisColor { get; set; }

        /// <summary>
        /// Gets or sets the axis thickness.
        /// </summary>
        /// <value>
        /// The axis thickness.
        /// </value>
        [DataMember(Name = "axisThickness")]
        public int AxisThickness { get; set; }

        /// <summary>
        /// Gets or sets the axis alpha.
        /// </summary>
        /// <value>
        /// The axis alpha.
        /// </value>
        [DataMember(Name = "axisAlpha")]
        public int AxisAlpha { get; set; }

        /// <summary>
        /// Gets or sets the length of the tick.
        /// </summary>
        /// <value>
        /// The length of the tick.
        /// </value>
        [DataMember(Name = "tickLength")]
        public int TickLength { get; set; }

        #endregion
    }

    /// <summary>
    /// Javascript Chart cursor representation.
    /// </summary>
    [DataContract]
    public class ChartCursor
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether [value line balloon enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [value line balloon enabled]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "valueLineBalloonEnabled")]
        public bool ValueLineBalloonEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [value line enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [value line enabled]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "valueLineEnabled")]
        public bool ValueLineEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [bullets enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [bullets enabled]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "bulletsEnabled")]
        public bool BulletsEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [category balloon enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [category balloon enabled]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "categoryBalloonEnabled")]
        public bool CategoryBalloonEnabled { get; set; }

        /// <summary>
        /// Gets or sets the category balloon date format.
        /// </summary>
        /// <value>
        /// The category balloon date format.
        /// </value>
        [DataMember(Name = "categoryBalloonDateFormat")]
        public string CategoryBalloonDateFormat { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [one balloon only].
        /// </summary>
        /// <value>
        /// <c>true</c> if [one balloon only]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "oneBalloonOnly")]
        public bool OneBalloonOnly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [full width].
        /// </summary>
        /// <value>
        /// <c>true</c> if [full width]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "fullWidth")]
        public bool FullWidth { get; set; }

        /// <summary>
        /// Gets or sets the cursor alpha.
        /// </summary>
        /// <value>
        /// The cursor alpha.
        /// </value>
        [DataMember(Name = "cursorAlpha")]
        public float CursorAlpha { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show next available].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show next available]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "showNextAvailable")]
        public bool ShowNextAvailable { get; set; }

        /// <summary>
        /// Gets or sets the cursor position.
        /// </summary>
        /// <value>
        /// The cursor position.
        /// </value>
        [DataMember(Name = "cursorPosition")]
        public string CursorPosition { get; set; }
        #endregion
    }

    /// <summary>
    /// Javascript chart cursor settings representation.
    /// </summary>
    [DataContract]
    public class ChartCursorSettings
    {
        #region Properties

        /// <summary>
        /// Gets or sets the cursor alpha.
        /// </summary>
        /// <value>
        /// The cursor alpha.
        /// </value>
        [DataMember(Name = "cursorAlpha")]
        public float CursorAlpha { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [value line enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [value line enabled]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "valueLineEnabled")]
        public bool ValueLineEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [value line balloon enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [value line balloon enabled]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "valueLineBalloonEnabled")]
        public bool ValueLineBalloonEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [value balloons enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [value balloons enabled]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "valueBalloonsEnabled")]
        public bool ValueBalloonsEnabled { get; set; }

        /// <summary>
        /// Gets or sets the category balloon date formats.
        /// </summary>
        /// <value>
        /// The category balloon date formats.
        /// </value>
        [DataMember(Name = "categoryBalloonDateFormats")]
        public List<PeriodFormat> CategoryBalloonDateFormats { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [category balloon enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [category balloon enabled]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "categoryBalloonEnabled")]
        public bool CategoryBalloonEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ChartCursorSettings"/> is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "enabled")]
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [bullets enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [bullets enabled]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "bulletsEnabled")]
        public bool BulletsEnabled { get; set; }

        /// <summary>
        /// Gets or sets the size of the bullet.
        /// </summary>
        /// <value>
        /// The size of the bullet.
        /// </value>
        [DataMember(Name = "bulletSize")]
        public int BulletSize { get; set; }

        /// <summary>
        /// Gets or sets the color of the cursor.
        /// </summary>
        /// <value>
        /// The color of the cursor.
        /// </value>
        [DataMember(Name = "cursorColor")]
        public string CursorColor { get; set; }

        /// <summary>
        /// Gets or sets the size of the graph bullet.
        /// </summary>
        /// <value>
        /// The size of the graph bullet.
        /// </value>
        [DataMember(Name = "graphBulletSize")]
        public float GraphBulletSize { get; set; }

        /// <summary>
        /// Gets or sets the cursor position.
        /// </summary>
        /// <value>
        /// The cursor position.
        /// </value>
        [DataMember(Name = "cursorPosition")]
        public string CursorPosition { get; set; }
        #endregion
    }

    /// <summary>
    /// Javascript period format representation.
    /// </summary>
    [DataContract]
    public class PeriodFormat
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PeriodFormat"/> class.
        /// </summary>
        /// <param name="period">The period.</param>
        /// <param name="format">The format.</param>
        public PeriodFormat(string period, string format)
        {
            // The constructor takes both values because the class has no parameterless
            // constructor. Any code that builds a PeriodFormat must supply a period and a format,
            // for example a pair such as period "DD" with a date format string.
            Period = period;
            // Both values are stored as given. Null is not rejected, so it passes through to the
            // serialized "period" and "format" members unchanged.
            Format = format;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the period.
        /// </summary>
        /// <value>
        /// The period.
        /// </value>
        [DataMember(Name = "period")]
        public string Period { get; set; }

        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        /// <value>
        /// The format.
        /// </value>
        [DataMember(Name = "format")]
        public string Format { get; set; }

        #endregion
    }

    /// <summary>
    /// Javascript field mapping representation.
    /// </summary>
    [DataContract]
    public class FieldMapping
    {
        #region Properties

        /// <summary>
        /// Gets or sets from field name.
        /// </summary>
        /// <value>
        /// From field name.
        /// </value>
        [DataMember(Name = "fromField")]
        public string FromField { get; set; }

        /// <summary>
        /// Gets or sets to field name.
        /// </summary>
        /// <value>
        /// To field name.
        /// </value>
        [DataMember(Name = "toField")]
        public string ToField { get; set; }

        #endregion
    }

    /// <summary>
    /// Javascript data set representation
    /// </summary>
    [DataContract]
    public class DataSet
    {
        #region Properties

        /// <summary>
        /// Gets or sets the field mappings.
        /// </summary>
        /// <value>
        /// The field mappings.
        /// </value>
        [DataMember(Name = "fieldMappings")]
        public List<FieldMapping> FieldMappings { get; set; }

        /// <summary>
        /// Gets or sets the data provider.
        /// </summary>
        /// <value>
        /// The data provider.
        /// </value>
        [DataMember(Name = "dataProvider")]
        public List<ChartData> DataProvider { get; set; }

        /// <summary>
        /// Gets or sets the name of the category field.
        /// </summary>
        /// <value>
        /// The name of the category field.
        /// </value>
        [DataMember(Name = "categoryField")]
        public string CategoryField { get; set; }
        #endregion
    }

    /// <summary>
    /// Javascript preview panel representation.
    /// </summary>
    [DataContract]
    public class StockPanel
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether [allow turning off].
        /// </summary>
        /// <value>
        /// <c>true</c> if [allow turning off]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "allowTurningOff")]
        public bool AllowTurningOff { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        [DataMember(Name = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show category axis].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show category axis]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "showCategoryAxis")]
        public bool ShowCategoryAxis { get; set; }

        /// <summary>
        /// Gets or sets the height of the percent.
        /// </summary>
        /// <value>
        /// The height of the percent.
        /// </value>
        [DataMember(Name = "percentHeight")]
        public int PercentHeight { get; set; }

        /// <summary>
        /// Gets or sets the value axes.
        /// </summary>
        /// <value>
        /// The value axes.
        /// </value>
        [DataMember(Name = "valueAxes")]
        public List<ValueAxis> ValueAxes { get; set; }

        /// <summary>
        /// Gets or sets the category axis.
        /// </summary>
        /// <value>
        /// The category axis.
        /// </value>
        [DataMember(Name = "categoryAxis")]
        public CategoryAxis CategoryAxis { get; set; }

        /// <summary>
        /// Gets or sets the stock graphs.
        /// </summary>
        /// <value>
        /// The stock graphs.
        /// </value>
        [DataMember(Name = "stockGraphs")]
        public List<StockGraph> StockGraphs { get; set; }

        /// <summary>
        /// Gets or sets the stock legend.
        /// </summary>
        /// <value>
        /// The stock legend.
        /// </value>
        [DataMember(Name = "stockLegend")]
        public StockLegend StockLegend { get; set; }
        
        /// <summary>
        /// Gets or sets the chart cursor.
        /// </summary>
        /// <value>
        /// The chart cursor.
        /// </value>
        [DataMember(Name = "chartCursor")]
        public ChartCursor ChartCursor { get; set; }

        #endregion
    }

    /// <summary>
    /// Javascript value axis represenation.
    /// </summary>
    [DataContract]
    public class ValueAxis
    {
        #region Properties

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the length of the dash.
        /// </summary>
        /// <value>
        /// The length of the dash.
        /// </value>
        [DataMember(Name = "dashLength")]
        public int DashLength { get; set; }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        [DataMember(Name = "unit")]
        public string Unit { get; set; }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>
        /// The position.
        /// </value>
        [DataMember(Name = "position")]
        public string Position { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ValueAxis"/> is inside.
        /// </summary>
        /// <value>
        ///   <c>true</c> if inside; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "inside")]
        public bool Inside { get; set; }

        /// <summary>
        /// Gets or sets the offset.
        /// </summary>
        /// <value>
        /// The offset.
        /// </value>
        [DataMember(Name = "offset")]
        public int Offset { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        [DataMember(Name = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>
        /// The color.
        /// </value>
        [DataMember(Name = "color")]
        public string Color { get; set; }

        /// <summary>
        /// Gets or sets the grid alpha.
        /// </summary>
        /// <value>
        /// The grid alpha.
        /// </value>
        [DataMember(Name = "gridAlpha")]
        public float GridAlpha { get; set; }

        /// <summary>
        /// Gets or sets the grid color.
        /// </summary>
        /// <value>
        /// The grid color.
        /// </value>
        [DataMember(Name = "gridColor")]
        public string GridColor { get; set; }

        /// <summary>
        /// Gets or sets the grid count.
        /// </summary>
        /// <value>
        /// The grid count.
        /// </value>
        [DataMember(Name = "gridCount")]
        public int GridCount { get; set; }

        /// <summary>
        /// Gets or sets the grid thickness.
        /// </summary>
        /// <value>
        /// The grid thickness.
        /// </value>
        [DataMember(Name = "gridThickness")]
        public int GridThickness { get; set; }

        /// <summary>
        /// Gets or sets the axis thickness.
        /// </summary>
        /// <value>
        /// The axis thickness.
        /// </value>
        [DataMember(Name = "axisThickness")]
        public int AxisThickness { get; set; }

        /// <summary>
        /// Gets or sets the color of the axis.
        /// </summary>
        /// <value>
        /// The color of the axis.
        /// </value>
        [DataMember(Name = "axisColor")]
        public string AxisColor { get; set; }

        /// <summary>
        /// Gets or sets the axis alpha.
        /// </summary>
        /// <value>
        /// The axis alpha.
        /// </value>
        [DataMember(Name = "axisAlpha")]
        public int AxisAlpha { get; set; }

        /// <summary>
        /// Gets or sets the precision.
        /// </summary>
        /// <value>
        /// The precision.
        /// </value>
        [DataMember(Name = "precision")]
        public int Precision { get; set; }
        #endregion
    }

    /// <summary>
    /// Javascript Category axes settings
    /// </summary>
    [DataContract]
    public class CategoryAxesSettings
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether [equal spacing].
        /// </summary>
        /// <value>
        /// <c>true</c> if [equal spacing]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "equalSpacing")]
        public bool EqualSpacing { get; set; }

        /// <summary>
        /// Gets or sets the minimum period.
        /// </summary>
        /// <value>
        /// The minimum period.
        /// </value>
        [DataMember(Name = "minPeriod")]
        public string MinPeriod { get; set; }

        /// <summary>
        /// Gets or sets the date formats.
        /// </summary>
        /// <value>
        /// The date formats.
        /// </value>
        [DataMember(Name = "dateFormat")]
        public List<PeriodFormat> DateFormat { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of series.
        /// </summary>
        /// <value>
        /// The maximum number of series.
        /// </value>
        [DataMember(Name = "maxSeries")]
        public int MaxSeries { get; set; }

        /// <summary>
        /// Gets or sets the group to periods.
        /// </summary>
        /// <value>
        /// The group to periods.
        /// </value>
        [DataMember(Name = "groupToPeriods")]
        public List<string> GroupToPeriods { get; set; }
        #endregion
    }

    /// <summary>
    /// Javascript Category axis representation.
    /// </summary>
    [DataContract]
    public class CategoryAxis
    {
        #region Properties

        /// <summary>
        /// Gets or sets the length of the dash.
        /// </summary>
        /// <value>
        /// The length of the dash.
        /// </value>
        [DataMember(Name = "dashLength")]
        public int DashLength { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [parse dates].
        /// </summary>
        /// <value>
        /// <c>true</c> if [parse dates]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "parseDates")]
        public bool ParseDates { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [equal spacing].
        /// </summary>
        /// <value>
        /// <c>true</c> if [equal spacing]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "equalSpacing")]
        public bool EqualSpacing { get; set; }

        /// <summary>
        /// Gets or sets the minimum period.
        /// </summary>
        /// <value>
        /// The minimum period.
        /// </value>
        [DataMember(Name = "minPeriod")]
        public string MinPeriod { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [center label on full period].
        /// </summary>
        /// <value>
        /// <c>true</c> if [center label on full period]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "centerLabelOnFullPeriod")]
        public bool CenterLabelOnFullPeriod { get; set; }
        #endregion
    }

    /// <summary>
    /// Javascript stock graph representation.
    /// </summary>
    [DataContract]
    public class StockGraph
    {
        #region Properties

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        [DataMember(Name = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the value field.
        /// </summary>
        /// <value>
        /// The value field.
        /// </value>
        [DataMember(Name = "valueField")]
        public string ValueField { get; set; }

        /// <summary>
        /// Gets or sets the line thickness.
        /// </summary>
        /// <value>
        /// The line thickness.
        /// </value>
        [DataMember(Name = "lineThickness")]
        public float LineThickness { get; set; }

        /// <summary>
        /// Gets or sets the color of the line.
        /// </summary>
        /// <value>
        /// The color of the line.
        /// </value>
        [DataMember(Name = "lineColor")]
        public string LineColor { get; set; }

        /// <summary>
        /// Gets or sets the color of the negative line.
        /// </summary>
        /// <value>
        /// The color of the negative line.
        /// </value>
        [DataMember(Name = "negativeLineColor")]
        public string NegativeLineColor { get; set; }

        /// <summary>
        /// Gets or sets the fill alphas.
        /// </summary>
        /// <value>
        /// The fill alphas.
        /// </value>
        [DataMember(Name = "fillAlphas")]
        public float FillAlphas { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use data set colors].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use data set colors]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "useDataSetColors")]
        public bool UseDataSetColors { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="StockGraph"/> is comparable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if comparable; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "comparable")]
        public bool Comparable { get; set; }

        /// <summary>
        /// Gets or sets the compare field.
        /// </summary>
        /// <value>
        /// The compare field.
        /// </value>
        [DataMember(Name = "compareField")]
        public string CompareField { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show balloon].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show balloon]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "showBalloon")]
        public bool ShowBalloon { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        [DataMember(Name = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the balloon text.
        /// </summary>
        /// <value>
        /// The balloon text.
        /// </value>
        [DataMember(Name = "balloonText")]
        public string BalloonText { get; set; }

        /// <summary>
        /// Gets or sets the date string.
        /// </summary>
        /// <value>
        /// The date string.
        /// </value>
        [DataMember(Name = "date")]
        public string DateStr { get; set; }

        /// <summary>
        /// Gets or sets the value axis.
        /// </summary>
        /// <value>
        /// The value axis.
        /// </value>
        [DataMember(Name = "valueAxis")]
        public string ValueAxis { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="StockGraph"/> is connect.
        /// </summary>
        /// <value>
        ///   <c>true</c> if connect; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "connect")]
        public bool Connect { get; set; }

        /// <summary>
        /// Gets or sets the period value.
        /// </summary>
        /// <value>
        /// The period value.
        /// </value>
        [DataMember(Name = "periodValue")]
        public string PeriodValue { get; set; }

        /// <summary>
        /// Gets or sets the precision.
        /// </summary>
        /// <value>
        /// The precision.
        /// </value>
        [DataMember(Name = "precision")]
        public int Precision { get; set; }

        /// <summary>
        /// Gets or sets the legend value text.
        /// </summary>
        /// <value>
        /// The legend value text.
        /// </value>
        [DataMember(Name = "legendValueText")]
        public string LegendValueText { get; set; }

        /// <summary>
        /// Gets or sets the legend period value text.
        /// </summary>
        /// <value>
        /// The legend period value text.
        /// </value>
        [DataMember(Name = "legendPeriodValueText")]
        public string LegendPeriodValueText { get; set; }

        /// <summary>
        /// Gets or sets the bullet.
        /// </summary>
        /// <value>
        /// The bullet.
        /// </value>
        [DataMember(Name = "bullet")]
        public string Bullet { get; set; }

        /// <summary>
        /// Gets or sets the point position.
        /// </summary>
        /// <value>
        /// The point position.
        /// </value>
        [DataMember(Name = "pointPosition")]
        public string PointPosition { get; set; }
        #endregion
    }
}
