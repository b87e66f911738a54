namespace Dalvato.Go.DataAcquisition.Common
{
    /// <summary>
    /// These codes must match database rows. They follow the DictionaryKeys form of three letters
    /// plus five digits.
    /// </summary>
    public static class CustomDictionaryCodes
    {
        #region Constants

        /// <summary>The database code of the "TRUE/FALSE" resource's measurement unit</summary>
        public const string BOOLEAN_RESOURCE_MEASUREMENT_UNIT = "VMU00021";

        /// <summary>The database code of the "Update clock" command</summary>
        public const string UPDATE_CLOCK_COMMAND = "FNC00016";

        #endregion
    }
}
