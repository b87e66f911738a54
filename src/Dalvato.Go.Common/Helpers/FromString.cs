/*
 * Named Converter delegates that turn configuration strings into typed values. Numbers and dates
 * are parsed with the invariant culture, so results do not depend on machine settings. Fixed
 * converters are static fields, while Enumeration builds one per enum type.
 */
using System;
using System.Globalization;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Common.Helpers
{
    public static class FromString
    {
        /// <summary>
        /// The comparison ignores case through upper-casing: "true", "Yes" and "1" give true, and
        /// every other string, including "0" and "", gives false.
        /// </summary>
        public static readonly Converter<string, bool> Boolean =
            input => TrueValues.Contains( input.ToUpperInvariant() );

        public static readonly Converter<string, DateTime> DateTime =
            input =>
                System.DateTime.Parse( input, CultureInfo.InvariantCulture );

        public static readonly Converter<string, decimal> Decimal =
            input =>
                decimal.Parse( input, CultureInfo.InvariantCulture );

        public static readonly Converter<string, int> Int32 =
            input =>
                int.Parse( input, CultureInfo.InvariantCulture );

        public static readonly Converter<string, int[]> Int32Array =
            input =>
            {
                if ( string.IsNullOrEmpty( input ) )
                {
                    return new int[]{};
                }

                // Parses pipe-separated integers, so "1|2|3" gives {1, 2, 3}. An empty item, as in
                // "1||2", makes Int32 throw FormatException.
                string[] items = input.Split( '|' );
                int[] results = new int[items.Length];
                for ( int i = 0; i < items.Length; i++ )
                {
                    results[i] = Int32( items[i] );
                }

                return results;
            };

        public static readonly Converter<string, string> String =
            input => input;

        /// <summary>
        /// Empty or null text gives Time.Midnight; other text goes through TimeSpan.Parse, which
        /// throws on bad input.
        /// </summary>
        public static readonly Converter<string, Time> Time =
            input => string.IsNullOrEmpty( input ) ? DataTypes.Time.Midnight : new DataTypes.Time( System.TimeSpan.Parse( input ) );

        public static readonly Converter<string, TimeSpan> TimeSpan =
            input => string.IsNullOrEmpty( input ) ? System.TimeSpan.Zero : System.TimeSpan.Parse( input );

        /// <summary>
        /// Empty text and both no-database markers map to STARTING_DATABASE_VERSION. Anything else
        /// must be a valid version string, or the Version constructor throws.
        /// </summary>
        public static readonly Converter<string, Version> Version =
            input =>
                string.IsNullOrEmpty( input ) || input == PersistenceConstants.NO_DATABASE_VERSION_STRING_MINOR ||
                input == PersistenceConstants.NO_DATABASE_VERSION_STRING_BUILD
                    ? PersistenceConstants.STARTING_DATABASE_VERSION
                    : new Version( input );

        /// <summary>
        /// A new set is built on every read, so one is built for each Boolean conversion.
        /// </summary>
        private static Set<String> TrueValues
        {
            get
            {
                return new Set<String>(
                    new[]
                    {
                        bool.TrueString.ToUpperInvariant(),
                        "YES",
                        "1"
                    } );
            }
        }

        public static Converter<String, E> Enumeration<E>()
        {
            // Matching ignores case, and an unknown name throws rather than falling back.
            return input => (E) Enum.Parse( typeof ( E ), input, true );
        }
    }
}
