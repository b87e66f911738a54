namespace Dalvato.Go.Business.Data.Serializers
{
    using System.Linq;
    using Network;
    using Trace;

    /// <summary>
    /// One step that brings a site saved under one historical serializer version to the next:
    /// it stamps the new version on the site and marks the resources the new version saves.
    /// </summary>
    internal abstract class HistoricalSerializerSiteUpdateStep
    {
        public abstract short FromVersion { get; }

        public abstract short ToVersion { get; }

        public abstract void Apply(CompactSite site);

        /// <summary>
        /// Traces the version the site now has and how many of its online resources are saved.
        /// </summary>
        protected static void TraceResult(CompactSite site, short version)
        {
            int saved = site.OnLine.Resources.OfType<CompactResource>().Count(r => r.HasToBeSaved);
            Tracer.Trace(TraceScope.Debug, TraceLevel.FlowVisible, typeof(HistoricalSerializerSiteUpdateStep), "TraceResult", new object[] { site, version },
                string.Format("Site updated to historical serializer version {0}: {1} online resource(s) to be saved.", version, saved));
        }
    }
}
