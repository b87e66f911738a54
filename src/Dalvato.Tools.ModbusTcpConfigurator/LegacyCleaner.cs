using System;
using System.Configuration;
using System.IO;

namespace Dalvato.Tools.ModbusTcpConfigurator
{
    /// <summary>
    /// Removes the configuration earlier versions of the tool left behind.
    /// </summary>
    internal static class LegacyCleaner
    {
        /// <summary>
        /// The user settings of each tool version stand in a folder of their own beside the
        /// current version's; those of other versions are deleted. A folder that can't be
        /// deleted stays.
        /// </summary>
        public static void ApplicationFolderCommon()
        {
            try
            {
                var userConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
                var versionFolder = new DirectoryInfo(Path.GetDirectoryName(userConfig));
                if (versionFolder.Parent == null || !versionFolder.Parent.Exists)
                    return;

                foreach (var folder in versionFolder.Parent.GetDirectories())
                {
                    if (!string.Equals(folder.FullName, versionFolder.FullName, StringComparison.OrdinalIgnoreCase))
                        folder.Delete(true);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
