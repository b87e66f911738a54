using Microsoft.Win32.SafeHandles;
using System.Runtime.Versioning;

namespace Dalvato.Go.Business.Helpers
{
    /// <summary>
    /// Information about a disk. Available bytes for the caller, total number of bytes in the disk, total number of bytes free.
    /// </summary>
    public struct DiskSpaceInfo
    {
        /// <summary>
        /// Byte counts are stored as long, so disks larger than 2 GB do not overflow.
        /// </summary>
        public long FreeBytesAvailbaleToCaller;
        /// <summary>
        /// Capacity of the whole disk.
        /// </summary>
        public long TotalNumberOfBytes;
        /// <summary>
        /// Free space on the disk, which can be larger than the space available to the caller.
        /// </summary>
        public long TotalNumberOfFreeBytes;
    }
}
