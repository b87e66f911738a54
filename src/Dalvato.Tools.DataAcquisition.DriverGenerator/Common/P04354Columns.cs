/*
 * Two static classes of compile-time string constants: spreadsheet column header texts, and marker
 * texts plus a write separator. Because they are const, their values are copied into every
 * assembly that uses them, so a changed value takes effect only after those assemblies are
 * rebuilt.
 */
namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Common
{
    /// <summary>
    /// Container definition for all column headers that the P4354 can possibly contain
    /// </summary>
    public static class P04354Columns
    {
        public const string POLI = "POLI";
        public const string MODEL_NAME = "MODEL_NAME";
        public const string PARAM_MANAGER_NAME = "PARAM_MANAGER_NAME";
        public const string PARAM_MANAGER_NAME_MODBUS = "PARAM_MANAGER_NAME_MODBUS";
        public const string FUNCTION = "FUNCTION";
        public const string PROTOCOL = "PROTOCOL";

        public const string MICRONET_COMMAND = "MICRONET_COMMAND";
        public const string MICRONET_ADDRESS = "MICRONET_ADDRESS";
        public const string MICRONET_SIZE_SUBADDRESS = "MICRONET_SIZE_SUBADDRESS";

        // For ParamManager code platforms, we have a modbus interface that takes addresses
        // inside as well
        public const string MODBUS_COMMAND = "MODBUS_COMMAND";
        public const string MODBUS_ADDRESS = "MODBUS_ADDRESS";

        public const string FILTER = "FILTER";

        public const string COMPLEMENTED = "COMPLEMENTED";
        public const string INDEX = "INDEX";
        public const string LABEL = "LABEL";
        public const string DESCRIPTION_CODE = "DESCRIPTION_CODE";
        public const string PROGRESSIVE = "PROGRESSIVE";

        public const string MEASUREMENT_UNIT = "MEASUREMENT_UNIT";
        /// <summary>
        /// The name and value differ here: the header text is "FORMAT". Renaming the constant
        /// leaves the header unchanged; editing the value changes which column it names.
        /// </summary>
        public const string DECIMAL_POSITION = "FORMAT";
        public const string PARAMETER_GROUPS = "GROUPS";
        public const string TAGS = "TAGS";
        public const string VISIBILITY_LEVEL = "VISIBILITY_LEVEL";
        public const string CATEGORY = "CATEGORY";
        /// <summary>
        /// The header text is "R_W_RW", not the constant's name.
        /// </summary>
        public const string READ_WRITE_PROPERTY = "R_W_RW";
        public const string LOW_LIMIT = "LOW_LIMIT";
        public const string HIGH_LIMIT = "HIGH_LIMIT";
        public const string TELEVIS_PROPERTIES = "TELEVIS_PROPERTIES";
        public const string EXISTENCE = "EXISTENCE";
        /// <summary>
        /// The header text is just "TYPE", which is separate from TYPE_CODE below.
        /// </summary>
        public const string RESOURCE_TYPE = "TYPE";
        public const string VALUE_CONDITION = "VALUE_CONDITION";
        public const string TYPE_CODE = "TYPE_CODE";
        /// <summary>
        /// The header text is "TEST_CONDITION", although the constant is called ERROR_CONDITION.
        /// </summary>
        public const string ERROR_CONDITION = "TEST_CONDITION";
        public const string WRITE_SEQUENCE = "WRITE_SEQUENCE";
        public const string EXCLUSION = "EXCLUSION";

        public const string ELEMENT_TYPE = "ELEMENT_TYPE";
        public const string ON_DOWN_FILENAME = "ON_DOWN_FILENAME";
        public const string OFF_UP_FILENAME = "OFF_UP_FILENAME";
        public const string X_POS = "X_POS";
        public const string Y_POS = "Y_POS";
        public const string X_DIM = "X_DIM";
        public const string Y_DIM = "Y_DIM";
        public const string ON_PUSH_ENABLE_CONDITION = "ON_PUSH_ENABLE_CONDITION";
        public const string BLINK_RELEASE_RESTORE_CONDITION = "BLINK_RELEASE_RESTORE_CONDITION";

        public const string NAME = "NAME";
    }
    
    /// <summary>
    /// Holds fixed marker texts and a separator, not column headers.
    /// </summary>
    public static class P04354Strings
    {
        public const string IS_NET_ADDRESS_MARKER = "ADDRESS";
        public const string IS_PASSWORD_MARKER = "PASSWORD";

        /// <summary>
        /// A one-character string, so code splitting on it by string splits on ";".
        /// </summary>
        public const string WRITE_OPERATIONS_SEPARATOR = ";";

        /// <summary>
        /// These four markers share one prefix and differ only in their digits. Keep the values
        /// distinct, since equal values would make two markers indistinguishable.
        /// </summary>
        public const string IS_DOOR_MARKER = "PGR00049";
        public const string IS_FAN_MARKER = "PGR00003";
        public const string IS_COMPRESSOR_MARKER = "PGR00001";
        public const string IS_DEFROST_MARKER = "PGR00002";
    }
}
