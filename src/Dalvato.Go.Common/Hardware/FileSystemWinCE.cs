/*
 * Declares a native import of coredll's GetDiskFreeSpaceEx, which reports the caller-available,
 * total and free byte counts for the volume holding a directory.
 */
using System;
using System.Runtime.InteropServices;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Common.Hardware
{
	#region FileSystemWinCE class
	internal class FileSystemWinCE
	{
		#region Native functions
		/// <summary>
		/// Returns true on success; SetLastError lets a failure code be read through
		/// Marshal.GetLastWin32Error.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint = "GetDiskFreeSpaceEx", SetLastError = true, CharSet = CharSet.Auto)]
		extern static bool GetDiskFreeSpaceEx(
		    String lpDirectoryName,
		    out ulong lpFreeBytesAvailable,
		    out ulong lpTotalNumberOfBytes,
		    out ulong lpTotalNumberOfFreeBytes);
		#endregion
	}
	#endregion
}
