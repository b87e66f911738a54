/*
 * Groups four twin life-test timings, each a GenericSettingTimeSpanDto: delay, interval, retry
 * timeout and action duration.
 */
using Dalvato.Go.Backend.Shared.Dto.GenericSettings;
namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
  public class SettingsGenericTwinDto
  {
    public GenericSettingTimeSpanDto TwinLifeTestDelay { get; set; }
    public GenericSettingTimeSpanDto TwinLifeTestInterval { get; set; }
    public GenericSettingTimeSpanDto TwinLifeTestRetryTimeout { get; set; }
    public GenericSettingTimeSpanDto TwinLifeTestActionDuration { get; set; }
  }
}
