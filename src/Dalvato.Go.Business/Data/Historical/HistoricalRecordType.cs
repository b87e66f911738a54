namespace Dalvato.Go.Business.Data.Historical
{
    /// <summary>
    /// What a historical record holds (stored as a small integer). The SQL provider's queries fix
    /// the stored numbers of the all-resources, synchronous and variation records (1 to 4).
    /// </summary>
    public enum HistoricalRecordType : short
    {
        UnknownState = 0,
        AllResources = 1,
        SynchronousOnly = 2,
        DeviceVariation = 3,
        ResourceVariation = 4,
        SiteState = 5,
        SystemTimeChange = 6
    }
}
