/*
 * Encodes three flags and one AcquiredValueState as a string of one-character symbols for the
 * "meta" JSON field, and decodes it again. Parse looks for each symbol anywhere in the text, so
 * order does not matter when reading, while Serialize always writes the flags first and then the
 * state. New builds such a string from six booleans and parses it, so conflicting state arguments
 * resolve the same way they do in Parse.
 */
using Dalvato.Go.Business.Lean;
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace Dalvato.Go.Persistence.Manager.Lean
{
    /// <summary>
    /// Flags and state encoded as a short string of symbols. The empty or missing form means Ok
    /// with no flags set.
    /// </summary>
    [DataContract]
    public class LoggedValueMetadata
    {
        #region Constants

        /// <summary>
        /// Each symbol is a single distinct character, so the Contains checks in Parse cannot match
        /// one symbol inside another.
        /// </summary>
        private const string SymbolAsterisk = "*";

        private const string SymbolError = "E";

        private const string SymbolNoLink = "-";

        private const string SymbolShortLived = "!";

        private const string SymbolUnknown = "?";

        private const string SymbolVariation = "~";

        #endregion Constants

        #region Properties

        public bool Asterisk { get; set; }

        public bool IsVariation { get; set; }

        public bool ShortLived { get; set; }

        public AcquiredValueState State { get; set; }

        #endregion Properties

        #region Methods

        #region Public Methods

        /// <summary>
        /// For example, New(true, false, false, true, true, false) builds "!E?", and Parse keeps
        /// Error and drops Unknown; with noLink also set, NoLink would win.
        /// </summary>
        public static LoggedValueMetadata New(bool shortLived,
                                              bool isVariation,
                                              bool asterisk,
                                              bool error,
                                              bool unknown,
                                              bool noLink) => Parse(
                                                                    $"{(shortLived ? SymbolShortLived : "")}" +
                                                                    $"{(isVariation ? SymbolVariation : "")}" +
                                                                    $"{(asterisk ? SymbolAsterisk : "")}" +
                                                                    $"{(error ? SymbolError : "")}" +
                                                                    $"{(unknown ? SymbolUnknown : "")}" +
                                                                    $"{(noLink ? SymbolNoLink : "")}");

        /// <summary>
        /// text must not be null, since Contains is called on it directly; MetadataAsString passes
        /// its JSON value here. Characters other than the six symbols are ignored.
        /// </summary>
        public static LoggedValueMetadata Parse(string text)
        {
            var result = new LoggedValueMetadata();

            if (text.Contains(SymbolShortLived))
            {
                result.ShortLived = true;
            }

            if (text.Contains(SymbolVariation))
            {
                result.IsVariation = true;
            }

            if (text.Contains(SymbolAsterisk))
            {
                result.Asterisk = true;
            }

            // Only one state survives, taken in the order NoLink, Error, Unknown. A string with
            // none of these means Ok.
            if (text.Contains(SymbolNoLink))
            {
                result.State = AcquiredValueState.NoLink;
            }
            else if (text.Contains(SymbolError))
            {
                result.State = AcquiredValueState.Error;
            }
            else if (text.Contains(SymbolUnknown))
            {
                result.State = AcquiredValueState.Unknown;
            }
            else
            {
                result.State = AcquiredValueState.Ok;
            }

            return result;
        }

        /// <summary>
        /// Symbols are written as flags first and then at most one state symbol; Ok adds nothing.
        /// For example, ShortLived with Error gives "!E".
        /// </summary>
        public string Serialize()
        {
            var result = ShortLived ? SymbolShortLived : "";
            result += IsVariation ? SymbolVariation : "";
            result += Asterisk ? SymbolAsterisk : "";

            // Ok, and any state other than the three listed, adds no symbol and so reads back as
            // Ok.
            switch (State)
            {
                case AcquiredValueState.Unknown:
                    result += SymbolUnknown;
                    break;

                case AcquiredValueState.NoLink:
                    result += SymbolNoLink;
                    break;

                case AcquiredValueState.Error:
                    result += SymbolError;
                    break;
            }

            // Returning null rather than an empty string lets the "meta" JSON field be left out
            // when nothing is set.
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Like Serialize, this returns null for Ok metadata with no flags.
        /// </summary>
        public override string ToString() => Serialize();

        #endregion Public Methods

        #endregion Methods
    }
}
