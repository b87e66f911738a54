/*
 * Provides the caption text from the executing assembly's version and a CompilerVersion built from
 * the runtime version. GetVersion then overwrites its fields with the application's product
 * version when that version has exactly four parts.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.Common.Helpers;


namespace Dalvato.Tools.DataAcquisition.DriverGenerator
{
    public static class VersionAndRelease
    {
        public static String GetCaption()
        {
            String strCurrentVersion = AssemblyHelper.GetAssemblyVersion(Assembly.GetExecutingAssembly());
            return @"DriverGenerator v" + strCurrentVersion;
        }

        public static CompilerVersion GetVersion()
        {
            CompilerVersion version = new CompilerVersion(Environment.Version);

            var strAppVersion = Application.ProductVersion.Split('.');
            var intAppVersion = new Int32[strAppVersion.Length];

            var idx = 0;
            foreach (var strVersion in strAppVersion)
            {
                // A part that is not a number leaves 0 in its slot, so "1.2.x.4" gives 1, 2, 0, 4.
                var val = strVersion.ToInt32();
                if (val.HasValue)
                {
                    intAppVersion[idx] = val.Value;
                }
                ++idx;
            }
            // With any other part count, the version stays as built from Environment.Version. The
            // third part goes to Revision and the fourth to Build.
            if (intAppVersion.Length == 4)
            {
                version.Major = intAppVersion[0];
                version.Minor = intAppVersion[1];
                version.Revision = intAppVersion[2];
                version.Build = intAppVersion[3];
            }
            return version;
        }
    }
}
