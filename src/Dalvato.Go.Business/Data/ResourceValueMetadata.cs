using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.Business.Data
{
    /// <summary>
    /// What comes with a resource value besides the value: whether the device was defrosting, and
    /// the value to show when the current one is missing.
    /// </summary>
    public class ResourceValueMetadata : IDeepCloneable<ResourceValueMetadata>
    {
        public bool Defrost { get; set; }

        public Historical.HistoricalResourceValue FallbackValue { get; set; }

        public ResourceValueMetadata DeepClone() => (ResourceValueMetadata)MemberwiseClone();
    }
}
