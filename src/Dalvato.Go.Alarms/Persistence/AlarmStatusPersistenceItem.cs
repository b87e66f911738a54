/*
 * Copy of an alarm status's timestamp and state pair, taken when the item is built, for the
 * parent's persister to save. InstanceId and PersistenceState are read live from the status and
 * its instance, so they reflect whatever id the instance holds when they are read.
 */
using System;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Alarms.Persistence
{
    public sealed class AlarmStatusPersistenceItem : PersistenceItem
    {
        public AlarmStatusPersistenceItem(IAlarmComputer parent, AlarmStatus original)
        {
            Parent = parent;
            Original = original;
            Timestamp = original.Timestamp;
            Internal = original.Value.Internal;
            External = original.Value.External;
        }

        public ResourceExternalState External { get; }

        /// <summary>
        /// Read at access time, so it follows the owning instance's persistence id rather than the
        /// value at construction.
        /// </summary>
        public int InstanceId => Original.Instance.PersistenceState.Id;

        public AlarmInternalState Internal { get; }

        public PersistenceState<int> PersistenceState => Original.PersistenceState;

        public DateTime Timestamp { get; }

        private IAlarmComputer Parent { get; }

        private AlarmStatus Original { get; }

        public override void Save()
        {
            Parent?.Persister?.SaveAlarmStatus(this);
        }

        public override string ToString()
        {
            return $"{Timestamp} ID:{InstanceId} {Internal}/{External}";
        }
    }
}
