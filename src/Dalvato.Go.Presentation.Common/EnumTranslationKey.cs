/*
 * Wraps a value of type T as a dictionary key. It equals another key only when both have the same
 * T and equal values. Its hash adds the type's hash to the value's hash and is computed once, then
 * cached; this is valid because Value is set only in the constructor.
 */
using System;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Common
{
    public class EnumTranslationKey<T> : EnumTranslationKeyCore
    {
        private int? _customHash;

        public EnumTranslationKey(T value)
        {
            Value = value;
        }

        /// <summary>
        /// The type check runs first, so a key with the same value under a different T never
        /// compares equal.
        /// </summary>
        public override bool Equals(EnumTranslationKeyCore other)
        {
            if (other.GetEnumType != GetEnumType)
                return false;

            var key = other as EnumTranslationKey<T>;
            return Value.Equals(key.Value);
        }

        public T Value { get; private set; }

        public override Type GetEnumType { get { return typeof(T); } }

        protected override int GetCustomHash()
        {
            if (!_customHash.HasValue)
                _customHash = typeof(T).GetHashCode() + Value.GetHashCode();

            return _customHash.Value;
        }
    }
}
