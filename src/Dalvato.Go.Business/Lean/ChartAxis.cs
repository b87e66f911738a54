/*
 * Describes one chart axis, with minimum and maximum limits, a reference line, high and low
 * thresholds and a unit, serialized under short member names. It has value equality over all six
 * properties and orders by unit only.
 */
using System;
using System.Runtime.Serialization;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.Business.Lean
{
    [DataContract]
    public sealed class ChartAxis : IDeepCloneable<ChartAxis>, ICloneable, IEquatable<ChartAxis>, IComparable<ChartAxis>
    {
        [DataMember(Name = "max")]
        public decimal? Maximum
        {
            get;
            set;
        }

        [DataMember(Name = "min")]
        public decimal? Minimum
        {
            get;
            set;
        }

        [DataMember(Name = "reference")]
        public decimal? ReferenceLine
        {
            get;
            set;
        }

        [DataMember(Name = "high")]
        public decimal? ThresholdHigh
        {
            get;
            set;
        }

        [DataMember(Name = "low")]
        public decimal? ThresholdLow
        {
            get;
            set;
        }

        [DataMember(Name = "unit")]
        public string Unit
        {
            get;
            set;
        }

        #region Operators

        public static bool operator !=(ChartAxis x, ChartAxis y) => !(x == y);

        /// <summary>
        /// Two null operands compare equal and a null left operand equals only a null right one;
        /// otherwise the instance Equals decides.
        /// </summary>
        public static bool operator ==(ChartAxis x, ChartAxis y) => x?.Equals(y) ?? ReferenceEquals(y, null);

        #endregion Operators

        #region Public Methods

        public object Clone() => DeepClone();

        /// <summary>
        /// Orders ordinally by Unit alone, so two axes with different limits but the same unit
        /// compare as 0; any instance sorts after null.
        /// </summary>
        public int CompareTo(ChartAxis other)
        {
            if (ReferenceEquals(this, other))
            {
                return 0;
            }

            if (ReferenceEquals(other, null))
            {
                return 1;
            }

            return String.Compare(Unit, other.Unit, StringComparison.Ordinal);
        }

        /// <summary>
        /// A shallow copy is enough because every property is a nullable decimal or a string, and
        /// neither can be changed in place.
        /// </summary>
        public ChartAxis DeepClone() => MemberwiseClone() as ChartAxis;

        public override bool Equals(object obj) => Equals(obj as ChartAxis);

        /// <summary>
        /// Nullable decimals are equal when both are null or both hold the same number. So an unset
        /// limit differs from a limit of zero, while 1.0 and 1.00 count as equal.
        /// </summary>
        public bool Equals(ChartAxis other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (Maximum != other.Maximum)
            {
                return false;
            }

            if (Minimum != other.Minimum)
            {
                return false;
            }

            if (ReferenceLine != other.ReferenceLine)
            {
                return false;
            }

            if (ThresholdHigh != other.ThresholdHigh)
            {
                return false;
            }

            if (ThresholdLow != other.ThresholdLow)
            {
                return false;
            }

            if (Unit != other.Unit)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Every instance hashes to 0, which keeps hashing consistent with Equals whatever the
        /// properties hold.
        /// </summary>
        public override int GetHashCode() => 0;

        #endregion Public Methods
    }
}
