/*
 * Describes one algorithm package found in a folder. Create reads the package's XML metadata,
 * copies the matching driver into the device driver folder and fills the descriptor; it returns
 * null when either file is missing. The descriptor then exposes the device ids an instance may
 * take, which are a 16-address family minus reserved ids, capped by the instance limit. It also
 * builds the device template from the copied driver on first use.
 */
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.ParadigmChange;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Lean.Profiles;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Trace;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

#nullable enable

namespace Dalvato.Go.Supervisor.Algorithms
{
    internal class AlgorithmDescriptor
    {
        private const int MaxNumberOfInstances = 14;
        private int _assignedFamily;
        private int _maximumNumberOfInstances;
        private LeanDeviceTemplate? _template;
        //These must never be taken by any replacement algo, otherwise they'll reserved and it won't be possible to remotizzare the object
        private readonly DeviceId[] _reservedIds = [new(0), new(0xEE), new(0xFF)];

        public AlgorithmDescriptor(Func<int, string> folderFinder)
        {
            FolderFinder = folderFinder ?? throw new ArgumentNullException(nameof(folderFinder));
        }

        /// <summary>
        /// Bounded by Utilities.Between to 0–15, matching the 16 families of 16 addresses that
        /// Family spreads over ids 0 to 255.
        /// </summary>
        public int AssignedFamily { get => Utilities.Between(_assignedFamily, 0, 15); set => _assignedFamily = value; }
        /// <summary>
        /// Reserved ids are dropped before Take applies the limit. For example, family 0 gives ids
        /// 1–15, and a limit of 14 keeps ids 1–14.
        /// </summary>
        public IEnumerable<DeviceId> AvailableIds => Family(AssignedFamily).Take(MaximumNumberOfInstances);
        /// <summary>
        /// Converts microseconds to milliseconds, so 5000 becomes 5 ms; the 1d factor keeps
        /// sub-millisecond fractions.
        /// </summary>
        public TimeSpan CyclePeriod => TimeSpan.FromMilliseconds(CyclePeriodInMicroSecs * 1d / 1000d);
        public long CyclePeriodInMicroSecs { get; set; }
        public string DriverFilePath { get; set; }
        public string Folder => FolderFinder.Invoke(Poly);

        public int Mask { get; set; }

        public int MaximumNumberOfInstances
        {
            get => Utilities.Between(_maximumNumberOfInstances, 1, MaxNumberOfInstances);
            // Values above 14 are stored as 14 and traced. Lower values, including zero or
            // negatives, are stored as given and bounded only by the getter.
            set
            {
                if (value <= MaxNumberOfInstances)
                    _maximumNumberOfInstances = value;
                else
                {
                    _maximumNumberOfInstances = MaxNumberOfInstances;
                    Tracer.Trace(TraceLevel.Info, typeof(AlgorithmDescriptor), $"{nameof(MaximumNumberOfInstances)}.Set", null, $"Applied limit of {MaxNumberOfInstances} Maximum Number Of Instances. Value of {value} has been rewritten");
                }
            }
        }

        public int Poly { get; set; }
        public string ProjectName { get; set; }
        public string RuntimeVersion { get; set; }
        /// <summary>
        /// Built on first read and cached. Because ??= stores nothing on a null result, a failed
        /// build is retried on each read, and later property changes never refresh a cached
        /// template.
        /// </summary>
        public LeanDeviceTemplate Template => _template ??= GetTemplateForAlgorithm(DriverFilePath, Mask, Poly, ProjectName);
        private Func<int, string> FolderFinder { get; }

        /// <summary>
        /// A null poly makes the pattern "_*.xml", and only the first matching file is read. Poly
        /// and the other properties come from the metadata, not from the argument.
        /// </summary>
        public static AlgorithmDescriptor? Create(string folderPath, int? poly, Func<int, string> folderFinder)
        {
            var algorithm = new AlgorithmDescriptor(folderFinder);
            var folder = new DirectoryInfo(folderPath);
            var metadataFile = folder.GetFiles($"{poly}_*.xml").FirstOrDefault();

            if (metadataFile == null)
                return null;

            var metadata = AlgorithmMetadata.Read(new DirectoryInfo(folderPath), metadataFile.Name);

            algorithm.MaximumNumberOfInstances = metadata.MaxInstances;
            algorithm.Mask = metadata.FirmwareMask;
            algorithm.Poly = metadata.Poly;
            algorithm.ProjectName = metadata.ProjectName;
            algorithm.RuntimeVersion = metadata.RuntimeVersion;
            algorithm.CyclePeriodInMicroSecs = metadata.PlcPeriodInMicroSeconds;

            var driverName = AlgorithmManager.GetDriverFileName(algorithm.Poly, algorithm.ProjectName);
            var driverFileInFolder = GetAlgorithmDriver(driverName, folder);

            if (driverFileInFolder == null)
                return null;

            algorithm.DriverFilePath = driverFileInFolder;

            return algorithm;
        }

        /// <summary>
        /// Returns the copy's path in Paths.DeviceDriverFolder. An existing file there is left
        /// untouched, so a driver in the package never replaces an earlier copy.
        /// </summary>
        private static string GetAlgorithmDriver(string fileName, DirectoryInfo folderPath)
        {
            var sourceDriver = folderPath.GetFiles(fileName).FirstOrDefault();

            if (sourceDriver == null)
                return null;

            var destination = Path.Combine(Paths.DeviceDriverFolder, sourceDriver.Name);

            if (!File.Exists(destination))
                sourceDriver.CopyTo(destination, overwrite: true);

            return destination;
        }

        /// <summary>
        /// Yields family*16 through family*16+15 in ascending order, skipping reserved ids; for
        /// family 15 that is 240 to 254.
        /// </summary>
        private IEnumerable<DeviceId> Family(int family)
        {
            for (var address = family * 16; address < (family + 1) * 16; address++)
            {
                var current = new DeviceId(address);

                if (!_reservedIds.Contains(current))
                    yield return current;
            }
        }

        /// <summary>
        /// Loads only the four driver parts the template needs. Returns null if loading fails or no
        /// template info exists for the model built from mask and poly.
        /// </summary>
        private LeanDeviceTemplate? GetTemplateForAlgorithm(string driverFile, int mask, int poly, string modelName)
        {
            var driver = new Driver { ToolInUse = Tool.DBM };

            if (!driver.LoadBinaryDriverParts(driverFile, DriverParts.DevApplParameter | DriverParts.DevApplMetadata | DriverParts.MenuPage | DriverParts.DesignerCfg))
                return null;

            var templateData = LeanTemplateInfoExtractor.GetTemplateInfo(driver, new ModelID((uint)mask, (uint)poly) { ModelName = modelName });

            if (templateData == null)
                return null;

            var templateConverter = new LeanDamToBusinessTemplateConverter();

            var template = templateConverter.Convert(templateData, driver);

            return template;
        }
    }
}
