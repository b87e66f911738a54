using System;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    /// <summary>
    ///     DTO for serializing a GetNotification-specific section of the response.
    /// </summary>
    public class EwsItemChangedEventsDto
    {
        /// <summary>
        ///     Gets or sets the value-changed events.
        /// </summary>
        public EwsValueChangedEventTypeDto[] ValueChangedEvents { get; set; } = Array.Empty<EwsValueChangedEventTypeDto>();
    }
}
