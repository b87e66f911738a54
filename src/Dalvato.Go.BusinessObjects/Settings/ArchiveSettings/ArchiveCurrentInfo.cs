using System;

namespace Dalvato.Go.BusinessObjects.Settings.ArchiveSettings
{
    /// <summary>
    ///     The archive as it stands: the progress figures plus how much is filled and how data are
    ///     registered.
    /// </summary>
    public sealed class ArchiveCurrentInfo : ArchiveInfoBase
    {
        public long FilledBytes { get; set; }

        public TimeSpan RegistrationInterval { get; set; }

        public TimeSpan DataVariationAggregationInterval { get; set; }
    }
}
