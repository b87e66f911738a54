/*
 * Builds a configuration backup archive and restores configuration from an unpacked archive.
 * CreateBackup stages each part of the configuration as files in BackupFolderPath, then zips
 * everything in that folder into BackupFilePath. Each Backup* step catches and traces its own
 * exceptions, so one failing part does not stop the others or the zip. Restoring takes two calls
 * in order: Unzip extracts RestoreFilePath into RestoreFolderPath and reports which parts are
 * present, then RestoreFromBackup reads that same folder for each part whose flag is set. All
 * calls share these fixed paths under Paths.BackendFolder.
 */
using System.IO;
using System.Linq;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.Trace;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Utils.ZipManager;
using Dalvato.Go.Business;
using Dalvato.Go.Services.DataTransfer;
using Dalvato.Go.Business.Network;

namespace Dalvato.Go.Supervisor
{
    public static class BackupAndRestore
    {
        /// <summary>
        /// Unzip reads the archive from RestoreFilePath and extracts it into RestoreFolderPath, and
        /// RestoreFromBackup reads its files from there; both paths are public.
        /// </summary>
        public static readonly string RestoreFilePath = Path.Combine(Paths.BackendFolder, "Restore.zip");
        public static readonly string RestoreFolderPath = Path.Combine(Paths.BackendFolder, "TempRestore");
        private static readonly string BackupFilePath = Path.Combine(Paths.BackendFolder, "Backup.zip");
        private static readonly string BackupFolderPath = Path.Combine(Paths.BackendFolder, "TempBackup");

        /// <summary>
        /// Returns BackupFilePath even when zipping throws. Depending on where the failure
        /// happened, the file there may be missing or may be left from an earlier run.
        /// </summary>
        public static string CreateBackup()
        {
            Tracer.Trace(TraceLevel.DEVELOPMENT, "[Backup] Create backup has been called.");

            FileSystemHelper.BrandNewFolder(BackupFolderPath);

            // Each step writes into BackupFolderPath under the file or folder name that Unzip
            // later checks for, so renaming one here breaks detection on restore.
            BackupDrivers();
            BackupParameterMaps();
            BackupAlarmCategories();
            BackupDeviceTemplates();
            BackupNetworkNamingSnapshot();
            BackupNetworkNamingRules();
            BackupScheduledActions();
            BackupLayoutPages();
            BackupForcedSettings();

            Tracer.Trace(TraceLevel.DEVELOPMENT, "[Backup] Create backup is starting to make the ZIP file.");
            try
            {
                FileSystemHelper.RemoveHiddenFiles(BackupFolderPath);
                // AllDirectories includes the Drivers, Layouts and ParameterMaps subfolders that
                // the steps above create.
                var files = Directory.GetFiles(BackupFolderPath, "*.*", SearchOption.AllDirectories);
                FileSystemHelper.SafeDelete(BackupFilePath);
                var zipManager = new ZipManager();
                zipManager.ZipFiles(BackupFilePath, files, 9, BackupFolderPath);
                Tracer.Trace(TraceLevel.PROD, "[Backup] Create backup has created a ZIP file at " + BackupFilePath + ".");
            }
            catch (System.Exception e)
            {
                Tracer.Trace(TraceLevel.ERROR, "[Backup] Generation of the ZIP file filed.", e);
            }

            return BackupFilePath;
        }

        /// <summary>
        /// Timeframes, business actions and alarm categories are serialized together as one export
        /// object. Restore hands the resulting AlarmCategories.xml whole to
        /// ReplaceAlarmCategoryFramework.
        /// </summary>
        private static void BackupAlarmCategories()
        {
            try
            {
                // Backup of alarms, time intervals and actions using C# serialization
                var alarmCategoriesExport = Business.Alarms.DataModel.AlarmCategoriesExport.Create(TheSupervisor.Instance.Timeframes, TheSupervisor.Instance.BusinessActions, TheSupervisor.Instance.AlarmCategories);
                string xml = GenericSerializerXml.Serialize(alarmCategoriesExport);
                File.WriteAllText(Path.Combine(BackupFolderPath, "AlarmCategories.xml"), xml);
                Tracer.Trace(TraceLevel.DEVELOPMENT, "[Backup] Backup of alarm categories, actions and time intervals done.");
            }
            catch (System.Exception e)
            {
                Tracer.Trace(TraceLevel.ERROR, "[Backup] Error while serializing alarm categories, actions and time intervals.", e);
            }
        }

        private static void BackupDeviceTemplates()
        {
            try
            {
                // With no templates file, nothing is written, and Unzip then reports
                // DeviceTemplates as false for this archive.
                if (File.Exists(Paths.DeviceTemplatesFilePath))
                {
                    string deviceTemplatesFilePath = Path.Combine(BackupFolderPath, "DeviceTemplates.xml");
                    File.Copy(Paths.DeviceTemplatesFilePath, deviceTemplatesFilePath, true);
                    Tracer.Trace(TraceLevel.DEVELOPMENT, "[Backup] Backup of device template file done.");
                }
                else
                {
                    Tracer.Trace(TraceLevel.DEVELOPMENT, "[Backup] No device template file to backup.");
                }
            }
            catch (System.Exception e)
            {
                Tracer.Trace(TraceLevel.ERROR, "[Backup] Error while copying device template file.", e);
            }
        }

        /// <summary>
        /// Copies only files that GetDriverFileInfo reports as both a driver and in use; other
        /// files in the driver folder are skipped. The Drivers subfolder is created even when
        /// nothing is copied. Restore uploads only *.bin files from it, so a copied driver with any
        /// other extension is not restored.
        /// </summary>
        private static void BackupDrivers()
        {
            int numDrivers = 0;
            try
            {
                string driversFolderPath = Path.Combine(BackupFolderPath, "Drivers");
                FileSystemHelper.BrandNewFolder(driversFolderPath);
                if (Directory.Exists(Paths.DeviceDriverFolder))
                {
                    foreach (string driverFile in Directory.GetFiles(Paths.DeviceDriverFolder))
                    {
                        IDriverFileInfo driverInfo = TheSupervisor.GetDriverFileInfo(driverFile);
                        if (driverInfo.IsItADriver && driverInfo.IsItInUse)
                        {
                            string backupFileName = Path.Combine(driversFolderPath, Path.GetFileName(driverFile));
                            File.Copy(driverFile, backupFileName, true);
                            // Counted only to choose the trace message below.
                            numDrivers = numDrivers + 1;
                        }
                    }
                }
                if (numDrivers > 0)
                {
                    Tracer.Trace(TraceLevel.DEVELOPMENT, "[Backup] Backup of the " + numDrivers.ToString() + " drivers in use done.");
                }
                else
                {
                    Tracer.Trace(TraceLevel.DEVELOPMENT, "[Backup] No driver in use to backup.");
                }
            }
            catch (System.Exception e)
            {
                Tracer.Trace(TraceLevel.ERROR, "[Backup] Error while copying drivers.", e);
            }
        }

        /// <summary>
        /// Writes one "Key: SerializedValue" line for each setting in GenericSettings.ToBackup,
        /// sorted by key so the same settings always produce the same file. Restore copies this
        /// file unchanged to Paths.ForcedSettingsFilePath.
        /// </summary>
        private static void BackupForcedSettings()
        {
            try
            {
                using (var writer = new StreamWriter(Path.Combine(BackupFolderPath, "ForcedSettings.txt")))
                {
                    foreach (var setting in GenericSettings.ToBackup.OrderBy(s => s.Key))
                    {
                        writer.WriteLine(setting.Key + ": " + setting.SerializedValue);
                    }
                    writer.Flush();
                    writer.Close();
                }
                Tracer.Trace(TraceLevel.DEVELOPMENT, "[Backup] Generation of the forced settings file done.");
            }
            catch (System.Exception e)
            {
                Tracer.Trace(TraceLevel.ERROR, "[Backup] Error while generating the forced settings file.", e);
            }
        }

        /// <summary>
        /// Layouts are backed up only when the live layout folder holds at least one .xml file. In
        /// that case the whole folder is passed to CopyOrMoveAll, not just the .xml files.
        /// </summary>
        private static void BackupLayoutPages()
        {
            try
            {
                string layoutFolder = Paths.LayoutFolder;
                // Ensuring the folder exists first keeps Directory.GetFiles from throwing
                // DirectoryNotFoundException when no layout has been saved yet.
                FileSystemHelper.EnsureExists(layoutFolder);
                var files = Directory.GetFiles(layoutFolder, "*.xml");
                if (files.Length > 0)
                {
                    var desiredPath = Path.Combine(BackupFolderPath, "Layouts");
                    FileSystemHelper.BrandNewFolder(desiredPath);
                    FileSystemHelper.CopyOrMoveAll(layoutFolder, desiredPath, false);
                    Tracer.Trace(TraceLevel.DEVELOPMENT, "[Backup] Backup of layout pages done.");
                }
                else
                {
                    Tracer.Trace(TraceLevel.DEVELOPMENT, "[Backup] No layout pages to backup.");
                }
            }
            catch (System.Exception e)
            {
                Tracer.Trace(TraceLevel.ERROR, "[Backup] Error while copying the layout pages.", e);
            }
        }

        /// <summary>
        /// The source is the last naming file kept in the backend folder, stored in the archive
        /// under the name NetworkNamingRules.xml. It is copied only when LoadTemplate returns a
        /// template, so a file that is missing or does not load is left out.
        /// </summary>
        private static void BackupNetworkNamingRules()
        {
            try
            {
                var src = Path.Combine(Paths.BackendFolder, "NetworkNamingSnapshotOrRules.last.xml");
                if (NetworkNamingRulesExport.LoadTemplate(src) != null)
                {
                    File.Copy(src, Path.Combine(BackupFolderPath, "NetworkNamingRules.xml"), true);
                    Tracer.Trace(TraceLevel.DEVELOPMENT, "[Backup] Backup of network naming rules file done.");
                }
                else
                {
                    Tracer.Trace(TraceLevel.DEVELOPMENT, "[Backup] No network naming rules file to backup.");
                }
            }
            catch (System.Exception e)
            {
                Tracer.Trace(TraceLevel.ERROR, "[Backup] Error while copying the network naming rules backup file.", e);
            }
        }
        /// <summary>
        /// Unlike the naming rules, the snapshot is not copied from an existing file. It is written
        /// fresh from the current hierarchy, formatted with the system language culture.
        /// </summary>
        private static void BackupNetworkNamingSnapshot()
        {
            try
            {
                var snapshotFile = Path.Combine(BackupFolderPath, "NetworkNamingSnapshot.xml");
                XmlUserDataApplier.WriteSnapshot(TheSupervisor.Instance.GetCurrentHierarchy(), snapshotFile, GenericSettings.SystemLanguage.Culture);
                Tracer.Trace(TraceLevel.DEVELOPMENT, "[Backup] Backup of network naming snapshot file done.");
            }
            catch (System.Exception e)
            {
                Tracer.Trace(TraceLevel.ERROR, "[Backup] Error while creating the network naming snapshot backup file.", e);
            }
        }

        /// <summary>
        /// Copies a map only if some scheduled parameter writing has a non-null Map with exactly
        /// that file name. For example, if the folder holds a.csv and b.csv and only one writing
        /// references a.csv, then numMaps ends at 1 and b.csv is not copied.
        /// </summary>
        private static void BackupParameterMaps()
        {
            try
            {
                int numMaps = 0;
                string parameterMapsFolderPath = Path.Combine(BackupFolderPath, "ParameterMaps");
                FileSystemHelper.BrandNewFolder(parameterMapsFolderPath);
                if (Directory.Exists(Paths.ParameterMapsFolder))
                {
                    foreach (string parameterMapFile in Directory.GetFiles(Paths.ParameterMapsFolder))
                    {
                        string mapName = Path.GetFileName(parameterMapFile);
                        if (ScheduledActions.Configuration.ParameterWritings.Any(p => p.Parameters.Map != null && p.Parameters.Map.FileName == mapName))
                        {
                            string backupFileName = Path.Combine(parameterMapsFolderPath, mapName);
                            File.Copy(parameterMapFile, backupFileName, true);
                            numMaps = numMaps + 1;
                        }
                    }
                }
                if (numMaps > 0)
                {
                    Tracer.Trace(TraceLevel.DEVELOPMENT, "[Backup] Backup of the " + numMaps.ToString() + " parameter maps in use done.");
                }
                else
                {
                    Tracer.Trace(TraceLevel.DEVELOPMENT, "[Backup] No parameter maps in use to backup.");
                }
            }
            catch (System.Exception e)
            {
                Tracer.Trace(TraceLevel.ERROR, "[Backup] Error while copying parameter maps.", e);
            }
        }

        /// <summary>
        /// Restore copies this file back only as part of the ScheduledActions branch, which is also
        /// the only place the parameter maps are restored.
        /// </summary>
        private static void BackupScheduledActions()
        {
            try
            {
                if (File.Exists(Paths.ScheduledActionsFilePath))
                {
                    string scheduledActionsFilePath = Path.Combine(BackupFolderPath, "ScheduledActions.xml");
                    File.Copy(Paths.ScheduledActionsFilePath, scheduledActionsFilePath, true);
                    Tracer.Trace(TraceLevel.DEVELOPMENT, "[Backup] Backup of scheduled actions file done.");
                }
                else
                {
                    Tracer.Trace(TraceLevel.DEVELOPMENT, "[Backup] No scheduled actions file to backup.");
                }
            }
            catch (System.Exception e)
            {
                Tracer.Trace(TraceLevel.ERROR, "[Backup] Error while copying the scheduled actions file.", e);
            }
        }

        /// <summary>
        /// Applies each part whose flag is set, reading from RestoreFolderPath, so Unzip must have
        /// run first. A null settings, such as the one Unzip returns when extraction fails,
        /// restores nothing and returns false. The return value is true only when
        /// ForcedSettings.txt was copied; every other part takes effect here and does not affect
        /// it. No exception is caught, so a failure stops the remaining parts and reaches the
        /// caller.
        /// </summary>
        public static bool RestoreFromBackup(RestoreSettings settings)
        {
            if (settings == null)
            {
                return false;
            }
            bool confIsRestored = false;
            if (settings.AlarmConfiguration)
            {
                TheSupervisor.Instance.ReplaceAlarmCategoryFramework(Path.Combine(RestoreFolderPath, "AlarmCategories.xml"));
            }
            if (settings.DeviceDrivers)
            {
                // The upload directory is reset before each *.bin is uploaded. Directory.GetFiles
                // throws if the Drivers folder is absent, which a DeviceDrivers flag set by Unzip
                // rules out.
                FileSystemHelper.BrandNewFolder(Paths.FileUploadDirectoryDeviceDrivers);
                foreach (string driverFile in Directory.GetFiles(Path.Combine(RestoreFolderPath, "Drivers"), "*.bin"))
                {
                    TheSupervisor.Instance.Lean.DriverUpload(driverFile, true);
                }
            }
            if (settings.LayoutPages)
            {
                string desiredPath = Paths.LayoutFolder;
                string backupPath = Path.Combine(RestoreFolderPath, "Layouts");
                if (Directory.Exists(backupPath))
                {
                    FileSystemHelper.EnsureExists(desiredPath);
                    // Existing layouts are replaced only when the backup holds at least one .xml
                    // file. RefreshLayout is set either way.
                    if (Directory.GetFiles(backupPath, "*.xml").Length != 0)
                    {
                        FileSystemHelper.BrandNewFolder(desiredPath);
                        FileSystemHelper.CopyOrMoveAll(backupPath, desiredPath, false);
                    }
                }
                TheSupervisor.Instance.RefreshLayout = true;
            }
            if (settings.DeviceTemplates)
            {
                string deviceTemplatesFilePath = Path.Combine(RestoreFolderPath, "DeviceTemplates.xml");
                if (File.Exists(deviceTemplatesFilePath))
                {
                    File.Copy(deviceTemplatesFilePath, Paths.DeviceTemplatesFilePath, true);
                }
            }
            if (settings.GenericSettings)
            {
                string forcedSettingsFilePath = Path.Combine(RestoreFolderPath, "ForcedSettings.txt");
                if (File.Exists(forcedSettingsFilePath))
                {
                    File.Copy(forcedSettingsFilePath, Paths.ForcedSettingsFilePath, true);
                    // Forced settings are copied to their file but not applied here; the true
                    // result tells the caller that this happened.
                    confIsRestored = true;
                }
            }
            if (settings.NetworkNamingRules)
            {
                var naming = Path.Combine(RestoreFolderPath, "NetworkNamingRules.xml");
                if (File.Exists(naming))
                {
                    // Naming rules are applied through ApplyUserDataFromFile with default
                    // templating options.
                    TheSupervisor.Instance.ApplyUserDataFromFile(naming, NetworkTemplatingOptions.Default);
                }
            }
            if (settings.NetworkNamingSnapshot)
            {
                // The copy destination is a relative path, so it resolves against the process's
                // current directory and not the backend folder. When both naming flags are set,
                // the snapshot is applied after the rules.
                var naming = Path.Combine(RestoreFolderPath, "NetworkNamingSnapshot.xml");
                if (File.Exists(naming))
                {
                    // Snapshots shall be taken as the last infered ones
                    File.Copy(naming, "NetworkNamingSnapshot.xml", true);
                    TheSupervisor.Instance.ApplyUserDataFromFile(naming, NetworkTemplatingOptions.Default);
                }
            }
            if (settings.ScheduledActions)
            {
                string scheduledActionsFilePath = Path.Combine(RestoreFolderPath, "ScheduledActions.xml");
                if (File.Exists(scheduledActionsFilePath))
                {
                    File.Copy(scheduledActionsFilePath, Paths.ScheduledActionsFilePath, true);
                    // Maps from the backup overwrite live files with the same name, and other maps
                    // already in the folder are kept. The maps are copied only when
                    // ScheduledActions.xml exists in the backup.
                    string desiredPath = Paths.ParameterMapsFolder;
                    string backupPath = Path.Combine(RestoreFolderPath, "ParameterMaps");
                    if (Directory.Exists(backupPath))
                    {
                        FileSystemHelper.EnsureExists(desiredPath);
                        foreach (string parameterMapFile in Directory.GetFiles(backupPath))
                        {
                            File.Copy(parameterMapFile, Path.Combine(desiredPath, Path.GetFileName(parameterMapFile)), true);
                        }
                    }
                    // Reloading runs only after both the scheduled actions file and its maps are
                    // in place, so the reloaded configuration can find the maps it references.
                    ScheduledActions.ReloadConfiguration();
                }
            }
            return confIsRestored;
        }

        /// <summary>
        /// Starts from RestoreFolderPath and reports which parts the archive contains, based only
        /// on whether the expected files are present. Without an archive, it returns a
        /// RestoreSettings with none of these flags assigned. A failed extraction returns null.
        /// </summary>
        public static RestoreSettings Unzip()
        {
            FileSystemHelper.BrandNewFolder(RestoreFolderPath);
            if (!File.Exists(RestoreFilePath))
            {
                return new RestoreSettings();
            }
            var zipManager = new ZipManager();
            if (!zipManager.UnZipFile(RestoreFilePath, RestoreFolderPath))
            {
                return null;
            }
            // A directory flag needs at least one matching file, not just the folder. The Drivers
            // folder needs a .bin file and the Layouts folder needs an .xml file, matching the
            // filters RestoreFromBackup uses.
            var driversDirectory = new DirectoryInfo(Path.Combine(RestoreFolderPath, "Drivers"));
            var layoutsDirectory = new DirectoryInfo(Path.Combine(RestoreFolderPath, "Layouts"));
            return new RestoreSettings
            {
                AlarmConfiguration = File.Exists(Path.Combine(RestoreFolderPath, "AlarmCategories.xml")),
                DeviceTemplates = File.Exists(Path.Combine(RestoreFolderPath, "DeviceTemplates.xml")),
                GenericSettings = File.Exists(Path.Combine(RestoreFolderPath, "ForcedSettings.txt")),
                NetworkNamingRules = File.Exists(Path.Combine(RestoreFolderPath, "NetworkNamingRules.xml")),
                NetworkNamingSnapshot = File.Exists(Path.Combine(RestoreFolderPath, "NetworkNamingSnapshot.xml")),
                ScheduledActions = File.Exists(Path.Combine(RestoreFolderPath, "ScheduledActions.xml")),
                DeviceDrivers = driversDirectory.Exists && driversDirectory.GetFiles("*.bin").Length != 0,
                LayoutPages = layoutsDirectory.Exists && layoutsDirectory.GetFiles("*.xml").Length != 0
            };
        }
    }
}
