using System;
using System.Runtime.Serialization;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.Business.Lean
{
    /// <summary>
    /// A kit of commands a device template carries. Nothing reads its content; the template only
    /// keeps, clones and compares its kits.
    /// </summary>
    [DataContract]
    public sealed class LeanCommandToolkit : IDeepCloneable<LeanCommandToolkit>, ICloneable, IEquatable<LeanCommandToolkit>, IComparable<LeanCommandToolkit>
    {
        public LeanCommandToolkit DeepClone() => new LeanCommandToolkit();

        public object Clone() => DeepClone();

        public bool Equals(LeanCommandToolkit other) => !ReferenceEquals(other, null);

        public override bool Equals(object obj) => Equals(obj as LeanCommandToolkit);

        public override int GetHashCode() => 0;

        public int CompareTo(LeanCommandToolkit other) => ReferenceEquals(other, null) ? 1 : 0;
    }
}
