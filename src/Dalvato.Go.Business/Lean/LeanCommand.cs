using System;
using System.Runtime.Serialization;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.Business.Lean
{
    /// <summary>
    /// A command a device template offers, by its id.
    /// </summary>
    [DataContract]
    public sealed class LeanCommand : IDeepCloneable<LeanCommand>, ICloneable, IEquatable<LeanCommand>, IComparable<LeanCommand>
    {
        [DataMember(Name = "id")]
        public ResourceId Id { get; set; }

        public LeanCommand DeepClone() => new LeanCommand { Id = Id?.DeepClone() };

        public object Clone() => DeepClone();

        public bool Equals(LeanCommand other) => !ReferenceEquals(other, null) && Equals(Id, other.Id);

        public override bool Equals(object obj) => Equals(obj as LeanCommand);

        public override int GetHashCode() => Id?.GetHashCode() ?? 0;

        /// <summary>
        /// Orders by id; a command without id sorts first.
        /// </summary>
        public int CompareTo(LeanCommand other)
        {
            if (ReferenceEquals(other, null))
                return 1;
            if (Id == null)
                return other.Id == null ? 0 : -1;
            return Id.CompareTo(other.Id);
        }

        public override string ToString() => Id?.ToString();
    }
}
