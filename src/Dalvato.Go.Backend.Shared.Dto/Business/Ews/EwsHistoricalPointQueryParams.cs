using System;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    /// <summary>
    ///     The query parameters for accessing the GetHistoricalPointsZeroMiddleWrapper call.
    /// </summary>
    public sealed class EwsHistoricalPointQueryParams
    {
        /// <summary>
        ///     Gets or sets the start of the period of interest.
        /// </summary>
        public DateTime from { get; set; }

        /// <summary>
        ///     Gets or sets the resource identifier to use.
        /// </summary>
        public string pointId { get; set; }

        /// <summary>
        ///     Gets or sets the end of the period of interest.
        /// </summary>
        public DateTime to { get; set; }
    }
}
