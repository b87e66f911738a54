namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Common
{
    /// <summary>
    /// GUI messages
    /// </summary>
    /// <remarks>
    /// Strings are prefixed by F0 or F1. The number indicates how many arguments they take.
    /// </remarks>
    public static class GUIStrings
    {
        #region General


        /// <summary>
        /// This is shown when no mask number is found.
        /// </summary>
        public const string F0_NO_MASK_NUMBER_DETECTED = "No mask number detected";
        /// <summary>
        /// The argument is the detected mask number, shown after the MSK prefix.
        /// </summary>
        public const string F1_MASK_NUMBER_DETECTED = "MSK:{0}";


        #endregion

    }
}
