/*
 * Gives keys of different enum types a common non-generic base, so they can share one dictionary.
 * Equality and hashing are left to subclasses. Dictionary's default comparer uses this IEquatable
 * implementation together with GetHashCode.
 */
using System;

namespace Dalvato.Go.Presentation.Common
{
    public abstract class EnumTranslationKeyCore : IEquatable<EnumTranslationKeyCore>
    {
        public abstract bool Equals(EnumTranslationKeyCore other);

        public abstract Type GetEnumType { get; }

        protected abstract int GetCustomHash();

        public override int GetHashCode()
        {
            return GetCustomHash();
        }
    }
}
