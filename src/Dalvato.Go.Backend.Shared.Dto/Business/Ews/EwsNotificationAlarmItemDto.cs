/*
 * Holds one alarm entry of a notification, as collected in EwsNotificationListDto.AlarmItems. No
 * naming attributes are set, so each property keeps its own name when serialized.
 */
using System;
using Newtonsoft.Json;
namespace Dalvato.Go.Backend.Shared.Dto.Business.Ews
{
  public sealed class EwsNotificationAlarmItemDto
  {
    public string AlarmDescription { get; set; }
    public string AlarmMessage { get; set; }
    public string AlarmResourceId { get; set; }
    public string Id { get; set; }
    /// <summary>
    /// Both DateTime fields are non-nullable, so a missing timestamp reads as DateTime.MinValue.
    /// </summary>
    public DateTime InstanceCreated { get; set; }
    public DateTime LastStatusChange { get; set; }
    public int Priority { get; set; }
    public int State { get; set; }
    public string UserDefinedType { get; set; }
  }
}
