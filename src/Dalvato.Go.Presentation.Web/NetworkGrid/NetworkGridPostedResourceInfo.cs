/*
 * Carries one resource's posted selection, names, alarm delay, color and optional low/high alarm
 * thresholds, which the site info validates and normalizes.
 */
namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    public sealed class NetworkGridPostedResourceInfo
    {
        public string Id { get; set; } //shortnetworkid + ifc + shortid + res + code
        public bool Selected { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public int Delay { get; set; }
        public string Color { get; set; }
        public decimal? UserDefinedAlarmThresholdLow { get; set; }
        public decimal? UserDefinedAlarmThresholdHigh { get; set; }
    }
}
