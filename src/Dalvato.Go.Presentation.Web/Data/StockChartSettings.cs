using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dalvato.Go.Presentation.Web.Data
{
    // The stock chart's remaining settings objects (written from StockChart and HistoricalChartInvocation, their callers):
    // plain data contracts serialized, with StockChart, to the browser's chart library, under its option names.

    /// <summary>
    /// Javascript period selector representation.
    /// </summary>
    [DataContract]
    public class PeriodSelector
    {
        [DataMember(Name = "position")]
        public string Position { get; set; }

        [DataMember(Name = "periods")]
        public List<PeriodItem> Periods { get; set; }

        [DataMember(Name = "inputFieldsEnabled")]
        public bool InputFieldsEnabled { get; set; }
    }

    /// <summary>
    /// Javascript period selector button representation.
    /// </summary>
    [DataContract]
    public class PeriodItem
    {
        [DataMember(Name = "period")]
        public string Period { get; set; }

        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "label")]
        public string Label { get; set; }

        [DataMember(Name = "selected")]
        public bool Selected { get; set; }
    }

    /// <summary>
    /// Javascript balloon representation.
    /// </summary>
    [DataContract]
    public class Balloon
    {
        [DataMember(Name = "adjustBorderColor")]
        public bool AdjustBorderColor { get; set; }

        [DataMember(Name = "color")]
        public string Color { get; set; }

        [DataMember(Name = "fillColor")]
        public string FillColor { get; set; }

        [DataMember(Name = "cornerRadius")]
        public int CornerRadius { get; set; }
    }

    /// <summary>
    /// Javascript export configuration representation (no caller sets any of it).
    /// </summary>
    [DataContract]
    public class ExportConfig
    {
    }

    /// <summary>
    /// Javascript legend settings representation.
    /// </summary>
    [DataContract]
    public class LegendSettings
    {
        [DataMember(Name = "textClickEnabled")]
        public bool TextClickEnabled { get; set; }

        [DataMember(Name = "switchable")]
        public bool Switchable { get; set; }

        [DataMember(Name = "equalWidths")]
        public bool EqualWidths { get; set; }

        [DataMember(Name = "forceWidth")]
        public bool ForceWidth { get; set; }

        [DataMember(Name = "verticalGap")]
        public int VerticalGap { get; set; }

        [DataMember(Name = "valueWidth")]
        public int ValueWidth { get; set; }
    }

    /// <summary>
    /// Javascript data item representation: the data set's provider is serialized empty and the exported data is put in
    /// its place (HistoricalChartInvocation.BuildDataSetSerialized).
    /// </summary>
    [DataContract]
    public class ChartData
    {
    }

    /// <summary>
    /// Javascript stock panel legend representation.
    /// </summary>
    [DataContract]
    public class StockLegend
    {
        [DataMember(Name = "divId")]
        public string DivId { get; set; }

        [DataMember(Name = "position")]
        public string Position { get; set; }

        [DataMember(Name = "left")]
        public int Left { get; set; }

        [DataMember(Name = "labelText")]
        public string LabelText { get; set; }

        [DataMember(Name = "labelWidth")]
        public int LabelWidth { get; set; }

        [DataMember(Name = "valueWidth")]
        public int ValueWidth { get; set; }

        [DataMember(Name = "valueAlign")]
        public string ValueAlign { get; set; }

        [DataMember(Name = "width")]
        public int Width { get; set; }

        [DataMember(Name = "autoMargins")]
        public bool AutoMargins { get; set; }

        [DataMember(Name = "marginLeft")]
        public int MarginLeft { get; set; }

        [DataMember(Name = "marginTop")]
        public int MarginTop { get; set; }

        [DataMember(Name = "marginRight")]
        public int MarginRight { get; set; }

        [DataMember(Name = "marginBottom")]
        public int MarginBottom { get; set; }

        [DataMember(Name = "fontSize")]
        public int FontSize { get; set; }

        [DataMember(Name = "equalWidths")]
        public bool EqualWidths { get; set; }

        [DataMember(Name = "maxColumns")]
        public int MaxColumns { get; set; }

        [DataMember(Name = "spacing")]
        public int Spacing { get; set; }

        [DataMember(Name = "verticalGap")]
        public int VerticalGap { get; set; }

        [DataMember(Name = "switchable")]
        public bool Switchable { get; set; }

        [DataMember(Name = "textClickEnabled")]
        public bool TextClickEnabled { get; set; }

        [DataMember(Name = "markerType")]
        public string MarkerType { get; set; }
    }
}
