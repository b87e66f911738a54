/*
 * Configuration of a virtual alarm: optional high and low limits, a minimum energy and a minimum
 * persistence, serialized under short names. Its deep clone also copies the two nested limits, and
 * equality compares them by value through the LeanAlarmLimit operators.
 */
using System;
using System.Runtime.Serialization;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.Business.Lean
{
    [DataContract]
    public sealed class LeanVirtualAlarm : IDeepCloneable<LeanVirtualAlarm>, ICloneable, IEquatable<LeanVirtualAlarm>
    {
        [DataMember(Name = "high")]
        public LeanAlarmLimit High
        {
            get;
            set;
        }

        [DataMember(Name = "low")]
        public LeanAlarmLimit Low
        {
            get;
            set;
        }

        [DataMember(Name = "energy")]
        public decimal? MinimumEnergy
        {
            get;
            set;
        }

        [DataMember(Name = "delay")]
        public TimeSpan? MinimumPersistence
        {
            get;
            set;
        }

        #region Operators

        public static bool operator !=(LeanVirtualAlarm x, LeanVirtualAlarm y) => !(x == y);

        public static bool operator ==(LeanVirtualAlarm x, LeanVirtualAlarm y) => x?.Equals(y) ?? ReferenceEquals(y, null);

        #endregion Operators

        #region Public Methods

        public object Clone() => DeepClone();

        /// <summary>
        /// MemberwiseClone alone would leave the clone sharing the High and Low objects, so editing
        /// a threshold on the copy would change the original. Each limit is therefore cloned
        /// separately, and a null limit stays null.
        /// </summary>
        public LeanVirtualAlarm DeepClone()
        {
            if (!(MemberwiseClone() is LeanVirtualAlarm deep))
            {
                return null;
            }

            deep.High = High?.DeepClone();
            deep.Low = Low?.DeepClone();
            return deep;
        }

        public override bool Equals(object obj) => Equals(obj as LeanVirtualAlarm);

        public bool Equals(LeanVirtualAlarm other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (GetType() != other.GetType())
            {
                return false;
            }

            if (MinimumEnergy != other.MinimumEnergy)
            {
                return false;
            }

            // Two null persistences are equal, but a null and a zero TimeSpan are not.
            if (MinimumPersistence != other.MinimumPersistence)
            {
                return false;
            }

            // The LeanAlarmLimit operators compare by value and treat two null limits as equal, so
            // separately built limits with the same fields match.
            if (High != other.High)
            {
                return false;
            }

            if (Low != other.Low)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Every instance hashes to 0, consistent with Equals.
        /// </summary>
        public override int GetHashCode() => 0;

        #endregion Public Methods
    }
}
