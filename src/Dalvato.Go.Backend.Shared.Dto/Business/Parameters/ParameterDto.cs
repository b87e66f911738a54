/*
 * Describes one device parameter for display and editing: its identity, read and write flags,
 * limits and values as text, transcoding pairs, groups, and optional algorithm data.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Parameters {
	
	/// <summary>
	/// Min, Max, DefaultValue and LastRead are strings, so they hold formatted text rather than
	/// numbers, and any numeric comparison needs parsing first.
	/// </summary>
	public class DeviceParameterAbstractInstanceDto {
		public int Index { get; set; }

		public string Id { get; set; }
		public bool IsReadable { get; set; }
		public bool IsWritable { get; set; }

		public string Description { get; set; }
		public string Label { get; set; }
		public string Unit { get; set; }
		public string Min { get; set; }
		public string Max { get; set; }
		public string DefaultValue { get; set; }
		public string LastRead { get; set; }
		public int LastWriteResult { get; set; }
		public bool CanBeModified { get; set; }
		/// <summary>
		/// Each transcoding entry is a pair whose id and name are both strings.
		/// </summary>
		public List<IdNameDto<string, string>> Transcoding { get; set; }
		public bool IsDeviceAddressPart { get; set; }
		public List<string> Groups { get; set; }
		/// <summary>
		/// With DefaultValueHandling.Ignore, Algorithm is left out of the JSON when it is null, its
		/// default.
		/// </summary>
		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
		public DeviceAlgorithmParameterDto Algorithm { get; set; }
	}
	
	/// <summary>
	/// Algorithm data for a parameter: a filter type code, the last-read and default values as XML
	/// text, a flag for whether a last-read value exists, and text limits.
	/// </summary>
	public class DeviceAlgorithmParameterDto {
		public int FilterType { get; set; }

		public string XmlLastRead { get; set; }
		public string XmlDefault { get; set; }

		public bool LastReadValueHasValue { get; set; }
		public string Min { get; set; }
		public string Max { get; set; }
	}
}
