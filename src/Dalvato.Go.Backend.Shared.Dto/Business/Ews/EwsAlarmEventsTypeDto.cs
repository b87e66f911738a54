using System;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    /// <summary>
    ///     Alarm Event object as an return from QueryAlarmEvents call.
    /// </summary>
    public class EwsAlarmEventsTypeDto
    {
        /// <summary>
        ///     Gets or sets the acknowledgeable flag.
        /// </summary>
        public string Acknowledgeable { get; set; }

        /// <summary>
        ///     Gets or sets the identifier.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        ///     Gets or sets the message.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        ///     Gets or sets the priority.
        /// </summary>
        public string Priority { get; set; }

        /// <summary>
        ///     Gets or sets the source.
        /// </summary>
        public string SourceId { get; set; }

        /// <summary>
        ///     Gets or sets the name of the source.
        /// </summary>
        public string SourceName { get; set; }

        /// <summary>
        ///     Gets or sets the state.
        /// </summary>
        public EwsAlarmStatusEnum State { get; set; }

        /// <summary>
        ///     Gets or sets the occurrence timestamp local.
        /// </summary>
        public DateTime TimeStampOccurrenceLocal { get; set; }

        /// <summary>
        ///     Gets or sets the transition timestamp local.
        /// </summary>
        public DateTime TimeStampTransitionLocal { get; set; }

        /// <summary>
        ///     Gets or sets the type.
        /// </summary>
        public string Type { get; set; }
    }
}
