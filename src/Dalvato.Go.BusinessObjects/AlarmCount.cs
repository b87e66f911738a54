using System;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.BusinessObjects
{
    /// <summary>
    /// How many alarms stand in each internal state, for a device, a hierarchy or the whole plant.
    /// Counts are summed with +, and one alarm state is cast into a count of one.
    /// </summary>
    public struct AlarmCount : IEquatable<AlarmCount>
    {
        public int Active;
        public int Confirmed;
        public int Sleeping;
        public int Suppressed;
        public int Unknown;

        /// <summary>
        /// The one state that stands for the whole count: any unknown alarm first, then active,
        /// confirmed, suppressed; with no alarm at all, or only sleeping ones, Sleeping.
        /// </summary>
        public AlarmInternalState AsInternalState
        {
            get
            {
                if (Unknown > 0) return AlarmInternalState.Unknown;
                if (Active > 0) return AlarmInternalState.Active;
                if (Confirmed > 0) return AlarmInternalState.Confirmed;
                if (Suppressed > 0) return AlarmInternalState.Suppressed;
                return AlarmInternalState.Sleeping;
            }
        }

        /// <summary>
        /// Whether some alarm is on, confirmed or not.
        /// </summary>
        public bool HasAwakeAlarms
        {
            get { return Active + Confirmed > 0; }
        }

        /// <summary>
        /// The count as an alarms status: unknown alarms make it not computable, then active,
        /// confirmed and sleeping (or suppressed) alarms; no alarm at all gives None.
        /// </summary>
        public AlarmsStatus Status
        {
            get
            {
                if (Unknown > 0) return AlarmsStatus.NotComputable;
                if (Active > 0) return AlarmsStatus.Active;
                if (Confirmed > 0) return AlarmsStatus.Confirmed;
                if (Sleeping + Suppressed > 0) return AlarmsStatus.Sleeping;
                return AlarmsStatus.None;
            }
        }

        public static AlarmCount operator +(AlarmCount a, AlarmCount b)
        {
            return new AlarmCount
            {
                Active = a.Active + b.Active,
                Confirmed = a.Confirmed + b.Confirmed,
                Sleeping = a.Sleeping + b.Sleeping,
                Suppressed = a.Suppressed + b.Suppressed,
                Unknown = a.Unknown + b.Unknown
            };
        }

        /// <summary>
        /// One alarm in the given state; a state outside the five counted ones counts as unknown.
        /// </summary>
        public static explicit operator AlarmCount(AlarmInternalState state)
        {
            var count = new AlarmCount();
            switch (state)
            {
                case AlarmInternalState.Active: count.Active = 1; break;
                case AlarmInternalState.Confirmed: count.Confirmed = 1; break;
                case AlarmInternalState.Sleeping: count.Sleeping = 1; break;
                case AlarmInternalState.Suppressed: count.Suppressed = 1; break;
                default: count.Unknown = 1; break;
            }
            return count;
        }

        public static bool operator ==(AlarmCount a, AlarmCount b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(AlarmCount a, AlarmCount b)
        {
            return !a.Equals(b);
        }

        public bool Equals(AlarmCount other)
        {
            return Active == other.Active && Confirmed == other.Confirmed && Sleeping == other.Sleeping &&
                   Suppressed == other.Suppressed && Unknown == other.Unknown;
        }

        public override bool Equals(object obj)
        {
            return obj is AlarmCount other && Equals(other);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Active;
                hashCode = (hashCode * 397) ^ Confirmed;
                hashCode = (hashCode * 397) ^ Sleeping;
                hashCode = (hashCode * 397) ^ Suppressed;
                hashCode = (hashCode * 397) ^ Unknown;
                return hashCode;
            }
        }
    }
}
