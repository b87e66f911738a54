namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
    /// <summary>
    ///     DTO for serializing an EWS GetNotification response.
    /// </summary>
    public class EwsGetNotificationResponseDto
    {
        /// <summary>
        ///     Gets or sets the item-changed events.
        /// </summary>
        public EwsItemChangedEventsDto Events { get; set; } = new EwsItemChangedEventsDto();
    }
}
