/*
 * Error message texts kept as public const strings, grouped in regions by topic and by how many
 * string.Format arguments they expect. Entries with {0} or {1} placeholders must be formatted with
 * at least that many arguments, or string.Format throws a FormatException. Entries with no braces
 * read the same whether they are formatted or used directly. Because these are const, C# copies
 * their values into each calling assembly at compile time, so an edited text reaches callers only
 * after they are rebuilt.
 */
using System;
using System.Collections.Generic;
namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Common
{
    /// <summary>
    /// Error messages
    /// </summary>
    /// <remarks>
    /// Strings are prefixed by F0, F1 or F2. The number indicates how many arguments they take.
    /// </remarks>
    public static class ErrorStrings
    {
        /// <summary>
        /// Fixed text with no placeholder, so it cannot name the offending item.
        /// </summary>
        public const string ITEM_MUST_BE_A_SIGNED_INT = "Item must be a signed int";
        public const string UNSIGNED_NUMBER_FORMAT_ERROR = "This is not an unsigned number";
        #region General
        /// <summary>
        /// The one argument lands inside brackets: formatting with "12x" gives "Format Error in
        /// [12x]".
        /// </summary>
        public const string SPECIALIZED_FORMAT_ERROR = "Format Error in [{0}]";
        /// <summary>
        /// No argument; the parenthesised reminder tells the user that only masks of contiguous
        /// bits are allowed.
        /// </summary>
        public const string MASK_FORMAT_ERROR = "Mask format error. (Reminder: only mask of contigous bits are allowed)";
        /// <summary>
        /// Takes the missing key as its single argument, shown between brackets.
        /// </summary>
        public const string MISSING_DICTIONARY_KEY = "Missing key [{0}] in dictionary file";
        public const string USE_OF_SEMICOLON_FORBIDDEN = "Use of semicolon ';' is forbidden. Use comma ',' instead";
        public const string SIGNED_INSTEAD_THAN_UNSIGNED = "A signed value was used where an unsigned was expected";
        public const string MISSING_REFERENCED_PARAMETER = "Missing referenced parameter";
        #endregion

        #region 0 File related errors

        /// <summary>
        /// Unable to open the file
        /// </summary>
        public const string F0_P0435_NOT_FOUND = "P0435 file not found";

        /// <summary>
        /// Fixed text for a failed open, kept separate from the not-found message above.
        /// </summary>
        public const string F0_ERROR_WHILE_OPENING_P0435 = "Couldn't open P0435 file";

        /// <summary>
        /// The text itself directs the user to the INFO sheet, cell E1; it takes no arguments.
        /// </summary>
        public const string F0_P0435_VERSION_IS_MISSING = "P0435 version is missing (check \"INFO\" sheet, cell E1";

        public const string F0_UNSUPPORTED_P0435_VERSION = "Unsupported P0435 version";

        #endregion

        #region 0 Common errors

        public const string F0_STRING_MUST_BE_ACCESSED_THROUGH_VALUE_COORDINATES =
            "Strings must be accessed through value coordinates.";

        public const string F0_STRING_COORDS_LIMITATION = "Strings are allowed for DRVOS memory access only";

        /// <summary>
        /// No placeholder, so the text cannot name which field was blank.
        /// </summary>
        public const string F0_FIELD_CANT_BE_BLANK = "Field can't be blank";

        public const string F0_MISSING_ARGUMENTS = "Missing argumnets";

        public const string F0_UNMATCHED_OPEN_BRACKET = "Unmatched open bracket";

        /// <summary>
        /// Argument-free fallback; the variant that takes one bracketed argument is
        /// SPECIALIZED_FORMAT_ERROR.
        /// </summary>
        public const string F0_GENERIC_FORMAT_ERROR = "Format Error";

        /// <summary>
        /// States the only accepted limits for a Boolean: low 0, high 1.
        /// </summary>
        public const string F0_BOOLEAN_LIMITS_ERROR = "For a Boolean, low limit must be 0, high limit must be 1";

        public const string F0_EMPTY_MODEL_NAME_NOT_ALLOWED = "Empty model name not allowed";

        public const string F0_PARAM_MANAGER_NAME_CANT_CONTAIN_SPACES = "Param manager name can't contain spaces";

        #endregion

        #region 0 Not supported expression errors

        public const string F0_FUNCTION_NOT_SUPPORTED_FOR_THIS_TYPE_OF_DATA =
            "Funcion not supported for this type of data";

        /// <summary>
        /// The text names neither the sheet nor the operator, since it takes no argument.
        /// </summary>
        public const string F0_EXPRESSION_USES_OPERATORS_NOT_ALLOWED_IN_THIS_SHEET =
            "Expression uses operators not allowed in this sheet";

        #endregion

        #region 0 Filter
        /// <summary>
        /// Quotes the expected form S[x] literally; square brackets, unlike braces, need no
        /// escaping for string.Format.
        /// </summary>
        public const string F0_INVALID_FILTER_FIELD_FOR_STRING =
           "Invalid field for string. Must be in the form S[x]";
        #endregion

        #region 0 Identification

        /// <summary>
        /// The wording requires the last step of an identification procedure to be a lookup.
        /// </summary>
        public const string F0_IDENTIFICATION_PROCEDURE_DOESNT_END_WITH_LOOKUP =
            "Identification procedure doesn't end with lookup operation";

        public const string F0_ONLY_ONE_MEMORY_ADDRESS_PER_CONDITION_IS_ALLOWED_IN_IDENTIFICATION =
            "Only one memory address per condition is allowed in identification";
        #endregion

        #region 0 Client

        public const string F0_ERROR_IN_MEASUREMENT_UNIT = "Error in measurement unit";

        public const string F0_MISSING_COLUMN = "Missing column";
        public const string F0_MISSING_ITEM = "Missing item";

        #endregion

        #region 0 Write

        /// <summary>
        /// Names both accepted operators, Write(...) and SEND(...); the parentheses are literal
        /// text, not placeholders.
        /// </summary>
        public const string F0_INCONSISTENT_WRITE_CONDITION =
            "Inconsistent write condition, expression must contain only the Write(...) or SEND(...) operator";

        #endregion

        #region 0 Naming management

        public const string F0_USE_OF_NUMBERS_NOT_ALLOWED_IN_CONDITIONS =
            "Pure numbers are not allowed in conditions.";

        /// <summary>
        /// The three network-naming texts share a prefix and differ only in the cause they state.
        /// </summary>
        public const string F0_ERROR_IN_NETWORKNAMING_CREATION_DUE_TO_A_PREVIOUS_ERROR =
            "Error in network naming creation due to a previous error";

        public const string F0_ERROR_IN_NETWORKNAMING_CREATION_DUE_TO_NO_RESOURCES =
            "Error in network naming creation due to no resources in the driver";

        public const string F0_ERROR_IN_NETWORKNAMING_CREATION_DUE_TO_NO_PARAMETERS =
            "Error in network naming creation due to no parameters in the driver";



        #endregion

        #region 0 Legacy P0435 manager

        public const string F0_DRIVER_IS_INCONSISTENT_DUE_TO_A_PREVIOUS_ERROR =
            "Driver is inconsitent due to a previous error";

        public const string F0_ERROR_CONDITION_CONTAINS_AN_ERROR =
            "Error Condition contains an error";

        /// <summary>
        /// The number 64 is literal text, not an argument, so it does not follow any other limit
        /// value.
        /// </summary>
        public const string F0_MORE_THAN_64_PARAMETER_GROUPS =
            "More than 64 parameters groups have been defined";

        /// <summary>
        /// Names both fields, Description and Type Code, whose joint absence it reports.
        /// </summary>
        public const string F0_CANT_COMPUTE_RESOURCE_ID =
            "Can't compute resource id. Description and Type Code are both null";

        /// <summary>
        /// The threshold 40000 is written into the text rather than passed as an argument.
        /// </summary>
        public const string F0_MISSING_PROGRESSIVE =
            "Missing progressive where a description >= 40000 was used";

        public const string F0_MISSING_CLIENT_GROUPS =
            "Some groups are missing.";

        public const string F0_MISSING_ADDRESS_PARAMETER =
            "No parameters has the address category";

        public const string F0_DATA_DOES_NOT_FIT_INTO_MEMORY_ADDRESS =
           "Data does not fit into memory address";

        /// <summary>
        /// The required size, 8 bits, is fixed in the wording.
        /// </summary>
        public const string F0_MEMORY_SIZE_OF_AN_RTC_ITEM_MUST_BE_8BITS = 
            "The memory size of an RTC item must be 8 bits";

        #endregion

        #region 0 Javascript manager

        /// <summary>
        /// Names both operators, REV and SPECIALREV, as plain text; no argument is taken.
        /// </summary>
        public const string F0_DONT_MIX_REV_AND_SPECIALREV =
            "REV and SPECIALREV operators can't be used in the same expression";

        #endregion

        #region 1 Index related errors

        /// <summary>
        /// Dictionary, vectors, parametermanager or resource name was duplicated
        /// </summary>
        public const string F1_DUPLICATE_ENTRY_NOT_ALLOWED = "Duplicate entry [{0}] not allowed";

        public const string F1_AUTO_GENERATED_VARIABLE_WAS_ALREADY_DEFINED = "Auto-generated variable [{0}] was already defined";

        /// <summary>
        /// Takes the item name; compare the argument-free ITEM_MUST_BE_A_SIGNED_INT.
        /// </summary>
        public const string F1_ITEM_MUST_BE_AN_UNSIGNED_INT = "Item [{0}] must be an unsigned int";

        /// <summary>
        /// A reference to a parameter is not correct
        /// </summary>
        public const string F1_BAD_PARAMETER_GROUP = "Bad parameter group [{0}]. If this is a P04353 Model use only numbers divided by semicolons, otherwise use a dictionary key";

        /// <summary>
        /// Resource type is untagged or bad tagged
        /// </summary>
        public const string F1_UNRECOGNIZED_ITEM = "Unrecognized item [{0}].";
        #endregion

        #region 1
            /// <summary>
            /// One argument: formatting with "P1" gives "Reference to non existing item [P1]".
            /// </summary>
            public const string F1_REFERENCE_TO_NON_EXISTING_ITEM = "Reference to non existing item [{0}]";

            /// <summary>
            /// {0} has no brackets around it, so the argument appears as given: "A, B" gives "Cant
            /// find a condition column among A, B".
            /// </summary>
            public const string F1_CANT_FIND_CONDITION_COLUM_AMONG = "Cant find a condition column among {0}";

            
            public const string F1_UNEXPECTED_VALUE_TYPE = "Unexpected value type [{0}]";

            public const string F1_NOT_A_VALID_TYPECODE = "Not a valid Type Code [{0}]";

        /// <summary>
        /// One parameter is referenced by two visibilities
        /// </summary>
        public const string F1_DUPLICATE_PROTECTION_PARAM = "Parameter [{0}] is referenced by more than one visibility param.";
        
        /// <summary>
        /// One parameter is referenced by dam categories
        /// </summary>
        public const string F1_UNRECOGNIZED_ITEM_OR_BAD_REFERENCE_IN_DAM_CATEGORY = "Unrecognized item or bad reference in Dam Category [{0}]";

        /// <summary>
        /// Cant tag the map line with one of 'Poli','Prog','Appl' etc...
        /// </summary>
        public const string F1_ERROR_IN_MAP_LINE = "Error in map line [{0}]";

        /// <summary>
        /// For writeable parameters we use access class
        /// </summary>
        public const string F1_CANT_GENERATE_ACCESS_CLASSES_DUE_TO_A_LACK_OF_DEFAULT_VALUES =
           "I can't create access classes for model [{0}] due to a lack of default values";
        #endregion

        #region 2 Index related errors

        /// <summary>
        /// Two arguments in order: formatting with "V", "A" gives "Vector [V] is incomplete. Alias
        /// for [A] is missing".
        /// </summary>
        public const string F2_INCOMPLETE_VECTOR = "Vector [{0}] is incomplete. Alias for [{1}] is missing";

        /// <summary>
        /// Needs a single argument, the vector name in {0}.
        /// </summary>
        public const string F1_VECTOR_OVERFLOW = "Vector [{0}] has too many parameters";

        /// <summary>
        /// Two parameter where linked by a second visilibity relation
        /// </summary>
        public const string F2_MULTIPLE_VISIBILITY_LINK = "Multiple visibility link between [{0}] and [{1}]";

        /// <summary>
        /// No argument; the text requires a detection condition to contain at least one field
        /// access.
        /// </summary>
        public const string F0_DETECTION_CONDITION_MUST_COUNTAIN_AT_LEAST_A_FIELD_ACCESS =
          "Detection condition must contain at least a field access";

        /// <summary>
        /// The bracketed {0} takes the condition or program text: "X&gt;" yields "...this
        /// condition/program [X&gt;]".
        /// </summary>
        public const string F1_SYNTAX_ERROR_IN_CONDITION_OR_PROGRAM =
          "A syntax error was detected within this condition/program [{0}]";


        #region WriteArgs

        /// <summary>
        /// The WriteArgs entries below split by prefix: the first three take no argument, the last
        /// two take one.
        /// </summary>
        public const string F0_AT_LEAST_ONE_XD_VARIABLE_SHOULD_BE_PROVIDED = "At least one XD variable should be provided";

        public const string F0_CANT_USE_XD_BOTH_AS_SINGLE_AND_AS_BYTES_VARIABLE = "You can't use XD as single and as bytes variable";

        public const string F0_CANT_MIX_OUTPUT_AND_INPUT_CONDITIONS_IN_WRITE_VARIABLES = "Can't mix output and input conditions in write variables";

        public const string F1_DUPLICATE_OUTPUT_VARIABLE_NOT_ALLOWED = "Duplicate output variable not allowed [{0}]";

        
        /// <summary>
        /// {0} is the missing index; formatting with 3 gives "...One index [3] is missing".
        /// </summary>
        public const string F1_WHEN_XD_AS_BYTES_IS_USED_EVERY_INDEX_MUST_BE_DEFINED_ONE_IS_MISSING = "When XD as bytes is used every index must be defined. One index [{0}] is missing";

        #endregion

        #region Common body structures
        /// <summary>
        /// The bracketed key is the single argument; BAD_DICTIONARY_KEY below has the same shape.
        /// </summary>
        public const string F1_DUPLICATE_DICTIONARY_KEY =
          "Duplicate Dictionary key [{0}]";

        public const string F1_BAD_DICTIONARY_KEY =
          "Bad Dictionary Key [{0}].";

        /// <summary>
        /// Has two placeholders, {0} for the visibility index and {1} for the parameter, so
        /// string.Format needs two arguments here.
        /// </summary>
        public const string F1_REFERENCED_PARAMETER_NOTEXISTS =
          "Visibility Index [{0}] reference an unexixting parameter [{1}].";
        #endregion
        #endregion

        #region Driver files

        /// <summary>
        /// One argument, the sheet name; this entry carries no F-prefix.
        /// </summary>
        public const string MISSING_SHEET = "Missing Sheet [{0}]";

        /// <summary>
        /// This and the next five entries take no argument; the three after them take one.
        /// </summary>
        public const string F0_ERROR_WHILE_SAVING_BINARY_DRIVER_FILE = "Error while saving binary driver file";

        public const string F0_ERROR_WHILE_RE_READING_DRIVER_ANAGRAPHICS = "Error while re-reading driver anagraphics";

        public const string F0_ERROR_WHILE_RE_READING_DRIVER_BODY = "Error while re-reaading driver body";

        public const string F0_ERROR_WHILE_SAVING_XML_DRIVER_FILE = "Error while saving xml driver file";

        public const string F0_ERROR_WHILE_READING_XML_DRIVER_FILE = "Error while reading xml driver file";

        public const string F0_CANT_COPY_DRIVER_FILE = "Can't copy driver file";

        /// <summary>
        /// Formatting with "a.xls" gives "This [a.xls] is not a valid file".
        /// </summary>
        public const string F1_NOT_A_VALID_FILE = "This [{0}] is not a valid file";

        public const string F1_NOT_A_VALID_FILENAME = "This [{0}] is not a valid filename";

        public const string F1_AN_RVD_IMAGE_IS_MISSING = "An RVD Image [{0}] is missing";

        /// <summary>
        /// Takes two arguments though it has no prefix: {0} is the rejected value and {1} the role
        /// it was used as.
        /// </summary>
        public const string INVALID_VALUE_IN_STANDARD_DETECTION_RULE = "Not a valid value [{0}] was used as {1}. Must be an unsigned int";

        public const string MISSING_REFERENCED_MODEL_IN_MAPMAKER = "This model [{0}] is not present in the mapmaker file";

        /// <summary>
        /// The range 0 to 255 is fixed in the text, with no placeholder.
        /// </summary>
        public const string ACCESS_CLASS_OUT_OF_BOUNDS = "Access class values must be between 0 an 255";

        #endregion

        #region 2 Specific Read Requests
        /// <summary>
        /// Two arguments, model then parameter, both unbracketed.
        /// </summary>
        public const string F2_ACCESS_CLASS_IS_NOT_COMPUTABLE_FOR_MODEL_CODE_X_AND_PARAMETER_Y =
          "Access class is not computable for model {0} and parameter {1}";
        #endregion

        #region Map and DTM generation

        /// <summary>
        /// Order matters: {0} fills Poli and {1} fills Model, so "3", "7" gives "Duplicate
        /// Poli[3]/Model[7] couple not allowed".
        /// </summary>
        public const string F2_DUPLICATE_POLI_MODEL_COUPLE = "Duplicate Poli[{0}]/Model[{1}] couple not allowed";

        public const string F1_MISSING_IMPLEMENTATION = "Missing implementation in {0}";

        public const string F1_DUPLICATE_DTM_KEY = "Duplicate [{0}] DTM key.";

        /// <summary>
        /// Two arguments, shown as "[{0} vs {1}]" in that order.
        /// </summary>
        public const string F2_WELL_KNOWN_CLASH_DETECTED = "Well know Rosetta Stone clash [{0} vs {1}] detected in DTM generation.";

        #endregion
    }
}
