/*
 * Manages soft-logic algorithm packages and the external processes that run them, gated by a
 * license check cached in IsEnabled. Uploaded zip packages are unpacked into folders named
 * "<family>_<poly>" under the runtime folder, and that layout is what CreateFamilyAlgorithmMap
 * rebuilds the family-to-descriptor map from before most operations. Each instance is a device on
 * the algorithm Modbus TCP interface whose address fixes its port (5000 + address), its arguments
 * file and its batch file. TurnOn and TurnOff start and kill instance processes and track them in
 * a pid-to-device map, beside a separately started gateway process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;
using Dalvato.Utils.ZipManager;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.Business.UserActivityLogging;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Delegates;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.Services.Common;
using Dalvato.Go.Trace;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using TraceLevel = Dalvato.Go.Trace.TraceLevel;

namespace Dalvato.Go.Supervisor.Algorithms
{
   /// <summary>
   /// Two locks exist: _sync covers the cached site and active-instance changes, _fileSystemLock
   /// covers package installation and site rebuilding; TurnOn, TurnOff and the gateway methods take
   /// no lock of their own.
   /// </summary>
   public class AlgorithmManager : IAlgorithmManager
    {
        #region Constants

        #region Family

        /// <summary>
        /// Highest family number handed out: NextGoodFamily yields null above it, so every family
        /// fits the two-digit "{0:D2}" folder prefix.
        /// </summary>
        internal const int FamilyMaxValue = 15;

        #endregion Family

        /// <summary>
        /// The gateway executable is launched from the runtime folder; the matching process name is
        /// how running copies are found and killed.
        /// </summary>
        private const string GatewayExecutable = "Modbus2GDBGateway.exe";

        private const string GatewayProcessName = "Modbus2GDBGateway";

        /// <summary>
        /// Instance executable, also launched from the runtime folder; its process name is used to
        /// find tracked and untracked instances alike.
        /// </summary>
        private const string InstanceExecutable = "LLExec.exe";

        private const string InstanceProcessName = "LLExec";

        /// <summary>
        /// A new (non-upgrade) upload is refused once the family map's BValues.Capacity reaches
        /// this value.
        /// </summary>
        private const int FamilyCapacity = 16;

        #endregion Constants

        #region Members

        /// <summary>
        /// Two-way map of family number and descriptor, cleared and refilled from folder names by
        /// CreateFamilyAlgorithmMap, so entries added in memory last only until the next rebuild.
        /// </summary>
        private readonly Map<int, AlgorithmDescriptor> _familyAlgorithmMap = new Map<int, AlgorithmDescriptor>();
        private readonly LeanSupervisor _supervisor;

        /// <summary>
        /// Serialises package extraction and installation with the rebuild of the instance site.
        /// </summary>
        private readonly object _fileSystemLock = new object();
        /// <summary>
        /// Pairs the pid of each instance process started by TurnOn with its device id. Entries go
        /// when TurnOff kills the process, when TurnOn finds the pid no longer running, and all at
        /// once in Reset.
        /// </summary>
        private readonly Map<int, DeviceId> _pidDeviceIdMap = new Map<int, DeviceId>();
        /// <summary>
        /// C# monitors are re-entrant, so CurrentInstances can read AllInstances while already
        /// holding this lock.
        /// </summary>
        private readonly object _sync;
        /// <summary>
        /// Cached instance site built by CreateAlgorithmsMap; null means the next AllInstances read
        /// rebuilds it.
        /// </summary>
        private CompactSite _fakeAllInstances;
        /// <summary>
        /// License answer, computed on the first IsEnabled read and then kept for the life of this
        /// object.
        /// </summary>
        private bool? _isEnabled;

        #endregion Members

        #region Constructors

        public AlgorithmManager(LeanSupervisor supervisor)
        {
            _supervisor = supervisor;
            _sync = new object();
            // Registers FolderByDevice as the business layer's instance pathfinder, so that layer
            // resolves instance folders through this manager's family map.
            BusinessLogicInitialization.AlgorithmInstancePathfinder = FolderByDevice;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Base of the port scheme: instance port is 5000 + device address (address 7 gives 5007),
        /// and the gateway receives this value as its first argument.
        /// </summary>
        private int GetBasePort
        {
            get { return 5000; }
        }

        /// <summary>
        /// Built lazily on first read and then served from cache until SetActiveInstances clears
        /// it; building also rebuilds the family map and may add the algorithm network to the
        /// supervisor.
        /// </summary>
        public IGeneralHierarchy AllInstances
        {
            get
            {
                lock (_sync)
                {
                    if (_fakeAllInstances != null)
                    {
                        return _fakeAllInstances;
                    }
                    CreateAlgorithmsMap();
                    return _fakeAllInstances;
                }
            }
        }

        /// <summary>
        /// Narrows the supervisor hierarchy to devices whose coordinates appear in AllInstances,
        /// i.e. the installed algorithm instances.
        /// </summary>
        public SiteProjection CurrentInstances
        {
            get
            {
                lock (_sync)
                {
                    return new SiteProjection(_supervisor.GetHierarchy(), null, d => AllInstances.DeviceCoordinates().Contains(d.Coordinates), null);
                }
            }
        }

        public bool IsEnabled
        {
            // The ?? with assignment caches the license result, so a license change is seen only
            // by a newly created manager.
            get { return _isEnabled ?? (_isEnabled = LicensePermissions.Instance.IsSoftLogicEnabled()).Value; }
        }

        public uint MaskNumber
        {
            // Mask value that PutAlgorithmPackage injects into each uploaded driver file.
            get { return 30000; }
        }

        public int MaximumNumberOfActiveInstances
        {
            // DiscoverAlgorithmInstances keeps only the first 20 requested instances.
            get { return 20; }
        }

        /// <summary>
        /// 86400 s is one day; the minimum below is one minute.
        /// </summary>
        public TimeSpan PlcPeriodMaximum { get; } = TimeSpan.FromSeconds(86400);

        public TimeSpan PlcPeriodMinimum { get; } = TimeSpan.FromSeconds(60);

        /// <summary>
        /// Family for a new upload: the FirstMinimumHole that RangeSet reports over the family
        /// numbers in use, with i + 1 as successor. Null when that value passes FamilyMaxValue,
        /// which PutAlgorithmPackage treats as no free family.
        /// </summary>
        private int? NextGoodFamily
        {
            get
            {
                int value = new RangeSet<int>(_familyAlgorithmMap.AValues, i => i + 1).FirstMinimumHole;
                return value > FamilyMaxValue ? null : (int?)value;
            }
        }

        private string RuntimePath
        {
            get { return Paths.AlgorithmRuntimeFolder; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Maps an instance device to "&lt;runtime&gt;\&lt;family&gt;_&lt;poly&gt;\&lt;port&gt;",
        /// taking the poly from the model number that CreateAlgorithmsMap stores and the port from
        /// the address. Example: poly 12 in family 3 at address 7 gives "...\03_0012\5007". A
        /// device without a model number gives null.
        /// </summary>
        public string FolderByDevice(IGeneralDevice device)
        {
            if (!device.IdentificationInformation.ModelNumber.HasValue)
            {
                return null;
            }

            int poly = Convert.ToInt32(device.IdentificationInformation.ModelNumber.Value);
            var port = GetBasePort + device.Coordinates.DeviceId.Address;
            return FileSystemHelper.Combine(FolderByPoly(poly), port.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Reads the period back from the instance's "NNN.txt" arguments file, where -io holds
        /// microseconds and the last matching line wins. Example: "-io 60000000" gives 60000000 /
        /// 1000 = 60000 ms, i.e. 60 s. A missing file, or no match (converting the empty string
        /// throws), ends in the catch with null.
        /// </summary>
        public TimeSpan? GetPlcPeriod(DeviceId deviceId)
        {
            if (!IsEnabled)
            {
                return null;
            }

            var instanceArgumentsFileNameTemplate = GetInstanceArgumentsFileNameTemplate(deviceId.Address);
            var full = Path.Combine(new DirectoryInfo(Paths.AlgorithmRuntimeFolder).FullName, instanceArgumentsFileNameTemplate);
            Regex regex = new Regex("-io(\\s)+(?<plcperiod>[0-9]+)");
            string plcperiod = String.Empty;
            try
            {
                var lines = File.ReadAllLines(full);
                foreach (var line in lines)
                {
                    Match mio = regex.Match(line);
                    if (mio.Success)
                        plcperiod = mio.Groups["plcperiod"].Value;
                }

                var mseconds = Convert.ToInt64(plcperiod);
                return TimeSpan.FromMilliseconds(1.0 * mseconds / 1000.0);
            }
            catch
            {
                return null;
            }
        }

        public int GetPort(DeviceId deviceId)
        {
            return GetBasePort + deviceId.Address;
        }

        /// <summary>
        /// Order matters: StopGateway kills gateway processes and, through Reset, unmapped
        /// instances, then TurnOffAll stops tracked ones, all before the license check, so leftover
        /// processes are stopped even when algorithms are not licensed. Only then is the gateway
        /// relaunched, the site rebuilt from disk and each IsAlgorithm device started; the combined
        /// TurnOn result is only written to the console.
        /// </summary>
        public void Initialize()
        {
            InitializationMonitor.Instance.Append(I18N.Init.InitializeAlgorithmManager);
            StopGateway();
            TurnOffAll();
            Tracer.Trace(TraceLevel.Info, "Algorithms Modbus Gateway has been stopped.");

            var algorithmsEnabled = IsEnabled;
            if (!algorithmsEnabled)
            {
                Tracer.Trace(TraceLevel.Info2, "Algorithm module unsupported by license: it has not been started.");
                return;
            }
            StartGateway(false, false);
            Tracer.Trace(TraceLevel.Info, "Algorithms Modbus Gateway has been started.");

            CreateAlgorithmsMap();
            var instances = _supervisor.GetHierarchy().Devices().Where(d => d.IsAlgorithm).Select(d => d.Coordinates.DeviceId);
            Console.WriteLine(TurnOn(instances));
        }

        /// <summary>
        /// Acts on each descriptor whose generated driver file name equals driverFileName: stops
        /// its instances, deletes its folder and per-instance batch and arguments files, logs the
        /// removal, raises the reloading flag, removes its devices from the supervisor and rebuilds
        /// the site. Any exception gives false; when the family map ends up empty, the algorithm
        /// network itself is removed.
        /// </summary>
        public bool RemoveAlgorithmDriver(string driverFileName, User user)
        {
            if (!IsEnabled)
            {
                return false;
            }

            try
            {
                CreateFamilyAlgorithmMap();
                foreach (var poly in _familyAlgorithmMap.BValues)
                {
                    if (GetDriverFileName(poly.Poly, poly.ProjectName) != driverFileName)
                    {
                        continue;
                    }

                    var devs = poly.AvailableIds.ToList();
                    TurnOff(devs);

                    Directory.Delete(poly.Folder, true);

                    foreach (var deviceId in devs)
                    {
                        var runBatInstanceFileNameTemplate = GetRunBatInstanceFileNameTemplate(poly.AssignedFamily, poly.Poly, GetPort(deviceId));
                        FileSystemHelper.SafeDelete(Path.Combine(RuntimePath, runBatInstanceFileNameTemplate));
                        var instanceArgumentsFileNameTemplate = GetInstanceArgumentsFileNameTemplate(deviceId.Address);
                        FileSystemHelper.SafeDelete(Path.Combine(RuntimePath, instanceArgumentsFileNameTemplate));
                    }
                    UserAction.Instance.Trace(user, UserActivityLoggingType.RemovingAlgorithmPackage, "{{{0}}} {1} {{{2}}} {3} {{{4}}} {5} {{{6}}} {7} {{{8}}} {9} {{{10}}} {11}", new AlgorithmInfo(poly.Poly, poly.MaximumNumberOfInstances, poly.AssignedFamily, devs, poly.ProjectName, poly.Folder, poly.RuntimeVersion, poly.CyclePeriodInMicroSecs));

                    // Raised before the devices go; PutAlgorithmPackage logs this flag's current
                    // value in its driver-discovery entry.
                    GenericSettings.AlgorithmsDriversReloading.Value = true;
                    _supervisor.RemoveDevices(devs.Select(id => InterfaceCoordinates.AlgorithmsInterfaceCoordinates + id));
                    CreateAlgorithmsMap();
                }
            }
            catch
            {
                return false;
            }

            if (_familyAlgorithmMap.Count == 0)
            {
                RemoveAlgorithmInterface();
            }
            return true;
        }

        public void SetActiveInstances(IList<DeviceId> instances)
        {
            lock (_sync)
            {
                if (!IsEnabled)
                {
                    return;
                }
                DiscoverAlgorithmInstances(instances);
                // Invalidating the hierarchy and clearing the cached site makes the next
                // AllInstances read rebuild from disk.
                _supervisor.Runtime.InvalidateHierarchy();
                _fakeAllInstances = null;
            }
        }

        /// <summary>
        /// Stops the instance and rewrites its arguments and batch files with the new period, but
        /// does not restart it; the next TurnOn picks up the new -io value. The family comes from
        /// the device id and the poly from the caller, and both must match the installed folder for
        /// the files to point at it.
        /// </summary>
        public bool SetPlcPeriod(DeviceId deviceId, int poly, TimeSpan newPeriod)
        {
            if (!IsEnabled)
            {
                return false;
            }
            try
            {
                TurnOff(deviceId);

                var family = Convert.ToInt32(deviceId.Family);
                var port = GetPort(deviceId);
                var runBatInstanceFileNameTemplate = GetRunBatInstanceFileNameTemplate(family, poly, port);
                // Old files are removed first: the batch file was marked Hidden, and
                // File.WriteAllLines cannot overwrite a hidden file on Windows.
                FileSystemHelper.SafeDelete(Path.Combine(RuntimePath, runBatInstanceFileNameTemplate));
                var instanceArgumentsFileNameTemplate = GetInstanceArgumentsFileNameTemplate(deviceId.Address);
                FileSystemHelper.SafeDelete(Path.Combine(RuntimePath, instanceArgumentsFileNameTemplate));

                CreateArgumentsForInstance(family, poly, deviceId, newPeriod);
                CreateBatForInstance(family, poly, deviceId, newPeriod);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Kills every instance process and then every gateway process by name rather than through
        /// _pidDeviceIdMap, so untracked copies die too, and leaves the map as it is. A failure in
        /// the first block still lets the second run; either failure makes the result false.
        /// </summary>
        public bool ShutDown()
        {
            var ok = true;
            try
            {
                var llProcesses = Process.GetProcessesByName(InstanceProcessName);
                foreach (var llProcess in llProcesses)
                {
                    llProcess.Kill();
                }
            }
            catch (Exception)
            {
                ok = false;
                Tracer.Trace(TraceLevel.Error, "Error while killing LLExec instance(s).");
            }

            try
            {
                var gwProcesses = Process.GetProcessesByName(GatewayProcessName);
                foreach (var gwProcess in gwProcesses)
                {
                    gwProcess.Kill();
                }
            }
            catch (Exception)
            {
                ok = false;
                Tracer.Trace(TraceLevel.Error, "Error while killing Modbus TCP gateway process (Modbus2GDBGateway).");
            }

            return ok;
        }

        #region Gateway

        /// <summary>
        /// A running gateway is killed first so only one copy listens; with
        /// checkAndClearZombieInstances, Reset also kills instance processes missing from the pid
        /// map. The configuration's data-transfer port is aligned before launch. The result
        /// reflects only exceptions: a false from AlignDataTransferPort or
        /// CheckAndKillGatewayInstances is not passed on.
        /// </summary>
        public bool StartGateway(bool displayInterface, bool checkAndClearZombieInstances)
        {
            if (!IsEnabled)
            {
                return false;
            }
            var ok = true;
            try
            {
                CheckAndKillGatewayInstances();
                if (checkAndClearZombieInstances)
                {
                    Reset();
                }
                AlignDataTransferPort();

                var process = new Process();
                process.StartInfo.FileName = Path.Combine(RuntimePath, GatewayExecutable);
                process.StartInfo.CreateNoWindow = !displayInterface;
                process.StartInfo.UseShellExecute = false;
                // Arguments are the base port and the Modbus TCP port, e.g. "5000 502" if that
                // setting were 502.
                process.StartInfo.Arguments = string.Format("{0} {1}", GetBasePort, GenericSettings.ModbusTcpPortForAlgorithms);
                Tracer.Trace(TraceLevel.Info.Scope(TraceScopes.Algorithms), string.Format("Starting {0}.exe {1} {2}", GatewayProcessName, GetBasePort, GenericSettings.ModbusTcpPortForAlgorithms));
                process.Start();
            }
            catch
            {
                ok = false;
            }

            return ok;
        }

        /// <summary>
        /// Works regardless of license; waits up to 10 s per killed gateway process before Reset
        /// kills unmapped instances and forgets the mapped ones.
        /// </summary>
        public bool StopGateway()
        {
            var ok = true;
            try
            {
                var gwProcesses = Process.GetProcessesByName(GatewayProcessName);
                foreach (var gwProcess in gwProcesses)
                {
                    gwProcess.Kill();
                    gwProcess.WaitForExit(10000);
                }
                Reset();
            }
            catch
            {
                ok = false;
            }
            return ok;
        }

        #endregion Gateway

        /// <summary>
        /// TurnOff(deviceId) sits before &amp;&amp; so every id is attempted even after a failure;
        /// the result is true only if all succeeded, and an empty sequence gives true.
        /// </summary>
        public bool TurnOff(IEnumerable<DeviceId> addresses)
        {
            return addresses.Aggregate(true, (ok, deviceId) => TurnOff(deviceId) && ok);
        }

        /// <summary>
        /// Walks the whole Modbus address range, not just mapped ids, which return true at once
        /// when unmapped; &amp;= does not short-circuit, so each address is tried. Reset then kills
        /// any instance process left outside the map and clears it.
        /// </summary>
        public bool TurnOffAll()
        {
            var ok = true;
            DeviceId.ModbusFullRange.ToList().ForEach(d => ok &= TurnOff(d));
            Reset();
            return ok;
        }

        /// <summary>
        /// Same all-attempted aggregation as TurnOff; no instance-count limit is applied here.
        /// </summary>
        public bool TurnOn(IEnumerable<DeviceId> addresses)
        {
            if (!IsEnabled)
            {
                return false;
            }
            return addresses.Aggregate(true, (ok, deviceId) => TurnOn(deviceId) && ok);
        }

        /// <summary>
        /// Returns an empty string on success, otherwise a localized message. Checks run in order:
        /// license, file name "&lt;poly&gt;_&lt;project&gt;.&lt;ext&gt;", family capacity for new
        /// uploads, then the poly must be absent for a new upload and present for an upgrade.
        /// Extraction, metadata and version checks and installation run under _fileSystemLock; only
        /// on success is the site rebuilt and the package file deleted.
        /// </summary>
        public string UploadAlgorithmPackage(string packageFilePath, User user, CultureInfo culture, bool isUpgrade)
        {
            if (!IsEnabled)
            {
                return Dalvato.Go.Constants.DictionaryConstants.LICENSE_DOESNT_ENABLE_ALGORITHMS[culture];
            }
            const string unitializedMessage = "";
            var poly = GetPolyAndProjectNameFromPackageName(packageFilePath);
            if (poly == null)
            {
                return Dalvato.Go.Constants.DictionaryConstants.ALGORITHMS_UPLOAD_OR_UPDATE_DIDNT_GO_WELL[culture];
            }

            // Rebuilt from disk so the capacity check and the previous-poly lookup reflect the
            // installed folders.
            CreateFamilyAlgorithmMap();
            if (!isUpgrade && _familyAlgorithmMap.BValues.Capacity >= FamilyCapacity)
            {
                return Dalvato.Go.Constants.DictionaryConstants.ALGORITHMS_UPLOAD_WITH_MAX_CAPACITY[culture];
            }

            var p = poly.Value.Item1;
            var projectName = poly.Value.Item2;
            var previous = GetAlgorithm(p);
            if (!isUpgrade && previous != null)
            {
                return string.Format(Dalvato.Go.Constants.DictionaryConstants.ALGORITHMS_UPLOAD_WITH_POLY_X_ALREADY_PRESENT[culture], p);
            }

            if (isUpgrade && previous == null)
            {
                return string.Format(Dalvato.Go.Constants.DictionaryConstants.ALGORITHMS_UPDATE_WITH_X_POLY_ABSENT[culture], p);
            }
            var successful = false;
            var traceError = Dalvato.Go.Constants.DictionaryConstants.ALGORITHMS_UPLOAD_OR_UPDATE_DIDNT_GO_WELL[culture];

            lock (_fileSystemLock)
            {
                var manager = new ZipManager();
                var unZippedPath = FileSystemHelper.CreateTemporaryFolder();
                AlgorithmMetadata metadata;
                DirectoryInfo folder;

                try
                {
                    if (!manager.UnZipFile(packageFilePath, unZippedPath))
                    {
                        Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Algorithms), "Error managing Algorithm's package");
                        return traceError;
                    }

                    FileSystemHelper.EnsureExists(Paths.AlgorithmRuntimeFolder);
                    folder = new DirectoryInfo(unZippedPath);
                    // Metadata name comes from the package name, e.g. poly 12 and project "Boiler"
                    // give "0012_Boiler.xml".
                    var metadataFilename = string.Format("{0:D4}_{1}.xml", p, projectName);
                    metadata = AlgorithmMetadata.Read(folder, metadataFilename);

                    // Stays 0 when the metadata string does not match the pattern, which always
                    // passes the check below.
                    var runtimeVersion = 0;
                    var numberRegex = new Regex(@"TelevisGo_+(?<runversion>[0-9]+)+p0");
                    var m = numberRegex.Match(metadata.RuntimeVersion);
                    if (m.Success)
                    {
                        runtimeVersion = Convert.ToInt32(m.Groups["runversion"].Value);
                    }

                    // Rejects only when the application major version is below 7 and below the
                    // package's runtime version: major 6 with runtime 7 fails, major 6 with
                    // runtime 5 passes, and any major of 7 or more passes.
                    var applicationVersionMajor = Convert.ToInt32(VersionInfo.ApplicationVersion.Split(new [] {'.'}, 4)[0]);
                    if (applicationVersionMajor < 7 && applicationVersionMajor < runtimeVersion)
                    {
                        Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Algorithms), string.Format("Algorithm's Runtime version is not valid: {0}", runtimeVersion));
                        return Dalvato.Go.Constants.DictionaryConstants.ALGORITHMS_RUNTIME_VERSION_IS_NOT_COMPATIBLE[culture];
                    }
                }
                catch (Exception ex)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Algorithms), ex.Message, ex);
                    return traceError;
                }

                // The poly and project parsed from the file name, used to find the metadata, must
                // equal the metadata values that installation uses for folder and driver names.
                if (p != metadata.Poly || projectName != metadata.ProjectName)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Algorithms), "Poly and/or project name are not coherent with metadata information");
                    return traceError;
                }

                successful = PutAlgorithmPackage(previous, metadata, user, folder);
            }
            if (!successful)
            {
                return traceError;
            }

            CreateAlgorithmsMap();
            FileSystemHelper.SafeDelete(packageFilePath);
            return unitializedMessage;
        }

        /// <summary>
        /// Example: poly 12 and project "Boiler" give AlgorithmsDriversIdentifier +
        /// "0012_Boiler.bin"; PutAlgorithmPackage looks for this exact name in the package and
        /// RemoveAlgorithmDriver compares against it.
        /// </summary>
        internal static string GetDriverFileName(int poly, string projectName)
        {
            return string.Format("{0}{1:D4}_{2}.bin", GenericSettings.AlgorithmsDriversIdentifier, poly, projectName);
        }

        /// <summary>
        /// Installs a descriptor whose AssignedFamily is already set: a port subfolder plus batch
        /// and arguments files per available id, every top-level package file copied into the
        /// algorithm folder (GetFiles does not recurse), and the driver copied to the device driver
        /// folder, overwriting older copies.
        /// </summary>
        private void AlgorithmAdd(AlgorithmDescriptor algorithm, FileInfo[] allPackageFiles, FileInfo driverFile)
        {
            var assetsFi = new DirectoryInfo(Paths.AlgorithmRuntimeFolder);
            assetsFi.Attributes = FileAttributes.Normal;
            // Added to the map before Folder is read: FolderByPoly, which the descriptor was built
            // with, resolves only polys present in the map.
            _familyAlgorithmMap.Add(algorithm.AssignedFamily, algorithm);
            Directory.CreateDirectory(algorithm.Folder);
            var current = new DirectoryInfo(algorithm.Folder);
            foreach (var assignedId in algorithm.AvailableIds)
            {
                current.CreateSubdirectory(GetPort(assignedId).ToString(CultureInfo.InvariantCulture));
                CreateBatForInstance(algorithm.AssignedFamily, algorithm.Poly, assignedId, algorithm.CyclePeriod);
                CreateArgumentsForInstance(algorithm.AssignedFamily, algorithm.Poly, assignedId, algorithm.CyclePeriod);
            }

            foreach (var file in allPackageFiles)
            {
                File.Copy(file.FullName, Path.Combine(current.FullName, file.Name), true);
            }

            File.Copy(driverFile.FullName, Path.Combine(Paths.DeviceDriverFolder, driverFile.Name), true);

            // clear Factory cache otherwise the driver is ignored
            _supervisor.OldDam.DriverKeeper.ClearCache(true);
        }

        /// <summary>
        /// Reverse of AlgorithmAdd: stops the instances, deletes the folder, per-instance files and
        /// driver, then drops the descriptor; the rebuild from disk no longer finds the deleted
        /// folder.
        /// </summary>
        private void AlgorithmRemove(AlgorithmDescriptor algorithm)
        {
            TurnOff(algorithm.AvailableIds);
            FileSystemHelper.SafeDeleteFolder(algorithm.Folder);
            foreach (var deviceId in algorithm.AvailableIds)
            {
                var runBatInstanceFileNameTemplate = GetRunBatInstanceFileNameTemplate(algorithm.AssignedFamily,
                                                                                       algorithm.Poly,
                                                                                       GetPort(deviceId));
                FileSystemHelper.SafeDelete(Path.Combine(RuntimePath, runBatInstanceFileNameTemplate));

                var instanceArgumentsFileNameTemplate = GetInstanceArgumentsFileNameTemplate(deviceId.Address);
                FileSystemHelper.SafeDelete(Path.Combine(RuntimePath, instanceArgumentsFileNameTemplate));
            }
            var driverFileName = GetDriverFileName(algorithm.Poly, algorithm.ProjectName);
            FileSystemHelper.SafeDelete(Path.Combine(Paths.DeviceDriverFolder, driverFileName));

            _familyAlgorithmMap.Remove(algorithm);
            CreateFamilyAlgorithmMap();
        }

        #region Helper Methods

        /// <summary>
        /// Rewrites the port attribute of the first "auth" element in the runtime configuration to
        /// DataTransferPullModeServerPort when it differs. A missing or empty attribute is left
        /// alone and still reported as aligned; a missing file, bad XML or a value short.Parse
        /// rejects gives false.
        /// </summary>
        private bool AlignDataTransferPort()
        {
            try
            {
                var xml = new XmlDocument();
                var path = Path.Combine(Paths.AlgorithmRuntimeFolder, "LLExecTelevis.conf");
                xml.Load(path);
                var nodeList = xml.SelectNodes("/llexecconfig/plugins/plugin/config/auth");
                if (nodeList == null || nodeList.Count == 0 || nodeList[0]?.Attributes == null)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Algorithms), "Missing proper 'auth' element or from '" + path + "'.");
                    return false;
                }
                
                var portNode = nodeList[0].Attributes["port"];
                if (portNode != null && !string.IsNullOrEmpty(portNode.Value) && short.Parse(portNode.Value) != GenericSettings.DataTransferPullModeServerPort)
                {
                    portNode.Value = "" + GenericSettings.DataTransferPullModeServerPort;
                    xml.Save(path);
                    return true;
                }

                Tracer.Trace(TraceLevel.Info.Scope(TraceScopes.Algorithms), "Data Transfer Port is aligned with Runtime");
                return true;
            }
            catch (Exception e)
            {
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Algorithms), "Cannot align Data Transfer Port", e);
                return false;
            }
        }

        /// <summary>
        /// Kills gateway processes without waiting for them to exit; the first failing Kill ends
        /// the loop and returns false.
        /// </summary>
        private bool CheckAndKillGatewayInstances()
        {
            var ok = true;
            try
            {
                // kill any zombie process of other gateway instances
                var gatewayZombieInstances = Process.GetProcessesByName(GatewayProcessName);
                foreach (var gatewayZombieInstance in gatewayZombieInstances)
                {
                    gatewayZombieInstance.Kill();
                }
            }
            catch
            {
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// An instance process counts as a zombie when its pid is not in _pidDeviceIdMap. Returns
        /// true if at least one was killed; errors are swallowed and merely stop the loop.
        /// </summary>
        private bool CheckAndKillZombieProcess()
        {
            var result = false;
            try
            {
                var zombies = Process.GetProcessesByName(InstanceProcessName).Where(p => !(_pidDeviceIdMap.ContainsA(p.Id)));
                foreach (var zombie in zombies)
                {
                    zombie.Kill();
                    result = true;
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Rebuilds the site from disk: a fresh CompactSite holding the algorithm interface, then
        /// one PhysicalDevice per available id of each installed algorithm, with the poly as model
        /// number and the project name as model name, which FolderByDevice later reads back.
        /// GetPhysicalInterface also ensures the supervisor has the algorithm network.
        /// </summary>
        private void CreateAlgorithmsMap()
        {
            lock (_fileSystemLock)
            {
                _fakeAllInstances = new CompactSite(true);

                var networkInterface = GetPhysicalInterface();
                _fakeAllInstances.Add(InterfaceCoordinates.AlgorithmsInterfaceCoordinates, networkInterface);

                CreateFamilyAlgorithmMap();
                foreach (var algorithm in _familyAlgorithmMap.BValues)
                {
                    var poly = algorithm.Poly;
                    foreach (var id in algorithm.AvailableIds)
                    {
                        var device = new PhysicalDevice(InterfaceCoordinates.AlgorithmsInterfaceCoordinates + id)
                            {
                                Site = networkInterface.Site,
                                IdentificationInformation =
                                {
                                    ModelNumber = (uint) poly
                                },
                                ModelName = algorithm.ProjectName
                            };
                        _fakeAllInstances.Add(device);
                    }
                }
                _fakeAllInstances.EndEdit();
            }
        }

        /// <summary>
        /// Writes the instance command line to "&lt;runtime&gt;\NNN.txt", keyed by address alone;
        /// TurnOn passes it to the process and GetPlcPeriod parses it. Example: family 3, poly 12,
        /// address 7 (port 5007), 60 s gives " -f &lt;rt&gt;\&lt;conf&gt; -wp &lt;rt&gt;\03_0012
        /// -ap &lt;rt&gt;\03_0012\5007 -p 5007 -ta LLExec5007 -rem -io 60000000".
        /// </summary>
        private string CreateArgumentsForInstance(int assignedFamily, int poly, DeviceId deviceId, TimeSpan plcPeriod)
        {
            var assetsFi = new DirectoryInfo(Paths.AlgorithmRuntimeFolder);
            var algorithmFolder = assetsFi.FullName;

            var port = GetPort(deviceId);
            // Period in microseconds; the "{10:0}" format prints it without decimals, so 1.5 ms
            // becomes 1500.
            var plcPeriodMicros = plcPeriod.TotalMilliseconds * 1000;

            var variabilityVector = string.Format(
                " -f {0}\\LLExecTelevis.conf" +
                " -wp {1}\\{2:D2}_{3:D4}" +
                " -ap {4}\\{5:D2}_{6:D4}\\{7:D4}" +
                " -p {8:D4}" +
                " -ta LLExec{9:D4}" +
                " -rem" +
                " -io {10:0}",
                algorithmFolder, algorithmFolder, assignedFamily, poly, algorithmFolder, assignedFamily, poly, port, port, port, plcPeriodMicros);

            var instanceArgumentsFileNameTemplate = GetInstanceArgumentsFileNameTemplate(deviceId.Address);
            var full = Path.Combine(algorithmFolder, instanceArgumentsFileNameTemplate);
            FileSystemHelper.SafeDelete(full);
            File.WriteAllText(full, variabilityVector.TrimEnd(Environment.NewLine.ToCharArray()));
            return variabilityVector;
        }

        /// <summary>
        /// Writes the same command line, prefixed with the executable path and followed by "pause",
        /// to a hidden "run_FF_PPPP_PORT.bat", e.g. "run_03_0012_5007.bat". TurnOn does not use
        /// this file; it starts the process from the .txt arguments.
        /// </summary>
        private void CreateBatForInstance(int assignedFamily, int poly, DeviceId deviceId, TimeSpan plcPeriod)
        {
            var assetsFi = new DirectoryInfo(Paths.AlgorithmRuntimeFolder);
            var algorithmFolder = assetsFi.FullName;

            var port = GetPort(deviceId);
            var plcPeriodMicros = plcPeriod.TotalMilliseconds * 1000;

            var variabilityVector = string.Format(
                @"{0}\LLExec -f {1}\LLExecTelevis.conf -wp {2}\{3:D2}_{4:D4} -ap {5}\{6:D2}_{7:D4}\{8:D4} -p {9:D4} -ta LLExec{10:D4} -rem -io {11:0} ",
                algorithmFolder, algorithmFolder, algorithmFolder, assignedFamily, poly, algorithmFolder, assignedFamily, poly, port, port, port, plcPeriodMicros);

            var lines = new[] { variabilityVector, "pause" };
            var runBatInstanceFileNameTemplate = GetRunBatInstanceFileNameTemplate(assignedFamily, poly, port);
            var path = Path.Combine(algorithmFolder, runBatInstanceFileNameTemplate);
            File.WriteAllLines(path, lines);
            File.SetAttributes(path, FileAttributes.Hidden);
        }

        /// <summary>
        /// Rebuilds the map from the runtime folder's direct subfolders: the first
        /// "&lt;digits&gt;_&lt;digits&gt;" match in each full path gives family and poly, e.g.
        /// "...\03_0012" gives family 3, poly 12. Folders without a match or with unparsable
        /// numbers are skipped; on a duplicate family or poly the first folder enumerated wins and
        /// later ones are logged as alarms.
        /// </summary>
        private void CreateFamilyAlgorithmMap()
        {
            _familyAlgorithmMap.Clear();
            foreach (var folder in Directory.GetDirectories(RuntimePath))
            {
                int? poly;

                var matches = Regex.Matches(folder, @"(?<family>\d+)_(?<poly>\d+)");
                if (matches.Count == 0)
                {
                    continue;
                }

                poly = matches[0].Groups["poly"].Value.TryParse<int>();
                var family = matches[0].Groups["family"].Value.TryParse<int>();
                if (!poly.HasValue || !family.HasValue)
                {
                    continue;
                }

                if (_familyAlgorithmMap.ContainsA(family.Value))
                {
                    Tracer.Trace(TraceLevel.Alarm.Scope(TraceScopes.Algorithms), string.Format("Duplicate FAA ({0}) has been found.", family.Value));
                    continue;
                }
                if (_familyAlgorithmMap.BValues.Any(a => a.Poly == poly.Value))
                {
                    Tracer.Trace(TraceLevel.Alarm.Scope(TraceScopes.Algorithms), string.Format("Duplicate POLY ({0}) has been found.", poly.Value));
                    continue;
                }

                var algorithm = AlgorithmDescriptor.Create(folder, poly, FolderByPoly);
                algorithm.AssignedFamily = family.Value;
                _familyAlgorithmMap.Add(family.Value, algorithm);
            }
        }

        /// <summary>
        /// Compares the requested ids (first 20) with devices already on the algorithm interface.
        /// With no difference nothing happens; otherwise every instance is turned off and all
        /// requested ones restarted, unchanged ones included, waiting only when every start
        /// succeeded. Unrequested devices are removed and new ones created from their family's
        /// template; ids of a family not in the map are ignored.
        /// </summary>
        private void DiscoverAlgorithmInstances(IEnumerable<DeviceId> selectedInstances)
        {
            var selected = selectedInstances.Take(MaximumNumberOfActiveInstances).ToList();
            EnsureAlgorithmInterfaceExistence();
            var current = _supervisor.Runtime.Equipment.GetDevices().Where(d => d.Coordinates.InterfaceCoordinates == InterfaceCoordinates.AlgorithmsInterfaceCoordinates).Select(d => d.Coordinates.DeviceId).ToList();
            var necessityOfRemoval = current.Where(d => !selected.Contains(d)).ToList();
            var necessityOfAdding = selected.Where(d => !current.Contains(d)).ToList();

            if (necessityOfRemoval.Count == 0 && necessityOfAdding.Count == 0)
            {
                return;
            }

            TurnOffAll();
            if (TurnOn(selected))
            {
                var count = selected.Count;
                WaitForInstances(count);
            }

            _supervisor.RemoveDevices(necessityOfRemoval.Select(d => InterfaceCoordinates.AlgorithmsInterfaceCoordinates + d));

            // Grouping by family lets one CreateAndAddDevices call add all new ids sharing a
            // template.
            foreach (var family in necessityOfAdding.GroupBy(id => Convert.ToInt32(id.Family)))
            {
                if (_familyAlgorithmMap.ContainsA(family.Key))
                {
                    var algTemplate = _familyAlgorithmMap.GetB(family.Key);

                    var pp = new CreateAndAddDevicesArguments
                        {
                            SourceTemplate = algTemplate.Template,
                            InterfaceCoordinates = InterfaceCoordinates.AlgorithmsInterfaceCoordinates,
                            DeviceIds = DeviceId.EmptyRange.Add(family),
                            OverriddenCommunication = GetCommunicationInformation(),
                            MaintainMetadataOnReplacement = true
                        };
                    _supervisor.CreateAndAddDevices(pp);
                }
            }
        }

        /// <summary>
        /// An existing algorithm network is only re-aligned; otherwise one is added as Modbus TCP
        /// on the local address at ModbusTcpPortForAlgorithms, the port the gateway gets as its
        /// second argument.
        /// </summary>
        private void EnsureAlgorithmInterfaceExistence()
        {
            if (_supervisor.Runtime.Equipment[InterfaceCoordinates.AlgorithmsInterfaceCoordinates] != null)
            {
                _supervisor.Runtime.AlignIfNeeded(InterfaceCoordinates.AlgorithmsInterfaceCoordinates, true);
                return;
            }

            var mode = new InterfaceSettings(new ModbusTcpIpInterface(new IPEndPoint(new IPAddress(UDPSettings.DefaultLocalhostAddress), (int)GenericSettings.ModbusTcpPortForAlgorithms)), NetworkProtocol.ModbusTcp, ListOfPortSettings.Default);
            _supervisor.AddNewNetwork(mode, FieldBusCommunicationSettings.ModbusTcpAdapter, out _, InterfaceCoordinates.AlgorithmsInterfaceCoordinates);
        }

        /// <summary>
        /// Resolves through the family map, so a poly not installed, or a map not yet built, gives
        /// null. Example: poly 12 in family 3 gives "&lt;runtime&gt;\03_0012".
        /// </summary>
        private string FolderByPoly(int poly)
        {
            var algorithm = GetAlgorithm(poly);
            if (algorithm == null)
            {
                return null;
            }
            return FileSystemHelper.Combine(RuntimePath, string.Format("{0:D2}_{1:D4}", algorithm.AssignedFamily, poly));
        }

        private AlgorithmDescriptor GetAlgorithm(int poly)
        {
            return _familyAlgorithmMap.BValues.FirstOrDefault(a => a.Poly == poly);
        }

        /// <summary>
        /// Copies the default ModbusTcp port settings into the communication info that new instance
        /// devices receive as their overridden communication.
        /// </summary>
        private CommunicationInformation GetCommunicationInformation()
        {
            var serial = ListOfPortSettings.Default[NetworkProtocol.ModbusTcp] as FullSerialPortSettings;
            return new CommunicationInformation
                {
                    BaudRate = serial.BaudRate,
                    DataBits = serial.DataBits,
                    Parity = serial.Parity,
                    Protocol = DeviceProtocol.Modbus,
                    StopBits = serial.StopBits
                };
        }

        /// <summary>
        /// Example: address 7 gives "007.txt"; the name carries no family or poly.
        /// </summary>
        private string GetInstanceArgumentsFileNameTemplate(int address)
        {
            return string.Format("{0:D3}.txt", address);
        }

        /// <summary>
        /// Builds the interface object for the cached site and, as a side effect, ensures the
        /// supervisor's own algorithm network exists.
        /// </summary>
        private PhysicalInterface GetPhysicalInterface()
        {
            var mode = new InterfaceSettings(new ModbusTcpIpInterface(new IPEndPoint(new IPAddress(UDPSettings.DefaultLocalhostAddress), (int)GenericSettings.ModbusTcpPortForAlgorithms)), NetworkProtocol.ModbusTcp, ListOfPortSettings.Default);
            var networkInterface = new PhysicalInterface(InterfaceCoordinates.AlgorithmsInterfaceCoordinates, mode, FieldBusCommunicationSettings.EthernetAdapter);

            EnsureAlgorithmInterfaceExistence();
            return networkInterface;
        }

        /// <summary>
        /// The greedy project group leaves only the text after the last dot as extension, e.g.
        /// "0012_Boiler.v2.zip" gives (12, "Boiler.v2"). Null when the name does not match or the
        /// poly lies outside both the demo and the algorithm ranges of Polys.
        /// </summary>
        private (int, string)? GetPolyAndProjectNameFromPackageName(string savedFilePath)
        {
            var fileName = new FileInfo(savedFilePath).Name;
            var regex = new Regex(@"^(?<poly>\d+)_(?<package>.+)\.(?<extension>.+)$");
            var m = regex.Match(fileName);

            if (!m.Success)
            {
                return null;
            }

            var poly = Convert.ToInt32(m.Groups["poly"].Value);
            var project = m.Groups["package"].Value;

            if (!((poly >= (int) Polys.SoftplcDemoMin && poly <= (int) Polys.SoftplcDemoMax)
                || (poly >= (int) Polys.AlgorithmsMin && poly <= (int) Polys.AlgorithmsMax)))
            {
                return null;
            }

            return (poly, project);
        }

        /// <summary>
        /// Example: family 3, poly 12, port 5007 give "run_03_0012_5007.bat".
        /// </summary>
        private string GetRunBatInstanceFileNameTemplate(int family, int poly, int port)
        {
            return string.Format("run_{0:D2}_{1:D4}_{2:D4}.bat", family, poly, port);
        }

        /// <summary>
        /// Needs the driver named by GetDriverFileName inside the package; the mask is injected
        /// into it and a descriptor built from metadata. An upgrade keeps the previous family, so
        /// folder names stay the same, and removes the old installation first; a new package takes
        /// NextGoodFamily and fails when none is free. Any exception is traced and gives false.
        /// </summary>
        private bool PutAlgorithmPackage(AlgorithmDescriptor previous, AlgorithmMetadata metadata, User user, DirectoryInfo unzippedPackageFolderInfo)
        {
            if (metadata == null || unzippedPackageFolderInfo == null)
            {
                return false;
            }

            var poly = metadata.Poly;

            var projectName = metadata.ProjectName;
            CreateFamilyAlgorithmMap();

            try
            {
                var allPackageFiles = unzippedPackageFolderInfo.GetFiles();
                var driverFileName = GetDriverFileName(poly, projectName);
                var driverFiles = unzippedPackageFolderInfo.GetFiles(driverFileName);
                if (driverFiles.Length == 0)
                {
                    return false;
                }

                var driverFi = driverFiles[0];
                uint? previousMask;
                bool previousDelta;
                // Works on the unzipped driver file, before AlgorithmAdd copies it into the driver
                // folder.
                Driver.InjectMaskIfNotPresent(driverFi.FullName, MaskNumber, out previousMask, out previousDelta);
                var fixedPoly = Convert.ToInt32(poly);
                var newAlgorithm = new AlgorithmDescriptor(FolderByPoly)
                    {
                        DriverFilePath = driverFi.FullName,
                        Mask = metadata.FirmwareMask,
                        Poly = fixedPoly,
                        MaximumNumberOfInstances = Convert.ToInt32(metadata.MaxInstances),
                        ProjectName = metadata.ProjectName,
                        RuntimeVersion = metadata.RuntimeVersion,
                        CyclePeriodInMicroSecs = metadata.PlcPeriodInMicroSeconds
                    };

                if (previous != null)
                {
                    // Family copied before AlgorithmRemove, which rebuilds the map from disk after
                    // the old folder is gone.
                    newAlgorithm.AssignedFamily = previous.AssignedFamily;
                    AlgorithmRemove(previous);
                    var previousInfo = new AlgorithmInfo
                    {
                        Poly = newAlgorithm.Poly,
                        MaximumNumberOfInstances = newAlgorithm.MaximumNumberOfInstances,
                        AssignedFamily = newAlgorithm.AssignedFamily,
                        AvailableIds = newAlgorithm.AvailableIds,
                        ProjectName = newAlgorithm.ProjectName,
                        Folder = newAlgorithm.Folder,
                        RuntimeVersion = newAlgorithm.RuntimeVersion,
                        CyclePeriod = newAlgorithm.CyclePeriodInMicroSecs
                    };
                    UserAction.Instance.Trace(user, UserActivityLoggingType.UpdatingAlgorithmPackage, "{{{0}}} {1} {{{2}}} {3} {{{4}}} {5} {{{6}}} {7} {{{8}}} {9} {{{10}}} {11}", previousInfo);
                }
                else
                {
                    var next = NextGoodFamily;
                    if (next == null)
                    {
                        return false;
                    }
                    newAlgorithm.AssignedFamily = next.Value;
                }
                AlgorithmAdd(newAlgorithm, allPackageFiles, driverFi);

                UserAction.Instance.Trace(user, UserActivityLoggingType.UploadingAlgorithmPackage, "{{{0}}} {1} {{{2}}} {3} {{{4}}} {5} {{{6}}} {7} {{{8}}} {9} {{{10}}} {11}", new AlgorithmInfo(newAlgorithm.Poly, newAlgorithm.MaximumNumberOfInstances, newAlgorithm.AssignedFamily, newAlgorithm.AvailableIds, newAlgorithm.ProjectName, newAlgorithm.Folder, newAlgorithm.RuntimeVersion, newAlgorithm.CyclePeriodInMicroSecs));
                UserAction.Instance.Trace(user, UserActivityLoggingType.AlgorithmsDriversDiscovering, "{{{0}}} {1} {{{2}}} {3} {{{4}}} {5}", new AlgorithmsDriversReloading(GenericSettings.AlgorithmsDriversReloading.Value.ToString(), "Uploading Algorithm Package", driverFileName));
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Error, ex.Message);
                return false;
            }
            return true;
        }

        private void RemoveAlgorithmInterface()
        {
            _supervisor.RemoveNetwork(InterfaceCoordinates.AlgorithmsInterfaceCoordinates);
        }

        /// <summary>
        /// Order matters: unmapped processes are killed while the map still identifies tracked
        /// ones, then the map is cleared. Tracked processes are only forgotten, not killed, so a
        /// later Reset treats them as unmapped.
        /// </summary>
        private void Reset()
        {
            CheckAndKillZombieProcess();
            _pidDeviceIdMap.Clear();
        }

        /// <summary>
        /// An id without a recorded pid counts as already off. The entry goes only after Kill
        /// succeeds; if the pid no longer runs, GetProcessById throws, false is returned and the
        /// stale entry stays until Reset.
        /// </summary>
        private bool TurnOff(DeviceId address)
        {
            try
            {
                int pid;
                if (!_pidDeviceIdMap.TryGetValueA(address, out pid))
                {
                    return true;
                }

                var process = Process.GetProcessById(pid);
                process.Kill();
                _pidDeviceIdMap.Remove(address);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true without starting anything while the recorded pid still belongs to a running
        /// process; otherwise GetProcessById throws and the stale entry is dropped before a new
        /// start.
        /// </summary>
        private bool TurnOn(DeviceId address)
        {
            var isAlreadyAlive = false;
            try
            {
                int pid;
                if (_pidDeviceIdMap.TryGetValueA(address, out pid))
                {
                    var p = Process.GetProcessById(pid);
                    isAlreadyAlive = true;
                }
            }
            catch
            {
                if (_pidDeviceIdMap.ContainsB(address))
                {
                    _pidDeviceIdMap.Remove(address);
                }
                isAlreadyAlive = false;
            }
            if (isAlreadyAlive)
            {
                return true;
            }

            Process llExecProcess;
            try
            {
                llExecProcess = new Process
                {
                    StartInfo =
                        {
                            FileName = Path.Combine(RuntimePath, InstanceExecutable)
                        }
                };

                // Arguments come from this address's "NNN.txt"; with no such file the process
                // starts with empty arguments.
                var path = Directory.GetFiles(RuntimePath, GetInstanceArgumentsFileNameTemplate(address.Address));
                var variabilityVector = string.Empty;
                foreach (var p in path)
                {
                    using (StreamReader sr = new StreamReader(Path.Combine(RuntimePath, p)))
                    {
                        variabilityVector = sr.ReadToEnd();
                    }
                }

                llExecProcess.StartInfo.Arguments = variabilityVector.TrimEnd(Environment.NewLine.ToCharArray());
                llExecProcess.StartInfo.CreateNoWindow = true;
                llExecProcess.StartInfo.UseShellExecute = false;
                // Output is redirected and drained asynchronously; its content is discarded.
                llExecProcess.StartInfo.RedirectStandardError = true;
                llExecProcess.StartInfo.RedirectStandardOutput = true;
                llExecProcess.Start();
                llExecProcess.BeginOutputReadLine();
                llExecProcess.BeginErrorReadLine();

                // Optional grace period in ms: an instance that has already exited with a non-zero
                // code counts as failed, while one still running or exited with code 0 is recorded
                // as started.
                var sleepTime = GenericSettings.AlgorithmsInstanceKickSleepTime;
                if (sleepTime > 0)
                {
                    System.Threading.Thread.Sleep(sleepTime);
                    if (llExecProcess.HasExited && llExecProcess.ExitCode != 0)
                    {
                        Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Algorithms), string.Format("An error occurred while starting the runtime instance for algorithm at {0}. Exit code = {1}", address, llExecProcess.ExitCode));
                        return false;
                    }
                    Tracer.Trace(TraceLevel.Info2.Scope(TraceScopes.Algorithms), string.Format("Instance for algorithm at {0} did not exit within {1}ms (this is a good thing, in case you were wondering).", address, sleepTime));
                }
                // Recorded only after a successful start, so TurnOff and Reset see just processes
                // started here.
                _pidDeviceIdMap.Add(llExecProcess.Id, address);
                UserAction.Instance.Trace(null, UserActivityLoggingType.InstanceStart, "{{{0}}} {1} {{{2}}} {3}", new Container4DataOf2MembersInfo { Member1 = llExecProcess.Id.ToString(), Member2 = address.ToString() });
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Algorithms), "An error occurred while starting the runtime instance for algorithm at " + address, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Polls every 100 ms until exactly n instance processes exist, counted by name whether
        /// tracked or not, or 15 s pass; it returns nothing, so the caller continues either way.
        /// </summary>
        private void WaitForInstances(int n)
        {
            var fivesec = DateTime.Now + TimeSpan.FromSeconds(15);
            bool bootOK;
            do
            {
                System.Threading.Thread.Sleep(100);
                var instances = Process.GetProcessesByName(InstanceProcessName);
                bootOK = instances.Length == n;
            } while (!bootOK && DateTime.Now < fivesec);
        }
        #endregion
        #endregion
    }
}
