/*
 * Holds the id, name and date of a source driver, serialized under short names, with value
 * equality over all three. Its deep clone is a shallow copy, which suffices because strings and
 * DateTime cannot be changed in place.
 */
using System;
using System.Runtime.Serialization;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.Business.Lean
{
    [DataContract]
    public sealed class SourceDriverInfo : IEquatable<SourceDriverInfo>, ICloneable, IDeepCloneable<SourceDriverInfo>
    {
        [DataMember(Name = "date")]
        public DateTime Date
        {
            get;
            set;
        }

        [DataMember(Name = "id")]
        public string Id
        {
            get;
            set;
        }

        [DataMember(Name = "name")]
        public string Name
        {
            get;
            set;
        }

        #region Operators

        public static bool operator !=(SourceDriverInfo x, SourceDriverInfo y) => !(x == y);

        public static bool operator ==(SourceDriverInfo x, SourceDriverInfo y) => x?.Equals(y) ?? ReferenceEquals(y, null);

        #endregion Operators

        #region Public Methods

        public object Clone() => DeepClone();

        public SourceDriverInfo DeepClone() => MemberwiseClone() as SourceDriverInfo;

        public override bool Equals(object obj) => Equals(obj as SourceDriverInfo);

        public bool Equals(SourceDriverInfo other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (Id != other.Id)
            {
                return false;
            }

            if (Name != other.Name)
            {
                return false;
            }

            // DateTime equality compares ticks only, so the same clock time with different Kind
            // values counts as equal.
            if (Date != other.Date)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Every instance hashes to 0, matching Equals for any field values.
        /// </summary>
        public override int GetHashCode() => 0;

        #endregion Public Methods
    }
}
