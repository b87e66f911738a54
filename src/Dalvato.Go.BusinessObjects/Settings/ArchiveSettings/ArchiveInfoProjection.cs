namespace Dalvato.Go.BusinessObjects.Settings.ArchiveSettings
{
    /// <summary>
    ///     Archive progress infos without particular validation (useful for getting request and deploy them to Simulation).
    /// </summary>
    public sealed class ArchiveInfoProjection : ArchiveInfoBase
    {
        /// <summary>
        ///     Copies the specified <see cref="ArchiveCurrentInfo"/>.
        /// </summary>
        /// <param name="current"></param>
        /// <returns></returns>
        public static ArchiveInfoProjection CopyFrom(ArchiveCurrentInfo current)
        {
            // Copies every progress field straight across with no checks; a null current throws a
            // NullReferenceException here.
            return new ArchiveInfoProjection
            {
                CircularityPercentage = current.CircularityPercentage,
                DurationLeft = current.DurationLeft,
                FilledPercentage = current.FilledPercentage,
                LatestRenewal = current.LatestRenewal,
                MaximumCapacityMegaBytes = current.MaximumCapacityMegaBytes,
                OldestData = current.OldestData
            };
        }
    }
}
