using System;
using System.Globalization;
using System.Xml.Serialization;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Business.Filters.Orthogonal
{
    /// <summary>
    /// A subsidiary (orthogonal) filter of an algorithm parameter, as its XML holds it: the group
    /// it fills, how many values the group takes (min..max), the temporal function and span over
    /// which they are taken (a zero span takes the real-time values), the culture its value is
    /// written in and the value to write.
    /// The page that edits it (and with it the selection of resources it applies) is not among the
    /// sources, so only the settings are here; the attribute names are the ones this class writes.
    /// </summary>
    [XmlRoot("subsidiaryFilter")]
    public class SubsidiaryFilter
    {
        [XmlAttribute("group")]
        public string Group { get; set; }

        [XmlAttribute("min")]
        public int Min { get; set; }

        [XmlAttribute("max")]
        public int Max { get; set; }

        [XmlAttribute("function")]
        public string Function { get; set; }

        /// <summary>
        /// The span as written ("d.hh:mm:ss"); an unreadable or missing one is zero.
        /// </summary>
        [XmlAttribute("span")]
        public string SpanAsString { get; set; }

        [XmlIgnore]
        public TimeSpan Span => TimeSpan.TryParse(SpanAsString, CultureInfo.InvariantCulture, out var span) ? span : TimeSpan.Zero;

        [XmlAttribute("culture")]
        public string Culture { get; set; }

        [XmlIgnore]
        public CultureInfo CultureInfo => string.IsNullOrEmpty(Culture) ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(Culture);

        [XmlAttribute("value")]
        public string Value { get; set; }

        /// <summary>
        /// The filter its XML describes, whatever its root's name; null for empty or unreadable XML.
        /// </summary>
        public static SubsidiaryFilter Create(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
                return null;
            return GenericSerializerXml.Deserialize<SubsidiaryFilter>(xml, "subsidiaryFilter");
        }

        public override string ToString()
        {
            return string.Format("group={0} min={1} max={2} function={3} span={4} culture={5} value={6}", Group, Min, Max, Function, SpanAsString, Culture, Value);
        }
    }
}
