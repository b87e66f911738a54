/*
 * Carries an alarm category in XML form: XmlSerializer writes it as an alarmCategory root element,
 * with its flags and name as attributes and its four lists as wrapped child arrays. One
 * constructor gives empty lists, for deserialization and for building an export from scratch. The
 * other copies a data model's flags, name and filters, and leaves Actions and TimeFrames empty for
 * the caller to fill.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Dalvato.Go.Business.Filters.Adaptive;

namespace Dalvato.Go.Business.Alarms.DataModel
{
    [XmlRoot(ElementName="alarmCategory", Namespace="", IsNullable=false)]
    [XmlType(AnonymousType=true)]
    public class AlarmCategoryExport
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor. It starts every list empty so
        /// callers can add items without null checks.
        /// </summary>
        public AlarmCategoryExport()
        {
            TimeFrames = new List<string>();
            Actions = new List<string>();
            DeviceFilters = new List<AdaptiveInterfaceSelector>();
            AlarmFilters = new List<AdaptiveResourceSelector>();
        }

        /// <summary>
        /// Chains to the empty-list constructor first. The filter assignments then replace those
        /// lists with the model's own, so a null filter list on the model becomes null here.
        /// </summary>
        public AlarmCategoryExport(AlarmCategoryDataModel alarmCategory) : this()
        {
            IsEnabled = alarmCategory.IsEnabled;
            Name = alarmCategory.Name;
            Escalate = alarmCategory.Escalate;
            ExecuteAlways = alarmCategory.ExecuteAlways;
            DeviceFilters = alarmCategory.DeviceFilters;
            AlarmFilters = alarmCategory.AlarmFilters;
        }

        [XmlAttribute(AttributeName = "escalate")]
        public bool Escalate { get; set; }

        [XmlAttribute(AttributeName = "executeAlways")]
        public bool ExecuteAlways { get; set; }

        [XmlAttribute(AttributeName = "isEnabled")]
        public bool IsEnabled { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlArray("actions")]
        [XmlArrayItem("action")]
        public List<string> Actions { get; set; }

        [XmlArray("alarmFilters")]
        [XmlArrayItem("adaptiveResourceSelector")]
        public List<AdaptiveResourceSelector> AlarmFilters { get; set; }

        [XmlArray("deviceFilters")]
        [XmlArrayItem("adaptiveInterfaceSelector")]
        public List<AdaptiveInterfaceSelector> DeviceFilters { get; set; }

        [XmlArray("timeFrames")]
        [XmlArrayItem("timeFrame")]
        public List<string> TimeFrames { get; set; }
    }
}
