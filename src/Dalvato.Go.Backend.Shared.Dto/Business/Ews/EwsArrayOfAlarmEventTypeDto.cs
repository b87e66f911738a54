using System;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    /// <summary>
    ///     Array of Alarm Events as an return from QueryAlarmEvents call.
    /// </summary>
    public class EwsArrayOfAlarmEventTypeDto
    {
        /// <summary>
        ///     Gets or sets the alarm event.
        /// </summary>
        public EwsAlarmEventsTypeDto[] AlarmEvent { get; set; } = Array.Empty<EwsAlarmEventsTypeDto>();

        /// <summary>
        ///     Gets or sets the most recent transition timestamp on server.
        /// </summary>
        public DateTime MostRecentTransitionLocal;
    }
}
