using System;
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    /// <summary>
    ///     The data structure to initialize when a call to GetHistoricalPoints is issued.
    /// </summary>
    public sealed class EwsHistoricalResponseDto
    {
        /// <summary>
        ///     Gets or sets a value indicating if the point identifier was valid.
        /// </summary>
        public bool InvalidId { get; set; }

        /// <summary>
        ///     Gets or sets the resource unit of measure.
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        ///     Gets the list of historical values.
        /// </summary>
        public List<EwsHistoricalValueDto> Values { get; } = new List<EwsHistoricalValueDto>();
    }

    /// <summary>
    ///     The historical value.
    /// </summary>
    public sealed class EwsHistoricalValueDto
    {
        /// <summary>
        ///     The value status.
        /// </summary>
        public EwsValueStatusEnum State;

        /// <summary>
        ///     The timestamp of the value.
        /// </summary>
        public DateTime Timestamp;

        /// <summary>
        ///     The value.
        /// </summary>
        public string Value;
    }
}
