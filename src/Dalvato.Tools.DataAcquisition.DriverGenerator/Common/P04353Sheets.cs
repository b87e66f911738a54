namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Common
{
    /// <summary>
    /// Predefined sheets
    /// </summary>
    public static class P04353Sheets
    {
        /// <summary>
        /// To be added to P0435 (and then provided to all clients)
        /// Typical content: minimum version, oemCode, name and description
        /// </summary>
        public const string COMPILER = "Compiler";

        /// <summary>
        /// Driver info
        /// </summary>
        public const string INFO = "INFO";

        /// <summary>
        /// Provides GENERAL informations about the driver to be generated<br />
        /// Typical content: Driver code, Driver version, models with and without their names etc.
        /// </summary>
        public const string GENERAL = "General";

        /// <summary>
        /// Containes info about how group of parameters shared by the same models are rendered into ParamManager
        /// starting from the P04353
        /// </summary>
        public const string P04353_PARAM_MANAGER = "ParamManager";

        /// <summary>
        /// Containes info about password protection and portion of paramanager affected by them
        /// </summary>
        public const string PARAM_PERMISSION = "PARAM_PERMISSIONS";

        /// <summary>
        /// Microclient sheet (if present). This function is now deprecated and should be
        /// replaceted by "MICROCLIENT" and it's related functionalities
        /// </summary>
        public const string P04353_LEGACY_CLIENT = "Client";

        /// <summary>
        /// The newer form of the client sheet, alongside the legacy Client sheet.
        /// </summary>
        public const string P04353_ENHANCED_CLIENT = "EnhancedClient";

        /// <summary>
        /// The name of the sheet with the default values that access classes are built from.
        /// </summary>
        public const string DEFAULT_VALUE = "Default Value";

        /// <summary>
        /// The legacy write sheet. EnhancedWrite is its newer form.
        /// </summary>
        public const string P04353_LEGACY_WRITE = "Write";
        
        public const string P04353_ENHANCED_WRITE = "EnhancedWrite";

        public const string P04353_TELEVIS_INITIALIZATION = "TELEVIS_INITIALIZATION";

        /// <summary>
        /// The sheet that defines the XD write variables.
        /// </summary>
        public const string P04353_WRITE_ARGS = "WriteArgs";

        /// <summary>
        /// Real Time Clock processing
        /// </summary>
        public const string P04353_RTC = "RTC";
        
        /// <summary>
        /// Sheet for RVD workaround
        /// </summary>
        public const string RVD_WORKAROUND = "RVDWorkaround";
    }
}
