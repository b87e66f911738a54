using System;
using System.IO;
using System.Linq;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Common
{
    /// <summary>
    /// The program's folders and well-known files, all derived from the folder the program runs from.
    /// </summary>
    public static class Paths
    {
        /// <summary>The folder of the running program.</summary>
        public static string BinFolder => AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

        public static string BackendFolder => BinFolder;

        public static string DataFolder => Path.Combine(BinFolder, "Data");
        public static string PlantFolder => Path.Combine(BinFolder, "Plant");
        public static string WebApplicationFolder => Path.Combine(BinFolder, "www");
        public static string FrontendFolder => Path.Combine(WebApplicationFolder, "bin");
        public static string ClientAppDictionaryFolder => Path.Combine(WebApplicationFolder, "locales");
        public static string DictionaryFolder => Path.Combine(BinFolder, "Dictionary");
        public static string DeviceDriverFolder => Path.Combine(BinFolder, "Drivers");
        public static string DeviceDriverOfflineFolder => Path.Combine(DeviceDriverFolder, "Offline");
        public static string ModemDriverFolder => Path.Combine(BinFolder, "Modems");
        public static string RoutingFolder => Path.Combine(BinFolder, "Routing");
        public static string AlgorithmRuntimeFolder => Path.Combine(BinFolder, "Algorithms");
        public static string ToolsFolder => Path.Combine(BinFolder, "Tools");
        public static string UpgraderFolder => Path.Combine(BinFolder, "Upgrader");
        public static string ValidationFolder => Path.Combine(BinFolder, "Validation");
        public static string SqlScriptsFolder => Path.Combine(BinFolder, "SqlScripts");
        public static string TraceFolder => Path.Combine(BinFolder, "Logs");
        public static string TempFolder => Path.Combine(BinFolder, "Temp");

        /// <summary>Under the web root's bin folder: the layout pages link their images as /bin/Layouts/&lt;layout&gt;/&lt;file&gt; (WebConstants.IMAGES_PATH_LAYOUT_VIEWER).</summary>
        public static string LayoutFolder => Path.Combine(FrontendFolder, "Layouts");
        public static string OfflineSiteFolder => Path.Combine(PlantFolder, "OfflineSites");
        public static string ParameterMapsFolder => Path.Combine(PlantFolder, "ParameterMaps");
        public static string FilteringProfilesFolder => Path.Combine(PlantFolder, "FilteringProfiles");
        public static string ResourceSetTemplateFolder => Path.Combine(PlantFolder, "ResourceSetTemplates");
        public static string TemplateFolder => Path.Combine(PlantFolder, "Templates");
        public static string DalvatoTemplateFolder => Path.Combine(TemplateFolder, "Dalvato");
        public static string ReportTemplateCustomizationFolder => Path.Combine(PlantFolder, "ReportTemplates");
        public static string ReportTemplatePath => Path.Combine(ReportTemplateCustomizationFolder, "ReportTemplate.xml");

        public static string DatabaseFolder => Path.Combine(DataFolder, "Database");
        public static string DatabaseBackupFolder => Path.Combine(DataFolder, "Backup");
        public static string DatabaseReportFolder => Path.Combine(DataFolder, "Reports");
        public static string ReportFolder => Path.Combine(DataFolder, "Prints");

        public static string ScheduledActionsFilePath => Path.Combine(BackendFolder, "ScheduledActions.xml");
        public static string DeviceTemplatesFilePath => Path.Combine(BinFolder, "DeviceTemplates.xml");
        public static string ForcedSettingsFilePath => Path.Combine(BinFolder, "ForcedSettings.xml");
        public static string ForcedSettingsBackupFilePath => Path.Combine(DataFolder, "ForcedSettings.bak");
        public static string ModbusTcpMap => Path.Combine(PlantFolder, "ModbusTcpMap.xml");
        public static string LastMultiWriteReportFilePath => Path.Combine(DataFolder, "LastMultiWriteReport.html");
        /// <summary>In the program's own temporary folder, made when absent (the sender writes the file there).</summary>
        public static string TestEmail10MbAttachment => Path.Combine(GetTempPath(), "TestEmail10MbAttachment.bin");

        public static string UploadTemporaryFolder => Path.Combine(TempFolder, "Upload");
        public static string FileUploadDirectoryBase => Path.Combine(TempFolder, "FileUpload");
        public static string FileUploadDirectoryApplication => Path.Combine(FileUploadDirectoryBase, "Application");
        public static string FileUploadDirectoryDeviceDrivers => Path.Combine(FileUploadDirectoryBase, "DeviceDrivers");
        public static string FileUploadDirectoryTools => Path.Combine(FileUploadDirectoryBase, "Tools");

        /// <summary>The program's own temporary folder, made when absent.</summary>
        public static string GetTempPath()
        {
            Directory.CreateDirectory(TempFolder);
            return TempFolder;
        }

        /// <summary>A new, not yet existing, folder path where an upload is deflated.</summary>
        public static string GetNewUploadDeflatingPath()
        {
            return Path.Combine(UploadTemporaryFolder, "Deflating_" + Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// The same driver file name in the other driver folder: online for an offline driver, offline otherwise.
        /// </summary>
        public static string SwitchDriverPathBetweenOnlineOffline(string driverFilePath)
        {
            string folder = Path.GetFullPath(Path.GetDirectoryName(driverFilePath));
            bool isOffline = string.Equals(folder, Path.GetFullPath(DeviceDriverOfflineFolder), StringComparison.OrdinalIgnoreCase);
            return Path.Combine(isOffline ? DeviceDriverFolder : DeviceDriverOfflineFolder, Path.GetFileName(driverFilePath));
        }

        /// <summary>The program's own dlls and exes (Dalvato.*) in a folder.</summary>
        public static Set<string> GetDalvatoDllAndExe(string folder)
        {
            return new Set<string>(Directory.GetFiles(folder, "Dalvato.*")
                .Where(f => f.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                .Select(Path.GetFileName));
        }
    }
}
