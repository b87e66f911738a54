/*
 * XML form of one alarm category. Its scalar settings are attributes, its actions and timeframes
 * are lists of export id strings pointing into the enclosing export's lists, and its filters are
 * nested selector elements.
 */
namespace Dalvato.Go.Business.Alarms.DataModel
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    using Dalvato.Go.Business.Filters.Adaptive;

    [XmlType(AnonymousType = true)]
    [XmlRoot("alarmCategory", Namespace = "", IsNullable = false)]
    public class AlarmCategoryDataModel
    {
        [XmlArray("actions")]
        [XmlArrayItem("action")]
        public List<string> Actions { get; set; }

        [XmlArray("alarmFilters")]
        [XmlArrayItem("adaptiveResourceSelector")]
        public List<AdaptiveResourceSelector> AlarmFilters { get; set; }

        [XmlArray("deviceFilters")]
        [XmlArrayItem("adaptiveInterfaceSelector")]
        public List<AdaptiveInterfaceSelector> DeviceFilters { get; set; }

        [XmlAttribute("escalate")]
        public bool Escalate { get; set; }

        /// <summary>
        /// Stands for the Always timeframe, which has no export entry of its own and so never
        /// appears in TimeFrames.
        /// </summary>
        [XmlAttribute("executeAlways")]
        public bool ExecuteAlways { get; set; }

        [XmlAttribute("isEnabled")]
        public bool IsEnabled { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlArray("timeFrames")]
        [XmlArrayItem("timeFrame")]
        public List<string> TimeFrames { get; set; }

        /// <summary>
        /// Lists start empty so Create can append to them. A category read without some list
        /// element still has a non-null list for AddCategories to loop over.
        /// </summary>
        public AlarmCategoryDataModel()
        {
            this.TimeFrames = new List<string>();
            this.Actions = new List<string>();
            this.DeviceFilters = new List<AdaptiveInterfaceSelector>();
            this.AlarmFilters = new List<AdaptiveResourceSelector>();
        }
    }
}
