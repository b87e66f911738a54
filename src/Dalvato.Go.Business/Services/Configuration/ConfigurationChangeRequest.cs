/*
 * Defines the XmlSerializer shape of a configurationChangeRequest document: an actions element
 * wrapping repeated action elements, each giving a change kind and a value as attributes and an
 * adaptive filter as a child element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Dalvato.Go.Business.Filters.Adaptive;

namespace Dalvato.Go.Business.Services.Configuration
{
	[XmlType(AnonymousType = true), XmlRoot("configurationChangeRequest", Namespace = "", IsNullable = false)]
	public sealed class ConfigurationChangeRequest
	{
		[XmlElement("actions")] public ConfigurationChangeActionList ActionSet { get; set; }

		/// <summary>
		/// Only these XmlEnum spellings are accepted in the change attribute; XmlSerializer rejects
		/// any other text when deserializing.
		/// </summary>
		public enum ChangeType
		{
			[XmlEnum("resourceOnline")] ResourceOnline,
			[XmlEnum("highThresholdAlarm")] HighThresholdAlarm,
			[XmlEnum("lowThresholdAlarm")] LowThresholdAlarm,
			[XmlEnum("alarmDelay")] AlarmDelay
		}

		public class ConfigurationChangeAction
		{
			[XmlAttribute("change")]
			public ChangeType Change { get; set; }
			
			[XmlElement("filter")]
			public AdaptiveFilter Filter { get; set; }

			[XmlAttribute("value")]
			public string Value { get; set; }
		}

		[XmlType(AnonymousType = true)]
		public class ConfigurationChangeActionList
		{
			[XmlElement("action")]
			public List<ConfigurationChangeAction> Actions { get; set; }
		}
	}
}
