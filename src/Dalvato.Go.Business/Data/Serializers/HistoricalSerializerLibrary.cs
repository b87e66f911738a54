namespace Dalvato.Go.Business.Data.Serializers
{
    using Network;
    using Versions;

    /// <summary>
    /// The historical record layouts by version: a site is read and written with the serializer
    /// of the version it was saved under, and a site with none takes the last one.
    /// </summary>
    public static class HistoricalSerializerLibrary
    {
        public const int LastSerializerVersion = 2;

        public static IHistoricalSerializer GetSerializer(CompactSite site)
        {
            HistoricalSerializerVersion0Default serializer;
            switch (site.HistoricalSerializerVersion ?? LastSerializerVersion)
            {
                case 0:
                    serializer = new HistoricalSerializerVersion0Default();
                    break;
                case 1:
                    serializer = new HistoricalSerializerVersion1WithAlarms();
                    break;
                default:
                    serializer = new HistoricalSerializerVersion2AllAndOrdered();
                    break;
            }

            serializer.Site = site;
            return serializer;
        }
    }
}
