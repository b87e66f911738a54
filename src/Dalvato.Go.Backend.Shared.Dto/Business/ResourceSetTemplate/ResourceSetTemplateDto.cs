/*
 * A named, indexed template loaded from a file, holding a list of resource settings.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.Business.ResourceSetTemplate
{
	public class ResourceSetTemplateDto
	{
		public string FileName { get; set; }
		public int TemplateIndex { get; set; }
		public string TemplateName { get; set; }
		public List<ResourceSetTemplateResourceDto> ResourceList { get; set; }
	}

	/// <summary>
	/// Per-resource defaults in a template. The high and low alarm thresholds are nullable
	/// decimals, so an unset limit stays null rather than 0.
	/// </summary>
	public class ResourceSetTemplateResourceDto
	{
		public int ResourceAlarmDelay { get; set; }
		public string ResourceColor { get; set; }
		public string ResourceDescription { get; set; }
		public string ResourceId { get; set; }
		public bool ResourceOnLine { get; set; }
		public decimal? ResourceUserDefinedAlarmThresholdHigh { get; set; }
		public decimal? ResourceUserDefinedAlarmThresholdLow { get; set; }
		/// <summary>
		/// A second form of the resource id, kept next to ResourceId.
		/// </summary>
		public string ResourceIdForWeb { get; set; }
	}
}
