/*
 * Holds one value change of a notification, gathered in EwsNotificationListDto.ValueChangedItems.
 */
using System;
namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
  public sealed class EwsNotificationValueChangedItemDto
  {
    public string Id { get; set; }
    public int State { get; set; }
    public DateTime TimeStamp { get; set; }
    public string Value { get; set; }
  }
}
