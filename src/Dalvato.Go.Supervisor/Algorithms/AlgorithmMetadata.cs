using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Dalvato.Go.Supervisor.Algorithms
{
    /// <summary>
    /// The metadata file of an algorithm package ("&lt;poly&gt;_&lt;project&gt;.xml", e.g.
    /// "0123_Rack.xml"): the poly, project name, runtime version, maximum number of instances,
    /// firmware mask and PLC cycle period (µs), one element each under the document's root.
    /// </summary>
    internal sealed class AlgorithmMetadata
    {
        public int Poly { get; private set; }
        public string ProjectName { get; private set; }
        public string RuntimeVersion { get; private set; }
        public int MaxInstances { get; private set; }
        public int FirmwareMask { get; private set; }
        public long PlcPeriodInMicroSeconds { get; private set; }

        /// <summary>
        /// Reads the metadata file of the folder; throws when the file is missing, isn't XML or
        /// lacks an element.
        /// </summary>
        public static AlgorithmMetadata Read(DirectoryInfo folder, string fileName)
        {
            XElement root = XDocument.Load(Path.Combine(folder.FullName, fileName)).Root;
            return new AlgorithmMetadata
            {
                Poly = int.Parse(Value(root, nameof(Poly)), CultureInfo.InvariantCulture),
                ProjectName = Value(root, nameof(ProjectName)),
                RuntimeVersion = Value(root, nameof(RuntimeVersion)),
                MaxInstances = int.Parse(Value(root, nameof(MaxInstances)), CultureInfo.InvariantCulture),
                FirmwareMask = int.Parse(Value(root, nameof(FirmwareMask)), CultureInfo.InvariantCulture),
                PlcPeriodInMicroSeconds = long.Parse(Value(root, nameof(PlcPeriodInMicroSeconds)), CultureInfo.InvariantCulture),
            };
        }

        private static string Value(XElement root, string name)
        {
            XElement element = root.Elements().FirstOrDefault(e => string.Equals(e.Name.LocalName, name, StringComparison.OrdinalIgnoreCase));
            if (element == null)
                throw new FormatException($"The algorithm metadata lacks {name}.");
            return element.Value.Trim();
        }
    }
}
