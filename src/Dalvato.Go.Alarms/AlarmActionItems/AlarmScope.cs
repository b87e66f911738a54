/*
 * Four scopes (alarm, device, interface, plant) that ExternalStateChanged may optionally receive.
 */
namespace Dalvato.Go.Alarms.AlarmActionItems
{
    public enum AlarmScope
    {
        Alarm,
        Device,
        Interface,
        Plant
    }
}
