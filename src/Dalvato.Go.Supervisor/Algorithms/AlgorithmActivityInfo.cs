using System.Collections.Generic;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Supervisor.Algorithms
{
    /// <summary>
    /// An algorithm package as the user activity log records its upload, upgrade and removal.
    /// </summary>
    public struct AlgorithmInfo
    {
        public AlgorithmInfo(int poly, int maximumNumberOfInstances, int assignedFamily, IEnumerable<DeviceId> availableIds, string projectName, string folder, string runtimeVersion, long cyclePeriod)
            : this()
        {
            Poly = poly;
            MaximumNumberOfInstances = maximumNumberOfInstances;
            AssignedFamily = assignedFamily;
            AvailableIds = availableIds;
            ProjectName = projectName;
            Folder = folder;
            RuntimeVersion = runtimeVersion;
            CyclePeriod = cyclePeriod;
        }

        public int Poly { get; set; }

        public int MaximumNumberOfInstances { get; set; }

        public int AssignedFamily { get; set; }

        public IEnumerable<DeviceId> AvailableIds { get; set; }

        public string ProjectName { get; set; }

        public string Folder { get; set; }

        public string RuntimeVersion { get; set; }

        /// <summary>The PLC cycle period, in microseconds.</summary>
        public long CyclePeriod { get; set; }
    }

    /// <summary>
    /// A reload of the algorithms' drivers as the user activity log records it: the setting's
    /// value, what asked for it and the driver file.
    /// </summary>
    public struct AlgorithmsDriversReloading
    {
        public AlgorithmsDriversReloading(string value, string origin, string driverFileName)
            : this()
        {
            Value = value;
            Origin = origin;
            DriverFileName = driverFileName;
        }

        public string Value { get; set; }

        public string Origin { get; set; }

        public string DriverFileName { get; set; }
    }

    /// <summary>Two values the user activity log records together (e.g. a process id and an address).</summary>
    public struct Container4DataOf2MembersInfo
    {
        public string Member1 { get; set; }

        public string Member2 { get; set; }
    }
}
