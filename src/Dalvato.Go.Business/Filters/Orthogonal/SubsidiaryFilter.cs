using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using Dalvato.Go.Business.Commands;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Business.Filters.Orthogonal
{
    /// <summary>
    /// A subsidiary (orthogonal) filter of an algorithm parameter, as its XML holds it: the group
    /// it fills, how many values the group takes (min..max), the temporal function and span over
    /// which they are taken (a zero span takes the real-time values), the culture its value is
    /// written in and the value to write.
    /// The page that edits it is not among the sources; the attribute names are the ones this class
    /// writes, and its group selects the values it takes (see Apply).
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

        /// <summary>
        /// What the filter takes on the given devices: the parameters whose label, and (with
        /// resources) the resources and commands whose id, match the group as an id pattern ('*', '?').
        /// </summary>
        public SubsidiaryFilterResult Apply(bool withResources, IEnumerable<IGeneralDevice> devices)
        {
            var result = new SubsidiaryFilterResult();
            foreach (var device in devices)
            {
                if (device.HasParameters)
                    result.Parameters.AddRange(device.GetParameterSession().AllParameters.Where(p => Wildcards.IsMatch(p.Label, Group)));
                if (!withResources)
                    continue;
                result.Resources.AddRange(device.Resources.Where(r => r.Id != null && r.Id.Matches(Group)));
                if (device.HasCommands)
                    result.Commands.AddRange(device.GetCommandDescriptors().Where(c => c.Id != null && c.Id.Matches(Group)).Select(c => new Pair<IGeneralDevice, DeviceCommandDescriptor>(device, c)));
            }
            return result;
        }

        public override string ToString()
        {
            return string.Format("group={0} min={1} max={2} function={3} span={4} culture={5} value={6}", Group, Min, Max, Function, SpanAsString, Culture, Value);
        }
    }
}
