/*
 * Holds sheet names as string constants, one per worksheet name the generator can refer to.
 */
namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Common
{
    public static class P04354Sheets
    {
        public const string P04354_LEGENDA = "Legenda";
        public const string P04354_MODELS = "Models";

        public const string P04354_DATA_ACQUISITION_INIT = "DataAcquisitionInit";

        public const string P04354_PARAMS_PERMISSION = "ParamsPermissions";
        public const string P04354_PARAMS_DEFAULT = "ParamsDefaults";

        public const string P04354_PARAMS = "Params";
        public const string P04354_CLIENT = "Client";
        public const string P04354_WRITE_ARGS = "WriteArgs";
        public const string P04354_WRITE = "Write";

        public const string P04354_RTC = "RTC";
        public const string P04354_RVD = "RVD";

        /// <summary>
        /// "DataBlockDesc" begins with "DataBlock". A prefix match, unlike an exact comparison,
        /// would therefore not tell these two sheets apart.
        /// </summary>
        public const string P04354_DATA_BLOCK_DESCRIPTION = "DataBlockDesc";
        public const string P04354_DATA_BLOCK = "DataBlock";
    }
}
