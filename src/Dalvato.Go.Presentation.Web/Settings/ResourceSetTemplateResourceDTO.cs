/*
 * Flattens one template resource into simple string, number and bool properties for the browser,
 * changing the id's separator and turning the optional thresholds into strings.
 */
using Dalvato.Go.Business.ResourceSetTemplate;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class ResourceSetTemplateResourceDTO
    {
        public string ResourceId { get; set; }
        public string ResourceDescription { get; set; }
        public int ResourceAlarmDelay { get; set; }
        public string ResourceColor { get; set; }
        public bool ResourceOnLine { get; set; }
        public string ResourceUserDefinedAlarmThresholdLow { get; set; }
        public string ResourceUserDefinedAlarmThresholdHigh { get; set; }

        /// <summary>
        /// Every ':' in the id becomes '_', so "3:12" is sent as "3_12". A null threshold stays
        /// null; any other threshold is sent as its ToString() text.
        /// </summary>
        public static ResourceSetTemplateResourceDTO CreateDTO(ResourceSetTemplateResource original)
        {
            var dto = new ResourceSetTemplateResourceDTO()
            {
                ResourceId = original.ResourceId.Replace(':', '_'), // the ':' breaks JS in some way: JS is apparantly looking for the colon operator....
                ResourceDescription = original.ResourceDescription,
                ResourceAlarmDelay = original.ResourceAlarmDelay,
                ResourceColor = original.ResourceColor,
                ResourceOnLine = original.ResourceOnLine,
                ResourceUserDefinedAlarmThresholdLow = original.ResourceUserDefinedAlarmThresholdLow != null ? original.ResourceUserDefinedAlarmThresholdLow.ToString() : null,
                ResourceUserDefinedAlarmThresholdHigh = original.ResourceUserDefinedAlarmThresholdHigh != null ? original.ResourceUserDefinedAlarmThresholdHigh.ToString() : null
            };

            return dto;
        }
    }
}
