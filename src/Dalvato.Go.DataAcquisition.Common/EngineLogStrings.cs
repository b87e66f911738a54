/*
 * Holds the engine's log texts: public constants that callers log as they are or fill with
 * string.Format themselves, and static helpers that fill private templates. ItemOfTheWrongType and
 * MissingTypeHandling return a string array with one entry per log line. DeBinarizationError and
 * NullReferenceEncountered return a single formatted string, swapping null arguments for fixed
 * fallback texts first. The class keeps no state, so every helper call builds a new result.
 */
namespace Dalvato.Go.DataAcquisition.Common
{
    /// <summary>
    /// The F0, F1 or F2 prefix gives the number of placeholders in the text. Pass exactly that many
    /// arguments to string.Format: too few throws FormatException, and extra ones are ignored.
    /// </summary>
    public static class EngineLogStrings
    {
        /// <summary>
        /// These are const fields, so C# copies their text into each calling assembly at compile
        /// time. Changing a text therefore needs callers rebuilt as well. This entry has no F
        /// prefix and no placeholder; F1_OPERATION_DOES_NOT_APPLY_TO_THIS_TYPE is the variant with
        /// a slot for the type.
        /// </summary>
        public const string OperationNotValid =
            "The operation does not apply to this type";
        /// <summary>
        /// Returns a new one-element array on every call, so no caller can alter a shared instance.
        /// The array already fits the params string[] argument of EngineLog.AddMessage.
        /// </summary>
        public static string[] WrongIndexAssignement()
        {
            return new[] { "Wrong index assignment" };
        }
        /// <summary>
        /// F0 texts contain no braces, so they can be logged as they are without going through
        /// string.Format.
        /// </summary>
        public const string F0_PACKET_LENGTH_MISMATCH_IN_MEMORY_MAP_BUILDING =
            "Packet length mismatch in memory map building";
        public const string F0_CANT_WRITE_INTO_NOT_INITIALIZED_BLACKBOARD =
            "Can't write a DataValue into blackboard if the resource is not created";
        public const string F0_THE_SIZE_OF_THE_SOURCE_ARRAY_EXCEEDS_THE_SIZE_OF_THE_TARGET_ONE =
            "The size of the source array exceeds the size of the target one";
        public const string F0_MISSING_IDENTITY_CODE_FORMAT_MANAGEMENT =
            "Missing IdentityCodeFormat Management";
        public const string F0_BAD_INITIALIZATION_OF_NO_LINK =
            "Bad initialization of no-link";
        public const string F0_VIRTUAL_MEMORY_ADDRESS_DOES_NOT_SUPPORT_WRITING =
            "Virtual memory address does not support writing";
        public const string F0_BAD_DRIVER_DEFINITION_DETECTED =
            "Bad driver definition detected";
        public const string F0_ADDRESS_MERGING_IS_NOT_SUPPORTED_FOR_WRITING_VIRTUAL_ADDRESSESS =
            "Address merging is not supported for writing virtual addresses";
        public const string F0_DRIVER_CONTAINS_UNCAUGHT_ERRORS =
            "Driver contains uncaught errors";
        public const string F0_DATA_VALUE_LENGTH_MISMATCH =
            "Driver contains a mismatched length for a Data Value";
        public const string F0_SIGNED_USED_WHERE_UNSIGNED_EXPECTED =
            "A signed value was used where an unsigned was expected";
        public const string F0_AUTOMATIC_VALE_EXTENSION_IN_WRITING_OPERATION =
            "Automatic vale extension in writing operation";
        public const string F0_SOMEBODY_CALLED_A_DOUBLE_STOP_OF_ACTIVITIES_IN_DAM =
            "Somebody called a double stop of activities in DAM";
        public const string F0_EXCEPTION_WHILE_SENDING_UDP_PACKET = 
            "Exception while sending an UDP packet";
        /// <summary>
        /// The text names only a possible cause and no event of its own.
        /// </summary>
        public const string F0_SENDING_FAULT_CAUSE_MAY_BE_ETHERNET_DISCONNECTION =
            "Possible cause: Ethernet cable disconnection";
        public const string F0_NULL_WRITE_SEQUENCE =
            "Null write sequence";
        public const string F0_NULL_WRITE_ARGUMENTS =
            "Null write arguments";
        public const string F0_CANT_GET_DATA_VALUE_FOR_A_WRITE_SEQUENCE =
            "Can't get the data value for a write sequence. Probably a missing argument";
        public const string F0_CANT_GET_ACCESS_COORDINATES_FOR_A_WRITE_SEQUENCE =
            "Can't get the access coordinates for a write sequence";
        public const string F0_CORRUPTED_CONFIGURATION_DATA =
            "Corrupted configuration data";
        public const string F0_NUMERIC_DATA_VALUE_EXCEEDED_MAXIMUM_BINARY_REPRESENTATION_LENGTH =
            "Numeric data value exceeded the maximum binary representation length";
        public const string F0_LENGTH_MISMATCH_IN_DETECTION_KEY =
            "Length mismatch in detection key";
        public const string F0_MISMATCHED_MEMORY_SIZE_DURING_A_MEMORY_OVERWRITING_OPERATION =
            "Mismatched memory size during a memory overwriting operation";
        public const string F0_A_NULL_ARRAY_WAS_EXTRACTED_FROM_A_MEMORY_MAP =
            "A null array was extracted from a memory map";
        public const string F0_ATTEMPT_TO_SEND_AN_UNROUTED_MESSAGE =
            "Attempt to send a message with routing protocol not initialized";
        public const string F0_A_NULL_PLANNED_REQUEST_WAS_ADDED =
            "A null planned request was added";
        public const string F0_A_NULL_PLANNED_REQUEST_WAS_DEQUEUED =
            "A null planned request was dequeued (probably a race with a discard all activities call, so don't worry)";
        public const string F0_PROGRAM_ITERATIONS_SAFETY_CAP_REACHED =
            "Program iterations safety cap reached";
        public const string F0_PROGRAM_CALL_STACK_SAFETY_CAP_REACHED =
            "Program call stack safety cap reached";
        /// <summary>
        /// A single slot sits inside the sentence: string.Format with "Int32" gives "Operation does
        /// not apply to this Int32 type".
        /// </summary>
        public const string F1_OPERATION_DOES_NOT_APPLY_TO_THIS_TYPE =
            "Operation does not apply to this {0} type";
        public const string F1_RESOURCE_COORDS_ARE =
            "Resource Coords are {0}";
        /// <summary>
        /// The argument lands between square brackets: "Foo" gives "Missing type [Foo] in type
        /// archive".
        /// </summary>
        public const string F1_MISSING_TYPE_IN_TYPE_ARCHIVE =
            "Missing type [{0}] in type archive";
        public const string F1_VALUE_MANAGEMENT_IS_MISSING = 
            "Value management is missing for {0}";
        public const string F0_A_TROUBLE_WAS_DETECTED_WITH_PROGRAM_LABELS =
            "A trouble was detected with program labels";
        public const string F1_CANT_OPEN_FILE =
            "Can't open file [{0}]";
        /// <summary>
        /// The trailing _0 in the name is not part of the count; the F1 prefix matches the single
        /// {0} in the text.
        /// </summary>
        public const string F1_LOG_CANT_LOAD_DRIVER_ANAGRAPHICS_0 =
            "Can't load driver [{0}] anagraphics";
        public const string F1_LOG_CANT_LOAD_DRIVER_BODY_0 =
            "Can't load driver [{0}] body";
        public const string F1_A_VALUE_WAS_ADDED_TWICE_INTO_THE_BLACKBOARD =
            "A value [{0}] was added twice into the blackboard.";
        /// <summary>
        /// The network fills {0} and the time fills {1}, with no unit added. For example, arguments
        /// "A" and 50 give "Acquisition loop time on network A is 50".
        /// </summary>
        public const string F2_AUTOACQUISITION_LOOP_TIME =
            "Acquisition loop time on network {0} is {1}";
        public const string F2_FOUND_DRIVER_WITH_GUID =
            "Found driver {0}. Guid is {1}";
        public const string F1_DRIVER_CANDIDATE_FOUND = 
            "Found driver candidate {0}. Processing ...";
        public const string F0_DRIVER_IS_INCOMPLETE =
            "Driver is incomplete.";
        public const string F0_DRIVER_IS_NOT_LOADED =
            "Driver is not loaded.";
        public const string F1_DRIVER_HAS_DUPLICATE_GUID =
            "Duplicate GUID {0} found. Discarding.";
        public const string F1_VALID_DRIVER_WITH_GUID =
            "Valid driver found. Guid is {0}.";
        public const string F0_IMPOSSIBLE_TO_INFER_ANY_MODEL =
            "Impossible to infer any model from this driver.";
        public const string F1_DRIVER_COLLISION_DETECTED =
            "Driver collision detected for model {0}.";
        public const string F1_VALID_DRIVER_WITH_MODEL_CODE =
            "Valid driver found. Model Code is {0}.";
        public const string F0_INSTALLING_RVD_IMAGES = 
            "Installing RVD images for:";
        public const string F0_AN_ERROR_OCCURRED_INSTALLING_RVD_IMAGES = 
            "An error occurred installing RVD images";
        public const string F0_UNMANAGED_BYTES_IN_SERIAL_RX_BUFFER =
            "Unmanaged bytes in serial RX buffer";
        public const string F0_UNMANAGED_BYTES_IN_TCP_RX_BUFFER =
            "Unmanaged bytes in TCP RX buffer";
        /// <summary>
        /// The argument follows directly after " : ", so "timeout" gives "Exception caught in tcp
        /// sending : timeout".
        /// </summary>
        public const string F1_EXCEPTION_CAUGHT_IN_TCP_SENDING =
            "Exception caught in tcp sending : {0}";
        public const string F0_UNKNOWN_SETTINGS_IN_DETECTION = "Unknown setting in detection process, default Micronet was added";

        /// <summary>
        /// Private pieces that the helper methods below combine into multi-line messages.
        /// </summary>
        private const string F0_ITEM_OF_THE_WRONG_TYPE =
            "Item of the wrong type";
        /// <summary>
        /// The expected type's name fills {0}.
        /// </summary>
        private const string F1_EXPECTED_ITEM =
            "Expected Item : {0}";
        /// <summary>
        /// This text keeps a trailing space after the placeholder.
        /// </summary>
        private const string F1_PASSED_ITEM =
            "Passed Item : {0} ";
        private const string F1_LOCATION =
            "Location {0}";
        private const string F0_MISSING_TYPE_HANDLING =
            "Missing Type Handling";
        private const string F2_DEBINARIZATION_ERROR =
            "Debinarization error @ [{0}] beacause of [{1}]";
        /// <summary>
        /// Variable name goes into {0} and location into {1}. This matches the parameter order of
        /// NullReferenceEncountered, not that of DeBinarizationError.
        /// </summary>
        private const string F2_NULL_REFERENCE_ENCOUNTERED =
            "Null reference encountered. Variable = [{0}], Location = [{1}]";

        /// <summary>
        /// Fallback texts substituted for null arguments.
        /// </summary>
        private const string AUX_UNKNOWN_SOURCE =
            "Unknown source";
        /// <summary>
        /// AUX_UNKNOWN_SOURCE is shared by both helpers, while this reason fallback is used only by
        /// DeBinarizationError.
        /// </summary>
        private const string AUX_UNKNOWN_REASON =
            "Unknown reason";
        private const string AUX_UNKNOWN_VARIABLE =
            "Unknown variable";

        /// <summary>
        /// Returns four lines in this order: header, expected type, passed type, location. The
        /// array can be passed directly as the params argument of EngineLog.AddMessage. A null type
        /// throws NullReferenceException, while a null location formats as empty text after
        /// "Location ".
        /// </summary>
        public static string[] ItemOfTheWrongType(System.Type expectedType, System.Type passedType,
                                                  string location)
        {
            // Entries are built in order, so a null expectedType throws before passedType is read,
            // and no array is returned. ItemOfTheWrongType(typeof(int), typeof(string), "Load")
            // gives "Item of the wrong type", "Expected Item : System.Int32", "Passed Item :
            // System.String " and "Location Load".
            return new[]
	        {
		        F0_ITEM_OF_THE_WRONG_TYPE,
		        string.Format(F1_EXPECTED_ITEM, expectedType.ToString()),
		        string.Format(F1_PASSED_ITEM, passedType.ToString()),
		        string.Format(F1_LOCATION, location)
	        };
        }

        /// <summary>
        /// Same layout as ItemOfTheWrongType, without the expected type: header, passed type,
        /// location.
        /// </summary>
        public static string[] MissingTypeHandling(System.Type passedType, string location)
        {
            // MissingTypeHandling(typeof(bool), "Read") gives "Missing Type Handling", "Passed
            // Item : System.Boolean " and "Location Read". A null passedType throws
            // NullReferenceException before the array exists.
            return new[]
	        {
		        F0_MISSING_TYPE_HANDLING,
		        string.Format(F1_PASSED_ITEM, passedType.ToString()),
		        string.Format(F1_LOCATION, location)
	        };
        }

        /// <summary>
        /// Only null is replaced. DeBinarizationError(null, "x") gives "Debinarization error @
        /// [Unknown source] beacause of [x]".
        /// </summary>
        public static string DeBinarizationError(string source, string reason)
        {
            // The two checks are independent, so either argument, both or neither may fall back.
            if (source == null)
            {
                source = AUX_UNKNOWN_SOURCE;
            }
            if (reason == null)
            {
                reason = AUX_UNKNOWN_REASON;
            }

            // After the checks neither argument is null: source fills the "@ [...]" slot and
            // reason fills the "because of" slot.
            return string.Format(F2_DEBINARIZATION_ERROR, source, reason);
        }

        /// <summary>
        /// Only null is replaced, with "Unknown variable" and "Unknown source" respectively.
        /// </summary>
        public static string NullReferenceEncountered(string nullObjectName, string source)
        {
            // The parameter order here is variable name then source, while DeBinarizationError
            // takes source first. Swapping arguments between the two helpers puts text in the
            // wrong slot.
            if (nullObjectName == null)
            {
                nullObjectName = AUX_UNKNOWN_VARIABLE;
            }
            if (source == null)
            {
                source = AUX_UNKNOWN_SOURCE;
            }

            // NullReferenceEncountered("buffer", null) gives "Null reference encountered. Variable
            // = [buffer], Location = [Unknown source]". The source argument is shown under the
            // label Location.
            return string.Format(F2_NULL_REFERENCE_ENCOUNTERED, nullObjectName, source);
        }
    }
}
