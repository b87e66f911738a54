namespace Dalvato.Go.DataAcquisition.Common
{
public static class DictionaryKeys
    {
        #region Constants

        /// <summary>The default parameter group of the dictionary, every parameter belongs to for sure; this is the &quot;n/a&quot;parameter group</summary>
        public const string DEFAULT_PARAMETER_GROUP = "PGR00000"; //// DB Dependent
        /// <summary>
        /// KEY_LENGTH is ALPHA_PART_LENGTH plus DECIMAL_PART_LENGTH: "PGR00000" is "PGR" followed
        /// by "00000", so 3 + 5 = 8.
        /// </summary>
        public const int KEY_LENGTH = 8;
        public const int DECIMAL_PART_LENGTH = 5;
        public const int ALPHA_PART_LENGTH = 3;
        public const string PARAMETER_GROUP_ALPHA_PART = "PGR";

        #endregion
    }
}
