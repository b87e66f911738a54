/*
 * Acts as the process-wide persistence entry point. On first access it reads an XML settings file
 * from the application folder, loads a provider assembly by reflection and sends each persistence
 * call to one of three late-bound targets: general, alarm or lean. Initialize runs the start-up
 * path: read the file, rewrite it with the default assembly if reading fails, register the
 * provider, and fall back to a side-effect-free dummy if registration fails. It then asks the
 * provider to move the archive data source and saves the resulting location. StartManager can
 * still swap in the dummy when prerequisites fail, and then starts a file-system-based lean
 * manager that also handles template, Reset and Startup calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using Dalvato.Go.Alarms;
using Dalvato.Go.Alarms.Persistence;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Alarms.Timeframes;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Lean;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Business.Users;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Exceptions;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Persistence.Manager.Lean;
using Dalvato.Go.Trace;
using CommonEnums = Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Persistence.Manager
{
    /// <summary>
    /// GO-18782: Initialization is governed by a late-bound, 'self-contained' scheme.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The concrete persistence provider is loaded by reflection from the assembly named 
    /// in the persistence configuration file (<see cref="ConfigurationFilename"/>), and 
    /// every persistence API call is redirected to it.
    /// </para>
    /// <para>
    /// When the configuration file is missing or cannot be read, a new one is written 
    /// in the application folder using <see cref="DefaultAssemblyName"/> as provider.
    /// When no provider can be registered, or its prerequisites are not met, the 
    /// side-effect-free <see cref="PersistenceDummyManager"/> is used instead.
    /// </para>
    /// <para>
    /// GO-21345: The configuration file also holds the current location of the data 
    /// source and, optionally, a new location where it is moved on start-up.
    /// </para>
    /// </remarks>
    public sealed class PersistenceManager : IGlobalPersistence
    {
        #region Constants

        /// <summary>
        /// File name only; ConfigurationFileFullPath joins it to the application folder, so the
        /// file is always read and written next to the application rather than in the working
        /// directory.
        /// </summary>
        const string ConfigurationFilename = "Dalvato.Go.Persistence.config";
        /// <summary>
        /// Provider assembly name used when the file is missing or unreadable, or when no Assembly
        /// value was read; both Initialize and RegisterInstanceFromAssembly fall back to it.
        /// </summary>
        const string DefaultAssemblyName = "Dalvato.Go"; // the SQL provider is built into Dalvato.Go
        /// <summary>
        /// Element names are compared case-insensitively by upper-casing both sides, so
        /// "persistencesettings" or "ASSEMBLY" in the file match these constants as well.
        /// </summary>
        const string NodePersistenceSettings = "PersistenceSettings";
        const string NodeAssembly = "Assembly";
        /// <summary>
        /// CurrentLocation is where the data source sits now; NewLocation, when non-empty, asks
        /// Initialize to move it once and is then cleared in the rewritten file.
        /// </summary>
        const string NodeCurrentLocation = "CurrentLocation";
        const string NodeNewLocation = "NewLocation";

        #endregion Constants

        #region Construction/destruction

        /// <summary>
        /// Private so that the only way to obtain an instance is through Instance, which guarantees
        /// a single provider registration per process.
        /// </summary>
        private PersistenceManager()
        {
            // All configuration reading, provider loading and any data-source move happen here,
            // inside the constructor, so they run while the caller of Instance holds the lock.
            Initialize();
        }

        #endregion Construction/destruction

        #region Static access

        /// <summary>
        /// Singleton (instance access).
        /// </summary>
        private static readonly object InstanceSynchronization = new object();

        /// <summary>
        /// Singleton (instance access).
        /// </summary>
        private static IGlobalPersistence _instance;

        /// <summary>
        /// Singleton (instance access).
        /// </summary>
        public static IGlobalPersistence Instance
        {
            // Every call takes the lock, not only the first one; the first caller also waits for
            // the whole of Initialize, including its one-second pause when the settings file has
            // to be rewritten.
            get
            {
                lock (InstanceSynchronization)
                {
                    // Creates the instance lazily on first use; later calls return the same
                    // object. If the constructor throws, _instance stays null and the next access
                    // tries again.
                    return _instance ?? (_instance = new PersistenceManager());
                }
            }
        }

        #endregion Static access

        #region Static members and methods

        /// <summary>
        /// Recomputed on each access rather than cached, so the path follows whatever
        /// FileSystemHelper.ApplicationFolder returns at that moment.
        /// </summary>
        private static string ConfigurationFileFullPath
        {
            get
            {
                var folderPath = @FileSystemHelper.ApplicationFolder;
                return Path.Combine(folderPath, ConfigurationFilename);
            }
        }

        /// <summary>
        /// Given a file path, reads it as a binary stream.
        /// </summary>
        /// <param name="filePath">The path to the file to be read as binary stream.</param>
        /// <return>Byte array that represents said file or null if it does not exist.</return>
        public static byte[] LoadByteStream(string filePath)
        {
            // Returns null instead of throwing when the file does not exist, so callers must
            // handle null as "nothing stored".
            if (File.Exists(filePath))
            {
                // Convert.ToInt32 throws OverflowException for files longer than Int32.MaxValue
                // bytes (about 2 GiB), so this helper only supports files below that size.
                var length = Convert.ToInt32(new FileInfo(filePath).Length);
                // ReadBytes with the file length reads the entire file in one call; the UTF8
                // encoding passed to the reader does not affect raw byte reads.
                using (var stream = new FileStream(filePath, FileMode.Open))
                using (var reader = new BinaryReader(stream, Encoding.UTF8))
                    return reader.ReadBytes(length);
            }

            // A missing file and an existing empty file are distinguishable: the first gives null,
            // the second gives an empty array.
            return null;
        }

        /// <summary>
        /// Overwrites the given file with the byte[] provided as parameter.
        /// </summary>
        /// <param name="stream">Byte array to be written in the file.</param>
        /// <param name="filePath">Target file that will receive the byte[].</param>
        public static void SaveByteStream(byte[] stream, string filePath)
        {
            // FileMode.Create truncates an existing file or creates a new one, so the previous
            // content is fully replaced. Passing a null array makes BinaryWriter.Write throw
            // ArgumentNullException after the file has already been truncated.
            using (var FileStream = new FileStream(filePath, FileMode.Create))
            using (var writer = new BinaryWriter(FileStream, Encoding.UTF8))
                writer.Write(stream);
        }

        #endregion Static members and methods

        #region Members

        /// <summary>
        /// Created together with the singleton and never replaced, not even by UseDummy. The
        /// template queries, Reset, Startup and StartupNew always go to this file-system-based lean
        /// manager, whichever provider is registered.
        /// </summary>
        private readonly ILeanPersistenceManager _dummy = new FileSystemBasedLeanPersistenceManager();

        /// <summary>
        /// GetValueOrDefault means that when no current location was read, or it was cleared, this
        /// returns the enum's default value, and that value is what WriteConfigurationFile then
        /// writes.
        /// </summary>
        private ArchiveLocation CurrentLocation => _currentLocation.GetValueOrDefault();
        /// <summary>
        /// Nullable so that "not specified" can be told apart from an explicit location; it is set
        /// only through SetCurrentLocation.
        /// </summary>
        private ArchiveLocation? _currentLocation;
        /// <summary>
        /// These three targets are filled together, either by RegisterInstanceFromAssembly or by
        /// UseDummy, and every forwarding member below depends on them being non-null.
        /// </summary>
        private IAlarmPersister LateBoundAlarmPersister { get; set; }
        private ILeanPersistenceManager LateBoundLeanPersistenceManager { get; set; }
        private IPersistenceManager LateBoundPersistenceManager { get; set; }
        /// <summary>
        /// Set only by the settings reader; Initialize consumes it once for the move and then
        /// resets it to null.
        /// </summary>
        private ArchiveLocation? NewLocation { get; set; }
        /// <summary>
        /// May remain null after a successful read that found no Assembly element;
        /// RegisterInstanceFromAssembly then falls back to the default name.
        /// </summary>
        private string PersistenceAssemblyName { get; set; }

        #endregion Members

        #region Methods

        /// <summary>
        /// Initializes some members for referencing an actual
        /// <see cref="IPersistenceManager"/>-implementing instance.
        /// </summary>
        private void Initialize()
        {
            // Clears any pending move before reading, so only a NewLocation actually present in
            // the file can trigger a move.
            NewLocation = null;

            // Open and read the content of "Dalvato.Go.Persistence.config"
            var success = ReadConfigurationFile(ConfigurationFileFullPath);
            // False covers a missing file, an empty or null path, and any exception thrown while
            // parsing, such as malformed XML or an unknown location name.
            if (!success)
            {
                // If the file doesn't exist or there was a problem while reading it ...
                // ... let's write the defaults to the configuration file and then ...
                try
                {
                    Tracer.Trace(
                        TraceLevel.Warning,
                        this,
                        nameof(Initialize),
                        null,
                        $@"Couldn't read {ConfigurationFileFullPath} file properly (corrupted?). A new file is being written.");
                    // The default assembly must be set before the write, because
                    // WriteConfigurationFile embeds PersistenceAssemblyName into the new file.
                    PersistenceAssemblyName = DefaultAssemblyName;
                    // The rewritten file stores the default assembly, the current location (the
                    // enum default unless one was already read) and an empty NewLocation. After a
                    // one-second pause it is read again, and that read's result decides which
                    // error message is traced later.
                    WriteConfigurationFile();
                    // ... GO-11001 : wait to make sure the file is really accessible ...
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));

                    // Now that defaults were saved to the file, read it again to use them
                    success = ReadConfigurationFile(ConfigurationFileFullPath);
                }
                catch (Exception)
                {
                    Tracer.Trace(
                        TraceLevel.Error,
                        this,
                        nameof(Initialize),
                        null,
                        $@"Error while creating the {ConfigurationFileFullPath} file. In-memory default assembly is being used.");
                    // If writing the file throws, nothing is saved to disk, but registration below
                    // still uses the default assembly from memory.
                    PersistenceAssemblyName = DefaultAssemblyName; // use default assembly (temporarily)
                }
            }

            // Registration is attempted even when the file could not be read, because
            // PersistenceAssemblyName holds the default by this point.
            var registered = RegisterInstanceFromAssembly();
            if (!registered)
            {
                // The message depends on whether the settings were read: a failed read and a
                // failed provider instantiation are reported differently, but both end with the
                // dummy provider installed.
                Tracer.Trace(
                    TraceLevel.Error,
                    this,
                    "Initialize()",
                    null,
                    !success
                        ? $@"Error reading {ConfigurationFileFullPath} file. Dummy provider is being used."
                        : $@"Error initializing an instance from {ConfigurationFileFullPath}. Dummy provider is being used.");
                // GO-17777 - Early activities shouldn't have influence on persisted nor runtime data
                UseDummy();
            }

            // Captured before the move because NewLocation is cleared just below, and the flag is
            // still needed to decide whether to rewrite the file.
            var isNewLocationSet = (NewLocation != null);
            // Called on every start-up, including when NewLocation is null; how a null target is
            // handled is left to the provider. When the dummy is installed, this call goes to the
            // dummy.
            LateBoundPersistenceManager.MoveArchiveDataSource(CurrentLocation, NewLocation, true);
            // Order matters: the current location is updated only after the move request. When no
            // new location was set this stores null, and CurrentLocation then reads as the enum
            // default.
            SetCurrentLocation(NewLocation);
            NewLocation = null;

            // The file is rewritten only after a move, so it records the new location as current
            // and an empty NewLocation. Without the rewrite, the same move would be requested
            // again on the next start.
            if (isNewLocationSet)
            {
                WriteConfigurationFile();
            }
        }

        /// <summary>
        /// Reads the persistence settings (provider assembly and data source locations) from the configuration file.
        /// </summary>
        /// <param name="configFileFullPath">Full path to the configuration file, including file name.</param>
        /// <returns><c>true</c> if the file exists and was read without errors, otherwise <c>false</c>.</returns>
        private bool ReadConfigurationFile(string configFileFullPath)
        {
            // A missing file returns false without tracing, which lets Initialize treat a missing
            // file like an unreadable one.
            if (string.IsNullOrEmpty(configFileFullPath) || !File.Exists(configFileFullPath))
                return false;

            XmlReaderSettings setting = new XmlReaderSettings();
            // Fragment conformance accepts files without a single root element, and ignoring
            // whitespace and comments keeps the reader on the elements and text nodes that
            // ReadPersistenceSettingsSection expects.
            setting.ConformanceLevel = ConformanceLevel.Fragment;
            setting.IgnoreWhitespace = true;
            setting.IgnoreComments = true;
            XmlReader reader = XmlReader.Create(configFileFullPath, setting);
            try
            {
                // Scans the whole document, so every PersistenceSettings element is processed in
                // turn; a later section overwrites values set by an earlier one.
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element &&
                        reader.Name.ToUpper().Equals(NodePersistenceSettings.ToUpper()))
                        ReadPersistenceSettingsSection(reader);
                }

                // Returns true even when no PersistenceSettings element exists; in that case the
                // assembly name and locations keep whatever values they already had.
                return true;
            }
            catch (Exception exc)
            {
                // NOTE - No need to log this in the Info Log.  We don't want this exception to undo initialization.
                Tracer.Trace(TraceLevel.Warning, this, "ReadConfigurationFile(String configFileFullPath)", new object[] { configFileFullPath }, $@"Error occurred while reading the configuration file.", exc);
                // Parsing and enum-conversion errors are swallowed here and turned into false,
                // which makes Initialize write a fresh default file.
                return false;
            }
            finally
            {
                // The reader is closed on every path, including the exception path, which releases
                // the file before Initialize deletes and rewrites it.
                reader.Close();
            }
        }

        /// <summary>
        /// Starts just after the PersistenceSettings start tag and advances the shared reader, so
        /// the outer loop in ReadConfigurationFile continues after the section's end tag.
        /// </summary>
        private void ReadPersistenceSettingsSection(XmlReader reader)
        {
            while (reader.Read())
            {
                // The name is captured before the extra Read below, because after that call the
                // reader sits on the text node, whose name is empty.
                var nodeName = reader.Name.ToUpper();
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Steps onto the element's content. For <Assembly>X</Assembly> the reader
                        // is now on text "X"; for an empty <NewLocation></NewLocation> it lands on
                        // the end tag and the value is empty.
                        reader.Read();
                        var value = reader.Value;

                        // Enum names are parsed case-insensitively, so "oldinternal" gives
                        // ArchiveLocation.OldInternal. A name that matches no member throws
                        // ArgumentException, which the caller's catch turns into a failed read. An
                        // empty NewLocation means no move, and an empty CurrentLocation selects
                        // OldInternal.
                        if (nodeName.Equals(NodeAssembly.ToUpper()))
                            PersistenceAssemblyName = value;
                        else if (nodeName.Equals(NodeNewLocation.ToUpper()))
                            NewLocation = string.IsNullOrEmpty(value) ? default(ArchiveLocation?) : (ArchiveLocation)Enum.Parse(typeof(ArchiveLocation), value, true);
                        else if (nodeName.Equals(NodeCurrentLocation.ToUpper()))
                            SetCurrentLocation(
                                new ArchiveLocation?(string.IsNullOrEmpty(value)
                                ? ArchiveLocation.OldInternal // if the node is empty (not legacy), internal SQLite will be selected in filesystem.
                                    : (ArchiveLocation)Enum.Parse(typeof(ArchiveLocation), value, true)));
                        break;

                    case XmlNodeType.EndElement:
                        // Only the closing tag of the section ends this loop; closing tags of
                        // child elements are skipped.
                        if (nodeName.Equals(NodePersistenceSettings.ToUpper()))
                            return;
                        break;
                }
            }

            // Reached only when the input ends before the closing PersistenceSettings tag, because
            // a normal closing tag returns above and skips this fallback.
            if (string.IsNullOrEmpty(PersistenceAssemblyName))
                PersistenceAssemblyName = DefaultAssemblyName;
        }

        /// <summary>
        /// Registers an instance of an <see cref="IPersistenceManager"/>-implementing class defined in the configured persistence assembly as the genuine/real <see cref="IPersistenceManager"/> interface implementation, hence declared given that this class is a module/plug-in/provider and thus undisclosed in the Persistence Manager framework.
        /// </summary>
        /// <returns><c>true</c> if the registration succeded, otherwise (if an error occurred, e.g., no instance is returned) <c>false</c>.</returns>
        private bool RegisterInstanceFromAssembly()
        {
            // Load the assembly
            Assembly assembly;
            try
            {
                // The null check duplicates the safeguard against a read that found no Assembly
                // element. The second argument is passed through to the helper unchanged.
                assembly = AssemblyHelper.GetAssemblyOfUnknownType((PersistenceAssemblyName ?? DefaultAssemblyName), true);
            }
            catch (FileSystemException ex)
            {
                // Only FileSystemException is caught at this stage; any other exception type from
                // loading the assembly propagates out of Initialize and out of Instance.
                Tracer.Trace(
                    TraceLevel.Error,
                    this,
                    "RegisterInstanceFromAssembly()",
                    null,
                    $@"File system error while registering '{PersistenceAssemblyName}' assembly.",
                    ex);
                // Returning false makes Initialize install the dummy provider for all three roles.
                return false;
            }

            try
            {
                // Register the instances that will be used by the framework
                LateBoundPersistenceManager = AssemblyHelper.GetInstanceOfInterface<IPersistenceManager>(assembly);

                // If the provider object also implements the alarm or lean interfaces, that same
                // object serves those roles. Otherwise a separate instance is requested from the
                // assembly for each missing interface.
                IAlarmPersister alarmPersister = LateBoundPersistenceManager as IAlarmPersister;
                LateBoundAlarmPersister = alarmPersister ?? AssemblyHelper.GetInstanceOfInterface<IAlarmPersister>(assembly);

                ILeanPersistenceManager leanPersister = LateBoundPersistenceManager as ILeanPersistenceManager;
                // A ReflectionException from any of the three lookups lands in the catch below.
                // Fields already assigned at that point are later overwritten by UseDummy, so
                // mixed targets do not survive a failed registration.
                LateBoundLeanPersistenceManager = leanPersister ?? AssemblyHelper.GetInstanceOfInterface<ILeanPersistenceManager>(assembly);
                return true;
            }
            catch (ReflectionException ex)
            {
                Tracer.Trace(
                    TraceLevel.Error,
                    this,
                    "RegisterInstanceFromAssembly()",
                    null,
                    $@"Reflection error while registering '{PersistenceAssemblyName}' assembly (unable to find given manage interface).",
                    ex);
                // False here means the assembly loaded but did not supply one of the required
                // interfaces.
                return false;
            }
        }

        /// <summary>
        /// Sets the location where the data source is currently found.
        /// </summary>
        /// <param name="currentLocation"><see cref="ArchiveLocation"/>, potentially <c>null</c>.</param>
        private void SetCurrentLocation(ArchiveLocation? currentLocation)
        {
            // Null is accepted and makes CurrentLocation read as the enum default value.
            _currentLocation = currentLocation;
        }

        /// <summary>
        /// One PersistenceDummyManager instance fills all three roles, so after a swap no call
        /// reaches the earlier provider. The file-system lean manager in _dummy is not affected.
        /// </summary>
        private void UseDummy()
        {
            var dummy = new PersistenceDummyManager();
            LateBoundPersistenceManager = dummy;
            LateBoundAlarmPersister = dummy;
            LateBoundLeanPersistenceManager = dummy;
        }

        /// <summary>
        /// Writes the customization settings file (an XML file) in the product install directory with the given values (i.e., persistence properties).
        /// </summary>
        private void WriteConfigurationFile()
        {
            // The existing file is deleted first, and the StreamWriter below also opens with
            // append set to false, so no earlier content survives.
            FileSystemHelper.SafeDelete(ConfigurationFileFullPath, false);

            // StreamWriter writes UTF-8 by default, which matches the encoding declared in the XML
            // header.
            using (var outputFile = new StreamWriter(ConfigurationFileFullPath, false))
            {
                // Writes the three elements that ReadPersistenceSettingsSection understands. A
                // null NewLocation is written as an empty element, which reads back as null, so
                // the pending state survives a write and read cycle. CurrentLocation is written
                // through the non-nullable property, so an unset location is saved as the enum
                // default name.
                string data = String.Format($@"<?xml version=""1.0"" encoding=""utf-8"" ?>
<Persistence>

  <PersistenceSettings>

    <!-- Assembly where the persistence provider (class implementing IPersistenceManager interface) is implemented. -->
    <Assembly>{PersistenceAssemblyName}</Assembly>

    <!--
      After a reboot, it represents the location where data source could be found.
      If this element is absent or empty, then the default location will be used.
    -->
    <CurrentLocation>{CurrentLocation}</CurrentLocation>

    <!--
      After a reboot, it represents the location where data source should be moved to.
      If this element is absent or empty, then data source will remain in OldLocation.
    -->
    <NewLocation>{(NewLocation == null ? string.Empty : NewLocation.Value.ToString())}</NewLocation>

  </PersistenceSettings>

</Persistence>");

                outputFile.Write(data);
            }
        }

        #endregion Methods

        #region Class IPersistence implementation

        /// <summary>
        /// From here on, members forward directly to the late-bound targets, so their behaviour
        /// changes when UseDummy replaces the provider. Calls before Initialize completes cannot
        /// happen, because the constructor runs it.
        /// </summary>
        public CompactSite CurrentSite
        {
            get { return LateBoundPersistenceManager.CurrentSite; }
            set { LateBoundPersistenceManager.CurrentSite = value; }
        }

        public string DatabaseVersion => LateBoundPersistenceManager.DatabaseVersion;

        /// <summary>
        /// Reports the flag of the current target, so it becomes true once UseDummy has run,
        /// whether that happened during initialization or in StartManager.
        /// </summary>
        public bool IsDummy => LateBoundPersistenceManager.IsDummy;

        public DateTime? MigrationToLeanDate
        {
            get { return LateBoundPersistenceManager.MigrationToLeanDate; }
            set { LateBoundPersistenceManager.MigrationToLeanDate = value; }
        }

        [CLSCompliant(false)]
        public Boolean CheckPrerequisites()
        {
            // Always returns true without asking the provider; the provider's own check is used
            // only inside StartManager.
            return true;
        }

        [CLSCompliant(false)]
        public void ClearSequentialData()
        {
            LateBoundPersistenceManager.ClearSequentialData();
        }

        [CLSCompliant(false)]
        public void Close()
        {
            LateBoundPersistenceManager.Close();
        }

        [CLSCompliant(false)]
        public void CloseAlarmInstance(AlarmInstance instance)
        {
            // Alarm-instance and alarm-action calls go to LateBoundAlarmPersister, which may be a
            // different object from the general provider when the provider does not implement
            // IAlarmPersister.
            LateBoundAlarmPersister.CloseAlarmInstance(instance);
        }

        [CLSCompliant(false)]
        public void CloseOpenedAlarmActions(ActionOutcome closingState)
        {
            LateBoundAlarmPersister.CloseOpenedAlarmActions(closingState);
        }

        [CLSCompliant(false)]
        public Boolean CreateDataSource()
        {
            return LateBoundPersistenceManager.CreateDataSource();
        }

        [CLSCompliant(false)]
        public void DeleteAlarmCategory(AlarmCategory alarmCategory)
        {
            LateBoundPersistenceManager.DeleteAlarmCategory(alarmCategory);
        }

        [CLSCompliant(false)]
        public void DeleteAllPendingAlarms()
        {
            LateBoundPersistenceManager.DeleteAllPendingAlarms();
        }

        [CLSCompliant(false)]
        public void DeleteBusinessAction(AbstractBusinessAction businessAction)
        {
            LateBoundPersistenceManager.DeleteBusinessAction(businessAction);
        }

        [CLSCompliant(false)]
        public void DeletePendingAlarm(PendingAlarmState pendingAlarmState)
        {
            LateBoundPersistenceManager.DeletePendingAlarm(pendingAlarmState);
        }

        [CLSCompliant(false)]
        public void DeletePermissionSetting(PermissionSetting setting)
        {
            LateBoundPersistenceManager.DeletePermissionSetting(setting);
        }

        [CLSCompliant(false)]
        public void DeletePermissionSettings(UserGroup group)
        {
            LateBoundPersistenceManager.DeletePermissionSettings(group);
        }

        [CLSCompliant(false)]
        public void DeleteProfile(HistoricalDataProfile profile)
        {
            LateBoundPersistenceManager.DeleteProfile(profile);
        }

        [CLSCompliant(false)]
        public void DeleteSite(CompactSite site)
        {
            LateBoundPersistenceManager.DeleteSite(site);
        }

        [CLSCompliant(false)]
        public void DeleteTimeFrame(AbstractTimeframe abstractTimeFrame)
        {
            LateBoundPersistenceManager.DeleteTimeFrame(abstractTimeFrame);
        }

        [CLSCompliant(false)]
        public void DeleteUser(User user)
        {
            LateBoundPersistenceManager.DeleteUser(user);
        }

        [CLSCompliant(false)]
        public void DeleteUserGroup(UserGroup group)
        {
            LateBoundPersistenceManager.DeleteUserGroup(group);
        }

        [CLSCompliant(false)]
        public void DeleteUsers(UserGroup group)
        {
            LateBoundPersistenceManager.DeleteUsers(group);
        }

        [CLSCompliant(false)]
        public TimeSpan EstimatedGrowth(TimeSpan registrationInterval, long maximumSize)
        {
            // Parameters and results pass through unchanged; this facade adds no validation or
            // conversion.
            return LateBoundPersistenceManager.EstimatedGrowth(registrationInterval, maximumSize);
        }

        [CLSCompliant(false)]
        public long EstimatedHistoricalSize(TimeInterval interval)
        {
            return LateBoundPersistenceManager.EstimatedHistoricalSize(interval);
        }

        [CLSCompliant(false)]
        public void ExecuteScript(string filePath, bool synchronous = true)
        {
            // The synchronous default of true applies only when callers omit the argument; the
            // value is passed to the provider as received.
            LateBoundPersistenceManager.ExecuteScript(filePath, synchronous);
        }

        [CLSCompliant(false)]
        public void ExecuteScriptWithVariables(string filePath, Dictionary<string, string> variablesDictionary)
        {
            // Builds a trace-only text of the variables. For {"Db": "Main", "Mode": "Full"} it
            // produces "Db: Main;  Mode: Full;  ", in dictionary enumeration order.
            string scriptVariables = "";
            // A null dictionary leaves the text empty and is still passed unchanged to the
            // provider.
            if (variablesDictionary != null)
                foreach (KeyValuePair<string, string> keyValuePair in variablesDictionary)
                    scriptVariables += string.Format("{0}: {1};  ", keyValuePair.Key, keyValuePair.Value);
            // The message is traced before execution, so it appears even if the provider's script
            // run fails.
            Tracer.Trace(TraceLevel.Info, $@"SQL script {filePath} is being executed synchronously with variables: {scriptVariables}");
            LateBoundPersistenceManager.ExecuteScriptWithVariables(filePath, variablesDictionary);
        }

        [CLSCompliant(false)]
        public IEnumerable<HistoricalResourceValueTimed> GetHistoricalData(IGeneralResource resource, TimeInterval timeInterval, Boolean quick = false)
        {
            // Unlike the other historical queries, this one goes to the lean target, while
            // GetHistoricalDataCount and LoadHistoricalData go to the general provider.
            return LateBoundLeanPersistenceManager.GetHistoricalData(resource, timeInterval, quick);
        }

        [CLSCompliant(false)]
        public Int32 GetHistoricalDataCount(ResourceLabel label, TimeInterval interval)
        {
            return LateBoundPersistenceManager.GetHistoricalDataCount(label, interval);
        }

        [CLSCompliant(false)]
        public DateTime GetNewestDatum()
        {
            return LateBoundPersistenceManager.GetNewestDatum();
        }

        [CLSCompliant(false)]
        public DateTime GetOldestDatum()
        {
            return LateBoundPersistenceManager.GetOldestDatum();
        }

        [CLSCompliant(false)]
        public DateTime? GetOldestDatumForLabel(ResourceLabel label)
        {
            return LateBoundPersistenceManager.GetOldestDatumForLabel(label);
        }

        [CLSCompliant(false)]
        public PersistenceSizeInfo GetSizeOnDisk()
        {
            return LateBoundPersistenceManager.GetSizeOnDisk();
        }

        [CLSCompliant(false)]
        public void InsertSite(CompactSite site)
        {
            LateBoundPersistenceManager.InsertSite(site);
        }

        [CLSCompliant(false)]
        public void InvalidateCachedInfo()
        {
            LateBoundPersistenceManager.InvalidateCachedInfo();
        }

        [CLSCompliant(false)]
        public List<AlarmActionPersistenceItem> LoadAlarmActions(Int32 alarmInstanceId)
        {
            return LateBoundAlarmPersister.LoadAlarmActions(alarmInstanceId);
        }

        [CLSCompliant(false)]
        public List<AlarmCategory> LoadAlarmCategories()
        {
            return LateBoundPersistenceManager.LoadAlarmCategories();
        }

        [CLSCompliant(false)]
        public AlarmInstance LoadAlarmInstance(Int32 instanceId)
        {
            return LateBoundAlarmPersister.LoadAlarmInstance(instanceId);
        }

        [CLSCompliant(false)]
        public List<AlarmInstance> LoadAlarmInstances(ref DateTime from, DateTime to, HistoricalAlarmQueryType queryType, HistoricalAlarmQueryLevel queryLevel, ICollection<ResourceCoordinates> coordinates = null)
        {
            // The ref argument is passed through, so any adjustment the alarm persister makes to
            // the start time is visible to the caller.
            return LateBoundAlarmPersister.LoadAlarmInstances(ref from, to, queryType, queryLevel, coordinates);
        }

        [CLSCompliant(false)]
        public void LoadAlarmInstanceStatuses(AlarmInstance instance)
        {
            LateBoundAlarmPersister.LoadAlarmInstanceStatuses(instance);
        }

        [CLSCompliant(false)]
        public List<Int32> LoadBusinessActionIdsInHistoricalAlarms()
        {
            return LateBoundPersistenceManager.LoadBusinessActionIdsInHistoricalAlarms();
        }

        [CLSCompliant(false)]
        public List<AbstractBusinessAction> LoadBusinessActions()
        {
            return LateBoundPersistenceManager.LoadBusinessActions();
        }

        [CLSCompliant(false)]
        public byte[] LoadDamConfiguration(CompactSite site)
        {
            return LateBoundPersistenceManager.LoadDamConfiguration(site);
        }

        [CLSCompliant(false)]
        public HistoricalAlarmInstance LoadHistoricalAlarm(Int32 instanceId)
        {
            return LateBoundPersistenceManager.LoadHistoricalAlarm(instanceId);
        }

        [CLSCompliant(false)]
        public IEnumerable<IHistoricalCoalescence> LoadHistoricalData(IHistoricalDataRequest historicalDataRequest)
        {
            return LateBoundPersistenceManager.LoadHistoricalData(historicalDataRequest);
        }

        [CLSCompliant(false)]
        public IHistoricalCoalescence LoadLastData(CompactSite site)
        {
            return LateBoundPersistenceManager.LoadLastData(site);
        }

        [CLSCompliant(false)]
        public List<CompactInterface> LoadLastInterfaces()
        {
            return LateBoundPersistenceManager.LoadLastInterfaces();
        }

        [CLSCompliant(false)]
        public CompactSite LoadLastSite()
        {
            return LateBoundPersistenceManager.LoadLastSite();
        }

        [CLSCompliant(false)]
        public List<AlarmInstance> LoadOpenedAlarmInstances()
        {
            return LateBoundAlarmPersister.LoadOpenedAlarmInstances();
        }

        [CLSCompliant(false)]
        public List<PendingAlarmState> LoadPendingAlarms()
        {
            return LateBoundPersistenceManager.LoadPendingAlarms();
        }

        [CLSCompliant(false)]
        public List<PermissionSetting> LoadPermissionSettings(UserGroup group)
        {
            return LateBoundPersistenceManager.LoadPermissionSettings(group);
        }

        [CLSCompliant(false)]
        public List<HistoricalDataProfile> LoadProfiles()
        {
            return LateBoundPersistenceManager.LoadProfiles();
        }

        [CLSCompliant(false)]
        public RecipientValidation LoadRecipientValidation(String value, RecipientValidationType type)
        {
            return LateBoundPersistenceManager.LoadRecipientValidation(value, type);
        }

        [CLSCompliant(false)]
        public CompactSite LoadSite(Int32 siteId)
        {
            return LateBoundPersistenceManager.LoadSite(siteId);
        }

        [CLSCompliant(false)]
        public List<CompactSite> LoadSites(TimeInterval interval, LoadSiteOptions options, Int32 maxSites = 0)
        {
            return LateBoundPersistenceManager.LoadSites(interval, options, maxSites);
        }

        [CLSCompliant(false)]
        public List<AbstractTimeframe> LoadTimeFrames()
        {
            return LateBoundPersistenceManager.LoadTimeFrames();
        }

        [CLSCompliant(false)]
        public List<UserActivityEvent> LoadUserActivityEvents(TimeInterval interval)
        {
            return LateBoundPersistenceManager.LoadUserActivityEvents(interval);
        }

        [CLSCompliant(false)]
        public List<UserGroup> LoadUserGroups()
        {
            return LateBoundPersistenceManager.LoadUserGroups();
        }

        [CLSCompliant(false)]
        public List<User> LoadUsers(UserGroup group)
        {
            return LateBoundPersistenceManager.LoadUsers(group);
        }

        [CLSCompliant(false)]
        public Boolean MoveArchiveDataSource(ArchiveLocation? from, ArchiveLocation? to, Boolean move)
        {
            // The same provider method Initialize uses at start-up; calling it here does not
            // update the stored locations or the settings file.
            return LateBoundPersistenceManager.MoveArchiveDataSource(from, to, move);
        }

        [CLSCompliant(false)]
        public void PurgeAlarmInstances(DateTime upTo)
        {
            LateBoundAlarmPersister.PurgeAlarmInstances(upTo);
        }

        [CLSCompliant(false)]
        public void PurgeHistoricalData(DateTime to)
        {
            LateBoundPersistenceManager.PurgeHistoricalData(to);
        }

        [CLSCompliant(false)]
        public void RemoveAsynchronousData(IEnumerable<ResourceId> safeIds, TimeSpan safePeriod)
        {
            LateBoundPersistenceManager.RemoveAsynchronousData(safeIds, safePeriod);
        }

        [CLSCompliant(false)]
        public void SaveAlarmAction(AlarmActionPersistenceItem action)
        {
            LateBoundAlarmPersister.SaveAlarmAction(action);
        }

        [CLSCompliant(false)]
        public void SaveAlarmCategory(AlarmCategory alarmCategory)
        {
            LateBoundPersistenceManager.SaveAlarmCategory(alarmCategory);
        }

        [CLSCompliant(false)]
        public void SaveAlarmInstance(AlarmInstancePersistenceItem instance)
        {
            LateBoundAlarmPersister.SaveAlarmInstance(instance);
        }

        [CLSCompliant(false)]
        public void SaveAlarmStatus(AlarmStatusPersistenceItem status)
        {
            LateBoundAlarmPersister.SaveAlarmStatus(status);
        }

        [CLSCompliant(false)]
        public void SaveBusinessAction(AbstractBusinessAction businessAction)
        {
            LateBoundPersistenceManager.SaveBusinessAction(businessAction);
        }

        [CLSCompliant(false)]
        public void SaveDamConfiguration(CompactSite site, Byte[] configuration)
        {
            LateBoundPersistenceManager.SaveDamConfiguration(site, configuration);
        }

        [CLSCompliant(false)]
        public void SaveHistoricalRecord(ResourceLabel label, HistoricalRecord record)
        {
            LateBoundPersistenceManager.SaveHistoricalRecord(label, record);
        }

        [CLSCompliant(false)]
        public void SaveInSequentialTable(ResourceLabel label, DateTime timestamp, ResourceCoordinates coordinates, String name, Decimal value)
        {
            LateBoundPersistenceManager.SaveInSequentialTable(label, timestamp, coordinates, name, value);
        }

        [CLSCompliant(false)]
        public Int32 SavePendingAlarm(PendingAlarmState pendingAlarmState)
        {
            return LateBoundPersistenceManager.SavePendingAlarm(pendingAlarmState);
        }

        [CLSCompliant(false)]
        public void SavePermissionSetting(UserGroup group, PermissionSetting setting)
        {
            LateBoundPersistenceManager.SavePermissionSetting(group, setting);
        }

        [CLSCompliant(false)]
        public void SaveProfile(HistoricalDataProfile profile)
        {
            LateBoundPersistenceManager.SaveProfile(profile);
        }

        [CLSCompliant(false)]
        public void SaveRecipientValidation(RecipientValidation validation)
        {
            LateBoundPersistenceManager.SaveRecipientValidation(validation);
        }

        [CLSCompliant(false)]
        public void SaveTimeFrame(AbstractTimeframe abstractTimeFrame)
        {
            LateBoundPersistenceManager.SaveTimeFrame(abstractTimeFrame);
        }

        [CLSCompliant(false)]
        public void SaveUser(User user)
        {
            LateBoundPersistenceManager.SaveUser(user);
        }

        [CLSCompliant(false)]
        public void SaveUserActivityEvent(UserActivityEvent @event)
        {
            LateBoundPersistenceManager.SaveUserActivityEvent(@event);
        }

        [CLSCompliant(false)]
        public void SaveUserGroup(UserGroup group)
        {
            LateBoundPersistenceManager.SaveUserGroup(group);
        }

        [CLSCompliant(false)]
        public void ShrinkPersistence(TimeSpan shrinkPeriod)
        {
            LateBoundPersistenceManager.ShrinkPersistence(shrinkPeriod);
        }

        [CLSCompliant(false)]
        public void StartManager(Func<IAlarmComputer> alarmComputerFactory)
        {
            // Checks prerequisites on the registered provider before starting it. When they fail,
            // the dummy replaces all three targets first, so the dummy, not the failing provider,
            // receives the StartManager call below.
            if (!LateBoundPersistenceManager.CheckPrerequisites())
            { // we shouldn't reach here, but just in case (too) ...
              // GO-17777 - Avoid that earliest activities (prior to StartManager that is) are persisted
                Tracer.Trace(TraceLevel.Warning.Scope(TraceScopes.Persistence), this, "StartManager()",
                             null, "Prerequisites are not met. DUMMY provider is being used.");
                UseDummy();
            }

            // Always runs on whichever target is current after the check, so the factory is handed
            // either to the real provider or to the dummy.
            LateBoundPersistenceManager.StartManager(alarmComputerFactory);
            // The lean start-up runs after the provider has started and always targets the
            // file-system lean manager, whichever provider is active.
            LeanStart();
        }

        [CLSCompliant(false)]
        public void UpdateSiteHeader(CompactSite site)
        {
            LateBoundPersistenceManager.UpdateSiteHeader(site);
        }

        [CLSCompliant(false)]
        public void UpdateSiteUserDefinedInformation(CompactSite site)
        {
            LateBoundPersistenceManager.UpdateSiteUserDefinedInformation(site);
        }

        [CLSCompliant(false)]
        public PersistenceSizeLevel VerifyPersistenceSize(long warningThreshold, long shrinkThreshold)
        {
            return LateBoundPersistenceManager.VerifyPersistenceSize(warningThreshold, shrinkThreshold);
        }

        #endregion Class IPersistence implementation

        #region Lean persistence implementation

        /// <summary>
        /// Device, network, resource and value-logging calls go to the late-bound lean target,
        /// which is either the provider or the dummy after a swap.
        /// </summary>
        public bool ClearDevicesAndResources()
        {
            return LateBoundLeanPersistenceManager.ClearDevicesAndResources();
        }

        public bool ClearLogHistory()
        {
            return LateBoundLeanPersistenceManager.ClearLogHistory();
        }

        public bool DeleteDevices(IEnumerable<DeviceCoordinates> deviceCoordinates, bool asynchronous = false)
        {
            return LateBoundLeanPersistenceManager.DeleteDevices(deviceCoordinates, asynchronous);
        }

        public bool DeleteNetworks(IEnumerable<InterfaceCoordinates> coordinates, bool asynchronous = false)
        {
            return LateBoundLeanPersistenceManager.DeleteNetworks(coordinates, asynchronous);
        }

        public bool DeleteResources(IEnumerable<ResourceCoordinates> resourceCoordinates, bool asynchronous = false)
        {
            return LateBoundLeanPersistenceManager.DeleteResources(resourceCoordinates, asynchronous);
        }

        public bool DeleteDalvatoTemplates(Predicate<LeanDeviceTemplate> criteria, bool asynchronous = false)
        {
            // Template deletion and queries skip the late-bound lean target and always use the
            // file-system lean manager in _dummy.
            return _dummy.DeleteDalvatoTemplates(criteria, asynchronous);
        }

        public IEnumerable<LeanDeviceTemplate> GetCustomTemplates()
        {
            return _dummy.GetCustomTemplates();
        }

        public IEnumerable<LeanDeviceRuntimeInfo> GetDeviceRuntimeInfo()
        {
            return LateBoundLeanPersistenceManager.GetDeviceRuntimeInfo();
        }

        public IEnumerable<LeanDeviceTemplate> GetDalvatoTemplates()
        {
            return _dummy.GetDalvatoTemplates();
        }

        public LeanEquipment GetEquipment(EquipmentRetrievalOption retrievalOption, TimeInterval? interval)
        {
            return LateBoundLeanPersistenceManager.GetEquipment(retrievalOption, interval);
        }

        public IEnumerable<IHistoricalCoalescence> GetLeanData(IHistoricalDataRequest request)
        {
            return LateBoundLeanPersistenceManager.GetLeanData(request);
        }

        public LeanHierarchyResource GetResource(ResourceCoordinates coordinates)
        {
            return LateBoundLeanPersistenceManager.GetResource(coordinates);
        }

        public IEnumerable<LeanResourcePoint> GetResourcePoints()
        {
            return LateBoundLeanPersistenceManager.GetResourcePoints();
        }

        public bool LogValues(DateTime timestamp, IReadOnlyCollection<AcquiredValue> values, bool shortLived, bool isVariation, bool asynchronous)
        {
            return LateBoundLeanPersistenceManager.LogValues(timestamp, values, shortLived, isVariation, asynchronous);
        }

        public ILeanPersistenceManager Reset()
        {
            // Returns whatever the file-system lean manager returns; the late-bound lean target is
            // not reset.
            return _dummy.Reset();
        }

        public bool SaveDevice(LeanDevice device, bool asynchronous = false)
        {
            return LateBoundLeanPersistenceManager.SaveDevice(device, asynchronous);
        }

        public bool SaveDeviceRuntimeInfo(IEnumerable<LeanDeviceRuntimeInfo> info)
        {
            return LateBoundLeanPersistenceManager.SaveDeviceRuntimeInfo(info);
        }

        public bool SaveEquipment(LeanEquipment equipment, bool asynchronous = false)
        {
            return LateBoundLeanPersistenceManager.SaveEquipment(equipment, asynchronous);
        }

        public bool SaveNetwork(LeanNetworkDefinition network, bool asynchronous = false)
        {
            return LateBoundLeanPersistenceManager.SaveNetwork(network, asynchronous);
        }

        public bool SaveResources(DeviceCoordinates deviceCoordinates, List<LeanResourceDescriptor> resources, bool asynchronous = false)
        {
            return LateBoundLeanPersistenceManager.SaveResources(deviceCoordinates, resources, asynchronous);
        }

        public ILeanPersistenceManager Startup(string folderPath = null)
        {
            // Startup and StartupNew both go to the file-system lean manager; a null folder path
            // is passed through unchanged.
            return _dummy.Startup(folderPath);
        }

        public ILeanPersistenceManager StartupNew(string folderPath = null)
        {
            return _dummy.StartupNew(folderPath);
        }

        private void LeanStart()
        {
            // The returned lean manager is discarded; the call is made only for its start-up
            // effect on the file-system lean manager.
            Startup(null);
        }

        #endregion Lean persistence implementation
    }
}
