namespace Dalvato.Go.Business.Data.Historical
{
    /// <summary>
    /// What a historical record holds (stored as a small integer).
    /// </summary>
    public enum HistoricalRecordType : short
    {
        UnknownState = 0,
        SiteState = 1,
        AllResources = 2,
        SynchronousOnly = 3,
        DeviceVariation = 4,
        ResourceVariation = 5,
        SystemTimeChange = 6
    }
}
