namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Common
{
    /// <summary>
    /// Milestone messages
    /// </summary>
    /// <remarks>
    /// Strings are prefixed by F1. The number indicates how many arguments they take.
    /// </remarks>
    public static class MilestoneStrings
    {
        #region General

        /// <summary>
        /// This takes one argument, the path of the file being opened.
        /// </summary>
        public const string F1_OPENING_FILE = "Opening file [{0}]";
        /// <summary>
        /// The argument is the elapsed time in milliseconds. The other timing messages below use
        /// the same unit.
        /// </summary>
        public const string F1_BINARY_BODY_SAVED_TIME = "BINARY Body saved in {0} ms";
        public const string F1_BINARY_BODY_RECONSTRUCTED_TIME = "BINARY Body reconstructed in {0} ms";
        public const string F1_XML_BODY_SAVED_TIME = "XML Body saved in {0} ms";
        public const string F1_XML_BODY_RECONSTRUCTED_TIME = "XML Body reconstructed in {0} ms";
        #endregion
    }
}
