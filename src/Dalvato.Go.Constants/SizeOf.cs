using System;

namespace Dalvato.Go.Constants
{
    /// <summary>
    /// Constants for file size measures
    /// </summary>
    public static class SizeOf
    {
        /// <summary>
        /// Powers of two: Kilobyte is 2^10, Megabyte 2^20 and Gigabyte 2^30. Four gigabytes would
        /// overflow Int32, so larger sizes need long arithmetic.
        /// </summary>
        public const Int32 Gigabyte = 1073741824;
        public const Int32 Kilobyte = 1024;
        public const Int32 Megabyte = 1048576;
    }
}
