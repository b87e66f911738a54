/*
 * Reflection-based enum helpers that list an enum's values as a typed array, parse with a fallback
 * and test flags. The generic GetValues calls the Type overload and casts each element.
 */
using System;
using System.Reflection;

namespace Dalvato.Go.Common.Helpers
{
    public static class EnumHelper
    {
        #region Public Methods

        /// <summary>
        ///     Generic type returner, which means the caller wont have to cast anything, and also the sorting algorithms will
        ///     be able to use this.
        /// </summary>
        public static E[] GetValues<E>()
        {
            try
            {
                Array values = GetValues( typeof ( E ) );
                E[] downCastValues = new E[values.Length];
                for ( int i = 0; i < values.Length; i++ )
                {
                    downCastValues[i] = (E) values.GetValue( i );
                }

                return downCastValues;
            }
            catch
            {
                // Any failure, including the ArgumentException the Type overload raises for a
                // non-enum E, yields an empty array.
                return new E[]{};
            }
        }

        public static Array GetValues(Type enumType)
        {
            // Only types whose direct base type is System.Enum pass.
            if (enumType.BaseType != typeof (Enum))
            {
                throw new ArgumentException( "enumType parameter is not a System.Enum" );
            }

            // Enum members are the type's public static fields, so a member that shares another
            // member's value still appears as its own entry.
            FieldInfo[] fields = enumType.GetFields( BindingFlags.Public | BindingFlags.Static );
            Array enumValues = Array.CreateInstance( enumType, fields.Length );
            for (int i = 0; i < fields.Length; i++)
            {
                enumValues.SetValue( fields[i].GetValue( null ), i );
            }

            return enumValues;
        }

        public static E TryParse<E>(string text, bool ignoreCase, E defaultValue)
        {
            if ( string.IsNullOrEmpty( text ) )
            {
                return defaultValue;
            }

            try
            {
                // Enum.Parse also accepts numeric strings, so "7" succeeds even when no member has
                // that value. Null, empty or unparsable text returns defaultValue.
                return (E) Enum.Parse( typeof ( E ), text, ignoreCase );
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        ///     True if every bit of <paramref name="flag"/> is set in <paramref name="value"/>.
        /// </summary>
        public static bool IsFlagSet<E>(this E value, E flag) where E : Enum
        {
            // HasFlag returns true for a zero flag, whatever value holds.
            return value.HasFlag(flag);
        }

        #endregion
    }
}
