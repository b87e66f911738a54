/*
 * Carries the settings posted for one resource: whether it is selected, its names, alarm delay,
 * color and optional low and high alarm thresholds.
 */
namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    public sealed class NetworkGridPostedResourceInfo
    {
        public string Id { get; set; }

        public bool Selected { get; set; }

        public string Name { get; set; }

        public string ShortName { get; set; }

        public int Delay { get; set; }

        public string Color { get; set; }

        public decimal? UserDefinedAlarmThresholdLow { get; set; }

        public decimal? UserDefinedAlarmThresholdHigh { get; set; }
    }
}
