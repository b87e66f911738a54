using Dalvato.Go.Business.Network.Descriptors;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Delegates;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Dalvato.Go.Business.Network
{
  /// <summary>
  /// Provides methods to apply user data from a previously exported descriptor file
  /// or to write a snapshot of the user data currently present in the hierarchy to an XML file.
  /// </summary>
  public static class XmlUserDataApplier
  {
    /// <summary>
    /// The live automatic snapshot is written here first, and its contents are then copied into one
    /// of the rotating history files.
    /// </summary>
    private const string AUTOMATIC_BACKUP_SNAPSHOT_FILE_NAME = "AutomaticBackupNetworkNamingSnapshot.xml";
    private const string AUTOMATIC_BACKUP_SNAPSHOT_FORMAT_INFOS = "AutomaticBackupNetworkNamingSnapshot_{0}.xml";
    private const int AUTOMATIC_BACKUP_SNAPSHOT_HISTORY = 5;

    /// <summary>
    /// Used to apply the contents of a descriptor file over an already existing hierarchy.
    /// Calls one of the static Apply() methods on the XML file to see whether it's valid or not.
    /// The first valid one to be applied returns the result unless no method was successful in which case
    /// an error is returned.
    /// </summary>
    /// <param name="filePath">The file to get the descriptor from.</param>
    /// <param name="hierarchy">The hierarchy.</param>
    /// <param name="options">The options.</param>
    /// <returns>
    /// An ActionResult describing the result of the operation.
    /// </returns>
    public static ActionResult ApplyFromFile(string filePath, IGeneralHierarchy hierarchy, NetworkTemplatingOptions options)
    {
      // The loaders are tried in order: site descriptor, naming rules, then naming snapshot. The
      // first one that returns non-null decides the result, so a file that parses as an earlier
      // format never reaches the later ones.
      SiteDescriptor siteDescriptor = SiteDescriptor.LoadFromFile(filePath);
      if (siteDescriptor != null)
        return ApplyDescriptor(siteDescriptor, hierarchy, options) ? ActionResult.Success(DictionaryConstants.CONFIGURATION_SUCCESSFULLY_LOADED) : ActionResult.Warning(DictionaryConstants.CONFIGURATION_CONTAINS_NO_MEANINGFUL_INFORMATION);

      NetworkNamingRulesExport templateRules = NetworkNamingRulesExport.LoadTemplate(filePath);
      if (templateRules != null)
      {
        // A rules file with no controller template loaded but would change nothing, so it is
        // reported as an error rather than applied.
        if (templateRules.ControllerTemplates.Count != 0)
        {
          templateRules.ApplyTo(hierarchy, options);
          return ActionResult.Success(DictionaryConstants.NETWORK_NAMING_RULES_FILE_HAS_BEEN_APPLIED_CORRECTLY);
        }
        else
          return ActionResult.Error(DictionaryConstants.NETWORK_NAMING_RULES_CONTAIN_NO_CONTROLLER_TEMPLATE);
      }

      NetworkNamingSnapshotNetwork networkSnapshot = NetworkNamingSnapshotNetwork.LoadTemplate(filePath);
      if (networkSnapshot != null)
      {
        if (Apply(networkSnapshot, hierarchy))
          return ActionResult.Success(DictionaryConstants.NETWORK_NAMING_FILE_HAS_BEEN_APPLIED_CORRECTLY);
        else
          return ActionResult.Error(DictionaryConstants.SNAPHSOT_CONTAINS_NO_DEVICE);
      }

      // The message is built lazily per culture, so the file name is formatted into whichever
      // language the caller later asks for.
      return ActionResult.Error(new Translator(delegate(CultureInfo culture)
      {
        var entry = DictionaryConstants.UPLOADED_X_IS_NOT_WELL_FORMED_OR_VIOLATES_EXPECTED_SCHEMA;
        return string.Format(entry[culture], Path.GetFileName(filePath));
      }));
    }

    /// <summary>
    /// This lock is shared by WriteAutomaticSnapshot and WriteSnapshot. The automatic path takes it
    /// again inside WriteSnapshot, so PadLock must allow re-entry by the same thread.
    /// </summary>
    private static readonly object WritingLock = new object();

    private static string AutomaticBackupSnapshotPath
    {
      get
      {
        return Path.Combine(Paths.BackendFolder, AUTOMATIC_BACKUP_SNAPSHOT_FILE_NAME);
      }
    }

    /// <summary>
    /// Writes the automatic snapshot.
    /// </summary>
    /// <param name="hierarchy">The hierarchy.</param>
    public static void WriteAutomaticSnapshot(IGeneralHierarchy hierarchy)
    {
      // The lock covers the whole rotation so that two concurrent backups cannot pick the same
      // history slot.
      using (new PadLock(WritingLock))
      {
        var saveSnapshot = WriteSnapshot(hierarchy, AutomaticBackupSnapshotPath, GenericSettings.SystemLanguage.Culture);

        // get the most recent version of all AUTOMATIC_BACKUP_SNAPSHOT_HISTORY files
        // assign the next version to the current snapshot
        var mostRecentTime = DateTime.MinValue;
        // A value of -1 means no history file exists yet, so (-1 + 1) % 5 selects slot 0.
        var mostRecentFileIndex = -1;
        for(var i = 0; i < AUTOMATIC_BACKUP_SNAPSHOT_HISTORY; i++)
        {
          var fileName = Path.Combine(Paths.BackendFolder, String.Format(AUTOMATIC_BACKUP_SNAPSHOT_FORMAT_INFOS, i));
          if (File.Exists(fileName))
          {
            var lastWriteTime = File.GetLastWriteTime(fileName);
            // Only a strictly newer time replaces the candidate, so ties keep the lower index.
            if (lastWriteTime <= mostRecentTime)
              continue;

            mostRecentTime = lastWriteTime;
            mostRecentFileIndex = i;
          }
        }

        // The slot after the newest one is overwritten, which is the oldest in the ring. For
        // example, if slot 4 is the newest, (4 + 1) % 5 gives slot 0.
        var targetFile = Path.Combine(Paths.BackendFolder, String.Format(AUTOMATIC_BACKUP_SNAPSHOT_FORMAT_INFOS, (mostRecentFileIndex + 1) % AUTOMATIC_BACKUP_SNAPSHOT_HISTORY));
        FileSystemHelper.SafeDelete(targetFile, false);
        File.WriteAllText(targetFile, saveSnapshot);
      }
    }

    /// <summary>
    /// Writes a snapshot file.
    /// </summary>
    /// <param name="hierarchy">Source hierarchy.</param>
    /// <param name="filePath">Target file path.</param>
    /// <param name="culture">Selected culture.</param>
    public static string WriteSnapshot(IGeneralHierarchy hierarchy, string filePath, CultureInfo culture)
    {
      using (new PadLock(WritingLock))
      {
        return GetDescriptor(hierarchy, culture).SaveToFile(filePath);
      }
    }

    /// <summary>
    /// Applies the naming snapshot over the given hierarchy.
    /// </summary>
    /// <param name="networkSnapshot">The network snapshot.</param>
    /// <param name="hierarchy">The hierarchy.</param>
    /// <returns>
    /// True if the snapshot contains at least one device.
    /// False otherwise.
    /// </returns>
    private static bool Apply(NetworkNamingSnapshotNetwork networkSnapshot, IGeneralHierarchy hierarchy)
    {
      // A null or empty snapshot counts as "no device" and leaves the hierarchy untouched.
      if (networkSnapshot == null || networkSnapshot.Devices == null)
        return false;

      if (networkSnapshot.Devices.Count == 0)
        return false;

      foreach (NetworkNamingSnapshotDevice deviceSnapshot in networkSnapshot.Devices)
      {
        DeviceId deviceId;
        // Entries whose address does not parse are skipped silently and still allow a true return.
        if (DeviceId.TryParse(deviceSnapshot.Address, out deviceId))
        {
          // Every network is searched, so the same device id found in several networks is renamed
          // in each of them.
          foreach (var network in hierarchy.Networks)
          {
            var device = network.Devices.FirstOrDefault(d => d.Coordinates.DeviceId == deviceId);
            if (device != null)
              ApplyDevice(deviceSnapshot, device);
          }
        }
      }

      // This returns true even when no device matched, because it only reports that the snapshot
      // had devices.
      return true;
    }

    /// <summary>
    /// Applies the descriptor to the given hierarchy by matching addresses
    /// and overwriting the device/resource coordinates if they don't match
    /// </summary>
    /// <param name="siteDescriptor">The site.</param>
    /// <param name="hierarchy">The target hierarchy.</param>
    /// <param name="options">The options.</param>
    /// <returns>
    /// True if any element in the hierarchy has been changed by the descriptor.
    /// False otherwise.
    /// </returns>
    private static bool ApplyDescriptor(SiteDescriptor siteDescriptor, IGeneralHierarchy hierarchy, NetworkTemplatingOptions options)
    {
      var changed = false;

      foreach (var interfaceDescriptor in siteDescriptor.Interfaces)
      {
        InterfaceCoordinates coordinates;
        // Interfaces that cannot be matched by coordinates, or by name when that is allowed, are
        // skipped together with all their devices.
        if (InferInterfaceCoordinates(interfaceDescriptor, hierarchy, options.MatchInterfaceName, out coordinates))
          foreach (var deviceDescriptor in interfaceDescriptor.Devices)
          {
            var device = hierarchy.LogicalSpace[coordinates + deviceDescriptor.Address];
            if (device != null)
            {
              #region Device and interface
              // The change flag is computed before each assignment, because afterwards the old
              // value is gone.
              changed |= !String.Equals(device.LongAlias, deviceDescriptor.Alias);
              device.LongAlias = deviceDescriptor.Alias;

              // The short alias is only touched on devices that use one, so a descriptor's short
              // alias is ignored elsewhere.
              if (device.UsesShortAlias)
              {
                changed |= !String.Equals(device.ShortAlias, deviceDescriptor.ShortAlias);
                device.ShortAlias = deviceDescriptor.ShortAlias;
              }

              // Online state is only changed when the options permit network changes.
              if (options.AllowNetworkChanges)
              {
                var previousState = device.IsOnline;
                device.IsOnline = deviceDescriptor.IsOnline;
                changed |= (device.IsOnline != previousState);
              }
              #endregion

              #region Resources
              foreach (var resourceDescriptor in deviceDescriptor.Resources)
              {
                var resource = hierarchy.LogicalSpace[device.Coordinates + resourceDescriptor.Id];
                if (resource != null)
                {
                  // A missing delay in the descriptor falls back to the default alarm delay, so
                  // the current delay is compared against that default rather than left as it is.
                  var newAlarmDelay = resourceDescriptor.AlarmDelay ?? GenericSettings.DefaultAlarmDelay;
                  changed |= !Object.Equals(resource.ComputedAlarmDelay.TotalMinutes(GenericSettings.DefaultAlarmDelay), newAlarmDelay);
                  changed |= !String.Equals(resource.LongAlias, resourceDescriptor.Alias);
                  resource.LongAlias = resourceDescriptor.Alias;

                  if (resource.UsesShortAlias)
                  {
                    changed |= !String.Equals(resource.ShortAlias, resourceDescriptor.ShortAlias);
                    resource.ShortAlias = resourceDescriptor.ShortAlias;
                  }

                  resource.ComputedAlarmDelay = TimeSpan.FromMinutes(newAlarmDelay);
                  // Color and thresholds are always overwritten but never set the changed flag, so
                  // a descriptor that differs only in these still returns false.
                  resource.Color = resourceDescriptor.Color;
                  resource.ThresholdHigh = resourceDescriptor.HighThreshold;
                  resource.ThresholdLow = resourceDescriptor.LowThreshold;

                  if (options.AllowNetworkChanges)
                  {
                    var previousState = resource.IsOnline;
                    resource.IsOnline = resourceDescriptor.IsOnline;
                    changed |= (resource.IsOnline != previousState);
                  }
                }
              }
              #endregion
            }
          }
      }

      return changed;
    }

    private static void ApplyDevice(NetworkNamingSnapshotDevice deviceSnapshot, IGeneralDevice device)
    {
      // Empty or null snapshot fields mean "keep current value", unlike ApplyDescriptor, which
      // overwrites.
      if (!String.IsNullOrEmpty(deviceSnapshot.LongName))
        device.LongAlias = deviceSnapshot.LongName;

      if (!String.IsNullOrEmpty(deviceSnapshot.ShortName) && device.UsesShortAlias)
        device.ShortAlias = deviceSnapshot.ShortName;

      foreach(var resourceSnapshot in deviceSnapshot.Resources)
      {
        ResourceId resourceId;
        if (ResourceId.TryParse(resourceSnapshot.Code, out resourceId))
        {
          var resource = device.Resources.FirstOrDefault(r => r.Coordinates.ResourceId == resourceId);
          if (resource != null)
            ApplyResource(resourceSnapshot, resource);
        }
      }
    }

    private static void ApplyResource(NetworkNamingSnapshotResource snapshotResource, IGeneralResource resource)
    {
      if (!String.IsNullOrEmpty(snapshotResource.LongName))
        resource.LongAlias = snapshotResource.LongName;

      if (!String.IsNullOrEmpty(snapshotResource.ShortName) && resource.UsesShortAlias)
        resource.ShortAlias = snapshotResource.ShortName;
      
      if (!String.IsNullOrEmpty(snapshotResource.Color))
        resource.Color = snapshotResource.Color;

      // Thresholds are parsed with the invariant culture, so a snapshot written with a comma
      // decimal separator is not read as intended.
      if (!String.IsNullOrEmpty(snapshotResource.LowThreshold))
        resource.ThresholdLow = snapshotResource.LowThreshold.TryParse<decimal>(CultureInfo.InvariantCulture);

      if (!String.IsNullOrEmpty(snapshotResource.HighThreshold))
        resource.ThresholdHigh = snapshotResource.HighThreshold.TryParse<decimal>(CultureInfo.InvariantCulture);

      if (!String.IsNullOrEmpty(snapshotResource.AlarmDelay))
      {
        // Text that does not parse falls back to the default delay value. The result is then
        // clamped to the allowed minimum and maximum before it becomes minutes.
        var alarmDelay = snapshotResource.AlarmDelay.TryParse<int>(GenericSettings.DefaultAlarmDelay.Value, CultureInfo.InvariantCulture);
        resource.ComputedAlarmDelay = TimeSpan.FromMinutes(alarmDelay.Between(GenericSettings.DefaultAlarmDelay.Minimum, GenericSettings.DefaultAlarmDelay.Maximum));
      }
    }

    /// <summary>
    /// Gets the hierarchy's naming snapshot descriptor.
    /// </summary>
    /// <param name="hierarchy">The hierarchy.</param>
    /// <param name="culture">The culture used to generate the descriptor.</param>
    /// <returns>
    /// The descriptor.
    /// </returns>
    public static SiteDescriptor GetDescriptor(IGeneralHierarchy hierarchy, CultureInfo culture)
    {
      return SiteDescriptor.Generate(hierarchy, culture, true, GenericSettings.NamingSnapshotExportParameters);
    }

    /// <summary>
    /// Infers the interface coordinates.
    /// </summary>
    /// <param name="interfaceDescriptor">The interface descriptor.</param>
    /// <param name="hierarchy">The hierarchy.</param>
    /// <param name="fallbackByName">If true, a match will be attempted by using the interface name instead of the coordinates.</param>
    /// <param name="coordinates">The output coordinates.</param>
    /// <returns>
    /// True if matching interface exists in the hierarchy.
    /// False otherwise.
    /// </returns>
    private static bool InferInterfaceCoordinates(InterfaceDescriptor interfaceDescriptor, IGeneralHierarchy hierarchy, bool fallbackByName, out InterfaceCoordinates coordinates)
    {
      // The out value stays null whenever the method returns false.
      coordinates = null;

      var interfaceNetwork = hierarchy.LogicalSpace[interfaceDescriptor.Id];
      if (interfaceNetwork != null)
      {
        coordinates = interfaceDescriptor.Id; // Coordinates match
        return true;
      }
      else if (fallbackByName)
      {
        // When several interfaces share a name, the first one found is used.
        var networkByName = hierarchy.LogicalSpace.Interfaces.FirstOrDefault(i => i.Name == interfaceDescriptor.Name);
        if (networkByName != null)
        {
          coordinates = networkByName.Coordinates; // Names match
          return true;
        }
      }

      return false;
    }
  }
}
