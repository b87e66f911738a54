using System;

using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Routing.Common.ATModems
{
    /// <summary>
    /// Key to be found in AT modem driver .ini files.
    /// NOTE: all constants should start with a letter!
    /// </summary>
    public static class ATIni
    {
        //
        // AT commands names.
        //
        /// <summary>
        /// Voice call.
        /// </summary>
        public const string VOICE_CALL_COMMAND = "VOICE_CALL";

        /// <summary>
        /// Data call.
        /// </summary>
        public const string DATA_CALL_COMMAND = "DATA_CALL";

        //
        // Property keys.
        //

        /// <summary>
        /// Properties section.
        /// </summary>
        public const string PROPERTIES_SECTION_ID = "PROPERTIES";

        /// <summary>
        /// Zero-length octect property.
        /// </summary>
        /// <remarks>
        /// "ZERO_LENGTH_OCTECT_PRESENCE_IN_PDU"
        /// </remarks>
        public const string ZERO_LENGTH_OCTECT_PRESENCE_IN_PDU = "ZERO_LENGTH_OCTECT_PRESENCE_IN_PDU";

        /// <summary>
        /// Short timeout property.
        /// </summary>
        /// <remarks>
        /// "SHORT_TIMEOUT"
        /// </remarks>
        public const string SHORT_TIMEOUT = "SHORT_TIMEOUT";

        /// <summary>
        /// Long timeout property.
        /// </summary>
        /// <remarks>
        /// "LONG_TIMEOUT"
        /// </remarks>
        public const string LONG_TIMEOUT = "LONG_TIMEOUT";

        //
        // Identity keys.
        //

        /// <summary>
        /// Identity section.
        /// </summary>
        public const string IDENTITY_SECTION_ID = "IDENTITY";

        /// <summary>
        /// Name property in the idendity section.
        /// </summary>
        public const string NAME_KEY_IN_IDENTITY_SECTION = "NAME";

        /// <summary>
        /// Version property in the identity section.
        /// </summary>
        public const string VERSION_KEY_IN_IDENTITY_SECTION = "VERSION";

        //
        // Function keys.
        //

        /// <summary>
        /// Function sequence listing key.
        /// </summary>
        /// <see cref="ATModemFunction"/>
        public const string FUNCTION_SEQUENCE_KEY = "SEQUENCE";

        /// <summary>
        /// Key for the AT command in a step.
        /// </summary>
        /// <see cref="ATModemStep"/>
        public const string COMMAND_KEY = "COMMAND";

        /// <summary>
        /// Key for the timeout in a step.
        /// </summary>
        /// <see cref="ATModemStep"/>
        public const string TIMEOUT_KEY = "TIMEOUT";

        /// <summary>
        /// Key for the failure listing in a step.
        /// </summary>
        /// <see cref="ATModemStep"/>        
        public const string FAILURE_KEY = "FAILURE";

        /// <summary>
        /// Key for the wait action listing in a step.
        /// </summary>
        /// <see cref="ATModemStep"/>
        public const string WAIT_KEY = "WAIT";

        /// <summary>
        /// Key for the success listing in a step.
        /// </summary>
        /// <see cref="ATModemStep"/>
        public const string SUCCESS_KEY = "SUCCESS";

        /// <summary>
        /// Key for the unknown mode in a step.
        /// </summary>
        /// <see cref="ATModemStep"/>
        public const string IF_UNKNOWN_KEY = "IF_UNKNOWN";

        //
        // Constants.
        //
        /// <summary>
        /// Char separator.
        /// </summary>
        public const char SEQUENCE_SEPARATOR = ',';

        /// <summary>
        /// List format.
        /// </summary>
        public const string LIST_BUILDER = "{0}_{1:D3}";

        /// <summary>
        /// Expected version.
        /// </summary>
        public const string VERSION_1_0 = "1.0";

        /// <summary>
        /// Text for true.
        /// </summary>
        public const string TRUE = "TRUE";

        /// <summary>
        /// Text for false.
        /// </summary>
        public const string FALSE = "FALSE";

        //
        // Utilities.
        //

        /// <summary>
        /// Check a bool string value.
        /// </summary>
        /// <param name="trueOrFalse">Text to check.</param>
        /// <returns>Flag set to a value if found, null otherwise.</returns>
        public static bool? IsTrueOrFalse(string trueOrFalse)
        {
            // The comparison is exact and case-sensitive: "true" or " TRUE" gives null, not a
            // bool.
            if (trueOrFalse == ATIni.TRUE)
                return true;

            if (trueOrFalse == ATIni.FALSE)
                return false;

            return null;
        }

        /// <summary>
        /// Check number string value.
        /// </summary>
        /// <param name="number">Text to check.</param>
        /// <returns>Value.</returns>
        public static int? IsNumber(string number)
        {
            // Returns null when the text does not convert, which is how AddProperties skips
            // non-numeric values.
            return StringConversions.ToInt32(number);
        }

        /// <summary>
        /// Treats a text property (code mode-is a bit complex since widely defined).
        /// </summary>
        public static string IsString(string aString)
        {
            // The same helper strips the file-format quotes from NAME, COMMAND and list items.
            return StringHelper.FromCodeToMemory(aString);
        }
    }
}
