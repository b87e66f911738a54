/*
 * Reads the running assembly's version in three-part or four-part form and returns a fixed change
 * log text.
 */
using System;
using System.Reflection;

namespace Dalvato.Tools.LayoutDesigner.Managers
{
    public static class VersionManager
    {
        internal static Version GetApplicationVersionMMB()
        {
            AssemblyName assemblyInfo = Assembly.GetExecutingAssembly().GetName();
            Version version = new Version(
                assemblyInfo.Version.Major,
                assemblyInfo.Version.Minor,
                assemblyInfo.Version.Build);

            return version;
        }

        internal static Version GetApplicationVersionMMBR()
        {
            AssemblyName assemblyInfo = Assembly.GetExecutingAssembly().GetName();
            Version version = new Version(
                assemblyInfo.Version.Major,
                assemblyInfo.Version.Minor,
                assemblyInfo.Version.Build,
                assemblyInfo.Version.Revision);

            return version;
        }

        /// <summary>
        /// Joins three lines shaped "version -- note" with CRLF endings, starting with "1.0.0 --
        /// First release".
        /// </summary>
        internal static string GetChangeLog()
        {
            string info = string.Empty;
            string v100 = string.Format("{0} -- {1}\r\n", "1.0.0", "First release");
            string v101 = string.Format("{0} -- {1}\r\n", "1.0.1", "Added: something");
            string v102 = string.Format("{0} -- {1}\r\n", "1.0.2", "Added: something else");
            foreach (string item in new string[] { v100, v101, v102 })
            {
                info += item;
            }

            return info;
        }
    }
}
