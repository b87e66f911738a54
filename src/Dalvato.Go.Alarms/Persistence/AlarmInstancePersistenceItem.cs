/*
 * Copy of an alarm instance's dates, note and priority taken when the item is built, so later
 * changes to the instance do not alter what Save passes to the persister. Coordinates and
 * PersistenceState are still read live from the instance.
 */
using System;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Alarms.Persistence
{
    public sealed class AlarmInstancePersistenceItem : PersistenceItem
    {
        internal AlarmInstancePersistenceItem(IAlarmComputer parent, AlarmInstance original)
        {
            Parent = parent;
            Original = original;
            Begin = Original.Begin;
            End = Original.End;
            Created = Original.Created;
            Note = Original.Note;
            Priority = Original.Priority;
        }

        public DateTime? Begin { get; }

        /// <summary>
        /// Read live; empty when the instance has no alarm.
        /// </summary>
        public string Coordinates => Original.Alarm == null ? "" : Original.Alarm.AlarmCoordinates;

        public string Note { get; }

        public DateTime Created { get; }

        public DateTime? End { get; }

        /// <summary>
        /// Shared with the instance rather than copied, so an id set on one is visible through the
        /// other.
        /// </summary>
        public PersistenceState<int> PersistenceState => Original.PersistenceState;

        public short? Priority { get; set; }

        private IAlarmComputer Parent { get; }

        private AlarmInstance Original { get; }

        public override void Save()
        {
            Parent?.Persister?.SaveAlarmInstance(this);
        }

        public override string ToString()
        {
            return string.Format(
                "{0} Coord:{1} {2}>{3} Note:{4}",
                PersistenceState, Coordinates, Begin, End, Note);
        }
    }
}
