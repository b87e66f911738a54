/*
 * One alarm limit with alias, category, differential and threshold, serialized under short names.
 * It is cloned by a shallow copy and compared by value on all four properties.
 */
using System;
using System.Runtime.Serialization;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.Business.Lean
{
    [DataContract]
    public sealed class LeanAlarmLimit : IDeepCloneable<LeanAlarmLimit>, ICloneable, IEquatable<LeanAlarmLimit>
    {
        [DataMember(Name = "alias")]
        public string Alias
        {
            get;
            set;
        }

        [DataMember(Name = "category")]
        public string Category
        {
            get;
            set;
        }

        [DataMember(Name = "differential")]
        public decimal? Differential
        {
            get;
            set;
        }

        [DataMember(Name = "threshold")]
        public decimal? Threshold
        {
            get;
            set;
        }

        #region Operators

        public static bool operator !=(LeanAlarmLimit x, LeanAlarmLimit y) => !(x == y);

        public static bool operator ==(LeanAlarmLimit x, LeanAlarmLimit y) => x?.Equals(y) ?? ReferenceEquals(y, null);

        #endregion Operators

        #region Public Methods

        public object Clone() => DeepClone();

        /// <summary>
        /// A shallow copy suffices because strings and nullable decimals cannot be changed in
        /// place, so the copy shares nothing mutable.
        /// </summary>
        public LeanAlarmLimit DeepClone() => MemberwiseClone() as LeanAlarmLimit;

        public override bool Equals(object obj) => Equals(obj as LeanAlarmLimit);

        public bool Equals(LeanAlarmLimit other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The class is sealed, so this check only confirms both objects are LeanAlarmLimit.
            // The string comparisons below are ordinal and case-sensitive.
            if (GetType() != other.GetType())
            {
                return false;
            }

            if (Alias != other.Alias)
            {
                return false;
            }

            if (Category != other.Category)
            {
                return false;
            }

            if (Differential != other.Differential)
            {
                return false;
            }

            if (Threshold != other.Threshold)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// All instances share hash 0, which stays consistent with Equals for any property values.
        /// </summary>
        public override int GetHashCode() => 0;

        #endregion Public Methods
    }
}
