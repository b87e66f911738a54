namespace Dalvato.Go.Business.ResourceSetTemplate {

    /// <summary>
    /// One resource of a resource set template: what the template sets on the resource with
    /// this id (description, alarm delay, colour, on-line state and the user's alarm
    /// thresholds, null when the user set none).
    /// </summary>
    public class ResourceSetTemplateResource {

        public string ResourceId { get; set; }

        public string ResourceDescription { get; set; }

        public int ResourceAlarmDelay { get; set; }

        public string ResourceColor { get; set; }

        public bool ResourceOnLine { get; set; }

        public decimal? ResourceUserDefinedAlarmThresholdLow { get; set; }

        public decimal? ResourceUserDefinedAlarmThresholdHigh { get; set; }

    }

}
