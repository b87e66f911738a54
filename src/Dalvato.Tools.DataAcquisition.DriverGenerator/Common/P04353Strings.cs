namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Common
{
    /// <summary>
    /// Common strings
    /// </summary>
    public static class P04353Strings
    {
        /// <summary>
        /// Indicates that index must be derived from NET_ADDRESS 
        /// </summary>
        public const string IS_NET_ADDRESS_MARKER = "NET_ADDRESS";

        /// <summary>
        /// Marks an entry as password protected.
        /// </summary>
        public const string IS_PASSWORD_MARKER = "PASSWORD";

        /// <summary>
        /// Separates the write operations within a single cell.
        /// </summary>
        public const string WRITE_OPERATIONS_SEPARATOR = "/";

        /* 
         * The following markers are put in the GROUPS column of ParamManager sheet
         */
        public const string IS_DOOR_MARKER ="door";
        /// <summary>
        /// Group markers are plain lowercase words written in the GROUPS column.
        /// </summary>
        public const string IS_FAN_MARKER ="fan";
        public const string IS_COMPRESSOR_MARKER ="compressor";
        public const string IS_DEFROST_MARKER = "defrost";
    }
}
