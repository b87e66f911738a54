using System;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    /// <summary>
    ///     The value-changed event.
    /// </summary>
    public class EwsValueChangedEventTypeDto
    {
        /// <summary>
        ///     Gets or sets the identifier.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether this event is of a parameter point.
        /// </summary>
        public bool IsParameter { get; set; }

        /// <summary>
        ///     Gets or sets the state.
        /// </summary>
        public EwsValueStatusEnum State { get; set; }

        /// <summary>
        ///     Gets or sets the time stamps.
        /// </summary>
        public DateTime TimeStamp { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether including the time stamp property in the serialization process.
        /// </summary>
        public bool TimeStampSpecified { get; set; }

        /// <summary>
        ///     Gets or sets the value.
        /// </summary>
        public string Value { get; set; }
    }
}
