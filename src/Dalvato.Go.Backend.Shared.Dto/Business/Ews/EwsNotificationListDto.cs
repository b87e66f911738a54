using System.Collections.Generic;
namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
  /// <summary>
  /// Alarm and value-change items arrive together in one notification.
  /// </summary>
  public sealed class EwsNotificationListDto
  {
    /// <summary>
    /// Gets the alarm items in this notification.
    /// </summary>
    public List<EwsNotificationAlarmItemDto> AlarmItems { get; } = new List<EwsNotificationAlarmItemDto>();

    /// <summary>
    /// Gets the value changed items in this notification.
    /// </summary>
    public List<EwsNotificationValueChangedItemDto> ValueChangedItems { get; } = new List<EwsNotificationValueChangedItemDto>();
  }
}
