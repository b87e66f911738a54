/*
 * Extends the minimal device view with appliance model and serial number, a chart interval, a link
 * and a file, a maintenance expiry, Modbus TCP identifiers, a template id and a QR code.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

using Dalvato.Go.Backend.Shared.Serialization;

using System;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
	public class LeanDeviceHeaderDto : LeanDeviceMinimalDto
	{
		[JsonProperty(PropertyName = "applianceModel")]
		public string ApplianceModel { get; set; }

		[JsonProperty(PropertyName = "applianceSerialNumber")]
		public string ApplianceSerialNumber { get; set; }

		/// <summary>
		/// Json.NET writes a TimeSpan as text in its default format, for example "00:15:00" for
		/// fifteen minutes.
		/// </summary>
		[JsonProperty(PropertyName = "chartTimeInterval")]
		public TimeSpan ChartTimeInterval { get; set; }

		[JsonProperty(PropertyName = "link")]
		public LeanLinkLabelPairDto Link { get; set; }

		[JsonProperty(PropertyName = "file")]
		public LeanLinkLabelPairDto File { get; set; }
		/// <summary>
		/// Read and written through SecondsEpochConverter instead of Json.NET's default date text.
		/// The value stays null when unset.
		/// </summary>
		[JsonProperty(PropertyName = "maintenanceExpiration")]
		[JsonConverter(typeof(SecondsEpochConverter))]
		public DateTime? MaintenanceModeExpiration{ get; set; }

		/// <summary>
		/// Nullable, so a device without a Modbus TCP address can carry null here instead of 0.
		/// </summary>
		[JsonProperty(PropertyName = "modbusTcpAddress")]
		public int? ModbusTcpAddress { get; set; }

		[JsonProperty(PropertyName = "modbusTcpName")]
		public string ModbusTcpName { get; set; }

		[JsonProperty(PropertyName = "originalTemplateId")]
		public Guid OriginalTemplateId { get; set; }

		[JsonProperty(PropertyName = "qrCode")]
		public string QrCode { get; set; }
	}
}
