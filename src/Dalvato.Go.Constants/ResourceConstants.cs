namespace Dalvato.Go.Constants
{
    /// <summary>
    /// Costanti per le risorse dei device
    /// </summary>
    public static class ResourceConstants
    {
        /// <summary>
        /// These values are sentinels outside any real reading. Probe errors occupy the closed
        /// range -3500 to -3000, so a test is MIN &lt;= v &lt;= MAX.
        /// </summary>
        public const int RESOURCE_NOLINK_VALUE = -99999;
        public const int RESOURCE_PROBE_ERROR_VALUE_MAX = -3000;
        public const int RESOURCE_PROBE_ERROR_VALUE_MIN = -3500;
        public const int RESOURCE_UNEXPECTED_VALUE = -77777;
    }
}
