namespace Dalvato.Go.Business.Alarms
{
    /// <summary>
    /// How narrow an alarm category is, from its device filter and alarm filter
    /// (<see cref="AlarmCategory.ComputeLevel"/>). The numbers are the levels the alarm coordinator
    /// walks from 4 (narrowest, tried first) down to 1 (the whole plant, the last level).
    /// </summary>
    public enum AlarmLevel
    {
        Plant = 1,
        PlantAndAlarmCode = 2,
        Devices = 3,
        DevicesAndAlarmCode = 4,
        // The names the coordinator and the supervisor give the last level: the universal category.
        Red = Plant,
        Universal = Plant
    }
}
