using System;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    /// <summary>
    ///     The representation of multiple acknowledged alarms.
    /// </summary>
    public class EwsArrayOfAcknowledgedAlarmsDto
    {
        /// <summary>
        ///     Gets or sets the alarms.
        /// </summary>
        public EwsAcknowledgedAlarmDto[] Alarms { get; set; } = Array.Empty<EwsAcknowledgedAlarmDto>();
    }
}
