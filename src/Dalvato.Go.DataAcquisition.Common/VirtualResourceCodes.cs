namespace Dalvato.Go.DataAcquisition.Common
{
/// <summary>
/// Each virtual alarm has a type code, a label and an id that belong together. Keep ids 70001 and
/// 70002 distinct.
/// </summary>
public static class VirtualResourceCodes
    {
        #region Constants

        /// <summary>
        /// Alarm type code for NLK alarm
        /// </summary>
        public const string NO_LINK_TYPE_CODE = "ALM00300";

        /// <summary>
        /// Unique resource label
        /// </summary>
        public const string NO_LINK_LABEL = "NLK";

        /// <summary>
        /// Unique resource id
        /// </summary>
        public const uint NO_LINK_ID = 70001;

        /// <summary>
        /// Alarm type code for MMC alarm
        /// </summary>
        public const string INSTRUMENT_MISMATCH_TYPE_CODE = "ALM00301";

        /// <summary>
        /// Unique resource label for instrument mismatch alarm
        /// </summary>
        public const string INSTRUMENT_MISMATCH_LABEL = "MMC";

        /// <summary>
        /// Unique resource id for instrument mismatch alarm
        /// </summary>
        public const uint INSTRUMENT_MISMATCH_ID = 70002;

        #endregion
    }
}
