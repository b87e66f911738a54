namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    /// <summary>
    ///     The representation of an acknowledged alarm.
    /// </summary>
    public class EwsAcknowledgedAlarmDto
    {
        /// <summary>
        ///     Gets or sets a value indicating if the alarm had already been acknowledged.
        /// </summary>
        public bool AlreadyAcknowledged { get; set; }

        /// <summary>
        ///     Gets or sets the acknowledged alarm identifier.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating if the alarm was invalid.
        /// </summary>
        public bool InvalidId { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating if the alarm was acknowledged.
        /// </summary>
        public bool Success { get; set; }
    }
}
