/*
 * Holds warning message texts. The F0 messages have no placeholders, while the others take
 * numbered placeholders in the style used by string.Format.
 */
namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Common
{
    public static class WarningStrings
    {
        public const string F0_BLANK_MEASUREMENT_UNIT = "Measurement unit is left blank";
        public const string F0_VALUE_DICTIONARY_LOOKUP_LEFT_BLANK = "Value dictionary lookup left blank. Default taken";
        public const string F0_PARAM_MANAGER_NAME_IS_MISSING = "Param manager name is missing";
        public const string F0_EXCLUDE_FROM_COLUM_NOT_FOUND = "\"EXCLUDE_FROM\" column not found. Resource made compatible with all tools";

        // ==========================================================================

        public const string F1_SKIPPING_ACCESS_CLASSES_CROSS_VERIFICATION_DUE_TO_A_LACK_OF_DEFAULT_VALUES = "Skipping cross-verification of access classes for model [{0}] due to a lack of default values";
        /// <summary>
        /// Takes one argument, which is placed inside the brackets.
        /// </summary>
        public const string F1_THIS_XLS_FILE_WAS_NOT_A_VALID_P0435 = "This [{0}] .xls file is not a valid P0435";

        /// <summary>
        /// Takes two arguments: {0} is the model and {1} the protocol.
        /// </summary>
        public const string F2_DEFAULT_VALUES_COLUMN_NOT_FOUND = "Default values column not found for Model[{0}] and Protocol[{1}]";

        /// <summary>
        /// Takes three arguments in the order Id, Model, Protocol.
        /// </summary>
        public const string F3_DEFAULT_VALUE_NOT_FOUND = "Default value not found for Id[{0}], Model[{1}], Protocol[{2}]";

        /// <summary>
        /// Needs four arguments. The last two are the two values compared by "!=", so supplying
        /// fewer would make string.Format throw a FormatException.
        /// </summary>
        public const string F4_ACCESS_CLASS_DOES_NOT_MATCH_COMPUTED_VALUE_FOR_MODEL_CODE_X_AND_PARAMETER_Y = "Access class does not match computed value for model {0} and parameter {1}, {2} != {3}";

    }
}
