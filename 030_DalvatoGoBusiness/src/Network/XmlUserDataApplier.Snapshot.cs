using Dalvato.Go.Business.Network.Descriptors;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using System;
using System.Globalization;
using System.IO;

namespace Dalvato.Go.Business.Network
{
  /// <summary>
  /// The snapshot-writing half of XmlUserDataApplier.cs, the copy built while that file stays out
  /// (its ApplyFromFile reads naming-rules files and an older snapshot format whose types stand
  /// nowhere). The members are those of XmlUserDataApplier.cs, as written there.
  /// </summary>
  public static class XmlUserDataApplier
  {
    private const string AUTOMATIC_BACKUP_SNAPSHOT_FILE_NAME = "AutomaticBackupNetworkNamingSnapshot.xml";
    private const string AUTOMATIC_BACKUP_SNAPSHOT_FORMAT_INFOS = "AutomaticBackupNetworkNamingSnapshot_{0}.xml";
    private const int AUTOMATIC_BACKUP_SNAPSHOT_HISTORY = 5;

    private static readonly object WritingLock = new object();

    private static string AutomaticBackupSnapshotPath => Path.Combine(Paths.BackendFolder, AUTOMATIC_BACKUP_SNAPSHOT_FILE_NAME);

    /// <summary>
    /// Writes the automatic snapshot, then copies it over the oldest of the rotating history files.
    /// </summary>
    public static void WriteAutomaticSnapshot(IGeneralHierarchy hierarchy)
    {
      lock (WritingLock)
      {
        var saveSnapshot = WriteSnapshot(hierarchy, AutomaticBackupSnapshotPath, GenericSettings.SystemLanguage.Culture);

        var mostRecentTime = DateTime.MinValue;
        var mostRecentFileIndex = -1;
        for (var i = 0; i < AUTOMATIC_BACKUP_SNAPSHOT_HISTORY; i++)
        {
          var fileName = Path.Combine(Paths.BackendFolder, String.Format(AUTOMATIC_BACKUP_SNAPSHOT_FORMAT_INFOS, i));
          if (File.Exists(fileName))
          {
            var lastWriteTime = File.GetLastWriteTime(fileName);
            if (lastWriteTime <= mostRecentTime)
              continue;

            mostRecentTime = lastWriteTime;
            mostRecentFileIndex = i;
          }
        }

        var targetFile = Path.Combine(Paths.BackendFolder, String.Format(AUTOMATIC_BACKUP_SNAPSHOT_FORMAT_INFOS, (mostRecentFileIndex + 1) % AUTOMATIC_BACKUP_SNAPSHOT_HISTORY));
        FileSystemHelper.SafeDelete(targetFile, false);
        File.WriteAllText(targetFile, saveSnapshot);
      }
    }

    /// <summary>
    /// Writes a snapshot file and gives back its text.
    /// </summary>
    public static string WriteSnapshot(IGeneralHierarchy hierarchy, string filePath, CultureInfo culture)
    {
      lock (WritingLock)
      {
        return SiteDescriptor.Generate(hierarchy, culture, true, GenericSettings.NamingSnapshotExportParameters).SaveToFile(filePath);
      }
    }
  }
}
