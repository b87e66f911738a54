using Dalvato.Go.Alarms;

namespace App.Persistence
{
    /// <summary>
    /// What the SQL stores share with the provider that creates them: the alarm computer the
    /// provider was started with, which rebuilds the alarm instances and statuses read back.
    /// </summary>
    internal sealed class PersistenceContext
    {
        public PersistenceContext(IAlarmComputer alarmComputer)
        {
            AlarmComputer = alarmComputer;
        }

        public IAlarmComputer AlarmComputer { get; }
    }
}
