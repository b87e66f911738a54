using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using Dalvato.Go.Common.Hardware;
using Dalvato.Go.Trace;
using TraceLevel = Dalvato.Go.Trace.TraceLevel;

namespace Dalvato.Go.Common.Helpers
{
    /// <summary>
    /// Acts on the machine: restarts this service or SQL Server, reboots, sets the clock. These go
    /// through Windows (its commands, service manager and kernel32); where those are absent the
    /// action fails and is traced, and nothing else happens.
    /// </summary>
    public static class SystemHelper
    {
        /// <summary>
        /// The name the service is installed under.
        /// </summary>
        public const string ServiceName = "Dalvato.Go";

        /// <summary>
        /// The service name of SQL Server's default instance.
        /// </summary>
        public const string SqlServerServiceName = "MSSQLSERVER";

        [StructLayout(LayoutKind.Sequential)]
        private struct SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetSystemTime(ref SYSTEMTIME time);

        /// <summary>
        /// The free and total space of a drive, in bytes.
        /// </summary>
        public sealed class DiskSpace
        {
            public ulong FreeBytesAvailable { get; internal set; }
            public ulong TotalNumberOfBytes { get; internal set; }
            public ulong TotalNumberOfFreeBytes { get; internal set; }
        }

        public static DiskSpace FreeSpace(string path)
        {
            DriveInfo drive = new DriveInfo(path);
            return new DiskSpace
            {
                FreeBytesAvailable = (ulong)drive.AvailableFreeSpace,
                TotalNumberOfBytes = (ulong)drive.TotalSize,
                TotalNumberOfFreeBytes = (ulong)drive.TotalFreeSpace
            };
        }

        /// <summary>
        /// The version with its four parts all given, missing ones as 0, so that versions compare
        /// part by part: 1.2 becomes 1.2.0.0.
        /// </summary>
        public static Version Full(Version version)
        {
            return new Version(version.Major, version.Minor, Math.Max(0, version.Build), Math.Max(0, version.Revision));
        }

        /// <summary>
        /// The address of the network adapter the program works on.
        /// </summary>
        public static IPAddress GetIpAddress()
        {
            return HardwareAccess.GetChosenIPAddress();
        }

        /// <summary>
        /// Sets the system clock to the given time (converted to UTC).
        /// </summary>
        /// <returns>False if the clock could not be set.</returns>
        public static bool SetSystemDateTime(DateTime dateTime)
        {
            DateTime utc = dateTime.ToUniversalTime();
            SYSTEMTIME time = new SYSTEMTIME
            {
                wYear = (ushort)utc.Year,
                wMonth = (ushort)utc.Month,
                wDayOfWeek = (ushort)utc.DayOfWeek,
                wDay = (ushort)utc.Day,
                wHour = (ushort)utc.Hour,
                wMinute = (ushort)utc.Minute,
                wSecond = (ushort)utc.Second,
                wMilliseconds = (ushort)utc.Millisecond
            };
            try
            {
                if (SetSystemTime(ref time))
                    return true;
                Tracer.Trace(TraceLevel.Error, "The system time could not be set (error " + Marshal.GetLastWin32Error() + ").");
            }
            catch (Exception exception)
            {
                Tracer.Trace(TraceLevel.Error, "The system time could not be set.", exception);
            }
            return false;
        }

        /// <summary>
        /// Restarts this service: a detached command stops and starts it again.
        /// </summary>
        public static void ResetService(string message, bool userInitiatedReset)
        {
            Tracer.Trace(TraceLevel.Info, "Service reset" + (userInitiatedReset ? " asked by a user" : "") + ": " + message);
            RunCommand("cmd.exe", "/c net stop \"" + ServiceName + "\" & net start \"" + ServiceName + "\"");
        }

        /// <summary>
        /// Reboots the machine at once.
        /// </summary>
        public static void RebootMachine(string message)
        {
            Tracer.Trace(TraceLevel.Info, "Machine reboot: " + message);
            RunCommand("shutdown.exe", "/r /f /t 0");
        }

        /// <summary>
        /// Stops SQL Server's service and starts it again.
        /// </summary>
        /// <returns>True if the service is running again.</returns>
        public static bool RestartSqlServerService()
        {
            try
            {
                using (ServiceController service = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == SqlServerServiceName))
                {
                    if (service == null)
                    {
                        Tracer.Trace(TraceLevel.Error, "The SQL Server service " + SqlServerServiceName + " is not installed.");
                        return false;
                    }
                    TimeSpan timeout = TimeSpan.FromMinutes(2);
                    if (service.Status != ServiceControllerStatus.Stopped)
                    {
                        service.Stop();
                        service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                    }
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                    return true;
                }
            }
            catch (Exception exception)
            {
                Tracer.Trace(TraceLevel.Error, "The SQL Server service could not be restarted.", exception);
                return false;
            }
        }

        private static void RunCommand(string fileName, string arguments)
        {
            try
            {
                Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = false, CreateNoWindow = true });
            }
            catch (Exception exception)
            {
                Tracer.Trace(TraceLevel.Error, "Could not run " + fileName + ".", exception);
            }
        }
    }
}
