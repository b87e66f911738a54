namespace Dalvato.Tools.DataAcquisition.DriverGenerator.VersionSelector
{
    public static class VersionSelectorExitCodes
    {
        /// <summary>
        /// Exit code a probe returns when the engine build is available.
        /// </summary>
        public const int SUCCESS = 2;

        /// <summary>
        /// If the last operation failed.
        /// </summary>
        public const int FAILURE = -2;

    }
}
