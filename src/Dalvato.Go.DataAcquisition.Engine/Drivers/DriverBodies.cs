namespace Dalvato.Go.DataAcquisition.Engine.Drivers
{
    using System;
    using System.Collections.Generic;
    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.RVD;

    /// <summary>
    /// The body the automatic acquisition runs on: resources, network commands, writes.
    /// </summary>
    [Serializable]
    [ArchiveType(20003)]
    [ArchiveType(22010, typeof(SerializableDictionary<uint, ResourceSpecification>))]
    [ArchiveType(23001, typeof(SerializableDictionary<uint, NetCommandSpecification>))]
    [ArchiveType(24500, typeof(SerializableDictionary<string, WriteSpecification>))]
    [ArchiveType(24501, typeof(SerializableDictionary<string, WriteArgumentSpecification>))]
    public class AutoAcquisitionBody
    {
        private const uint RESOURCES_PID = 1;
        private const uint NET_COMMANDS_PID = 2;
        private const uint WRITE_OPERATIONS_PID = 3;
        private const uint WRITE_ARGUMENTS_PID = 4;
        private const uint PRE_DISCOVERY_PROGRAM_PID = 5;
        private const uint PRE_ACQUISITION_LOOP_PROGRAM_PID = 6;
        private const uint ON_START_ACQUISITION_PROGRAM_PID = 7;
        private const uint ON_STOP_ACQUISITION_PROGRAM_PID = 8;

        public AutoAcquisitionBody()
        {
            Resources = new SerializableDictionary<uint, ResourceSpecification>();
            NetCommands = new SerializableDictionary<uint, NetCommandSpecification>();
            WriteOperations = new SerializableDictionary<string, WriteSpecification>();
            WriteArguments = new SerializableDictionary<string, WriteArgumentSpecification>();
        }

        [ArchiveProperty(RESOURCES_PID)]
        public SerializableDictionary<uint, ResourceSpecification> Resources { get; set; }

        [ArchiveProperty(NET_COMMANDS_PID)]
        public SerializableDictionary<uint, NetCommandSpecification> NetCommands { get; set; }

        [ArchiveProperty(WRITE_OPERATIONS_PID)]
        public SerializableDictionary<string, WriteSpecification> WriteOperations { get; set; }

        [ArchiveProperty(WRITE_ARGUMENTS_PID)]
        public SerializableDictionary<string, WriteArgumentSpecification> WriteArguments { get; set; }

        [ArchiveProperty(PRE_DISCOVERY_PROGRAM_PID)]
        public EProgram PreDiscoveryProgram { get; set; }

        [ArchiveProperty(PRE_ACQUISITION_LOOP_PROGRAM_PID)]
        public EProgram PreAcquisitionLoopProgram { get; set; }

        [ArchiveProperty(ON_START_ACQUISITION_PROGRAM_PID)]
        public EProgram OnStartAcquisitionProgram { get; set; }

        [ArchiveProperty(ON_STOP_ACQUISITION_PROGRAM_PID)]
        public EProgram OnStopAcquisitionProgram { get; set; }
    }

    /// <summary>
    /// The body holding the parameter specifications and the programs run around writes.
    /// </summary>
    [Serializable]
    [ArchiveType(20004)]
    [ArchiveType(21010, typeof(SerializableDictionary<uint, ParameterSpecification>))]
    public class ParametersBody
    {
        private const uint PARAMETERS_PID = 1;
        private const uint PRE_WRITE_PROGRAM_PID = 2;
        private const uint POST_WRITE_PROGRAM_PID = 3;
        private const uint GROUPS_PID = 4;

        public ParametersBody()
        {
            Parameters = new SerializableDictionary<uint, ParameterSpecification>();
        }

        [ArchiveProperty(PARAMETERS_PID)]
        public SerializableDictionary<uint, ParameterSpecification> Parameters { get; set; }

        [ArchiveProperty(PRE_WRITE_PROGRAM_PID)]
        public EProgram PreWriteProgram { get; set; }

        [ArchiveProperty(POST_WRITE_PROGRAM_PID)]
        public EProgram PostWriteProgram { get; set; }

        [ArchiveProperty(GROUPS_PID)]
        public string[] Groups { get; set; }
    }

    /// <summary>
    /// The body describing the remote visual display (RVD).
    /// </summary>
    [Serializable]
    [ArchiveType(20005)]
    [ArchiveType(35100, typeof(List<RVDItemSpecification>))]
    public class RVDBody
    {
        private const uint ITEMS_PID = 1;
        private const uint PRE_DISCOVERY_PROGRAM_PID = 2;
        private const uint IMAGES_BODY_PRESENCE_PID = 3;

        public RVDBody()
        {
            Items = new List<RVDItemSpecification>();
        }

        [ArchiveProperty(ITEMS_PID)]
        public List<RVDItemSpecification> Items { get; set; }

        [ArchiveProperty(PRE_DISCOVERY_PROGRAM_PID)]
        public EProgram PreDiscoveryProgram { get; set; }

        [ArchiveProperty(IMAGES_BODY_PRESENCE_PID)]
        public bool ImagesBodyPresence { get; set; }

        /// <summary>
        /// The images the items show, under the root folder (as named in the driver when the
        /// root is null); null when one of them is missing there, each missing file reported.
        /// </summary>
        public List<string> GetRequiredImagesFilenames(string rootFolder, Action<string> onError)
        {
            var filenames = new List<string>();
            bool allPresent = true;
            foreach (PublicRVDItem item in Items ?? new List<RVDItemSpecification>())
            {
                foreach (string image in new[] { item?.OnOrDownImage, item?.OffOrUpImage })
                {
                    if (string.IsNullOrEmpty(image))
                    {
                        continue;
                    }

                    string filename = rootFolder == null ? image : System.IO.Path.Combine(rootFolder, image);
                    if (filenames.Contains(filename))
                    {
                        continue;
                    }

                    if (rootFolder != null && !System.IO.File.Exists(filename))
                    {
                        onError?.Invoke(filename);
                        allPresent = false;
                    }

                    filenames.Add(filename);
                }
            }

            return allPresent ? filenames : null;
        }
    }

    /// <summary>
    /// A body kept for later use; it holds nothing yet.
    /// </summary>
    [Serializable]
    [ArchiveType(20006)]
    public class AuxiliaryBody
    {
    }

    /// <summary>
    /// The images the RVD shows, archived as one blob with their names.
    /// </summary>
    [Serializable]
    [ArchiveType(20007)]
    public class RVDImagesBody
    {
        private const uint IMAGES_NAMES_PID = 1;
        private const uint IMAGES_ARCHIVE_PID = 2;

        [ArchiveProperty(IMAGES_NAMES_PID)]
        public List<string> ImagesNames { get; set; }

        [ArchiveProperty(IMAGES_ARCHIVE_PID)]
        public byte[] ImagesArchive { get; set; }

        /// <summary>
        /// Unpacks the archived images into the folder; false when the archive can't be read or
        /// written there.
        /// </summary>
        public bool InstallImagesToFolder(string folder)
        {
            if (ImagesArchive == null)
            {
                return false;
            }

            try
            {
                System.IO.Directory.CreateDirectory(folder);
                using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(new System.IO.MemoryStream(ImagesArchive)))
                {
                    ICSharpCode.SharpZipLib.Zip.ZipEntry entry;
                    while ((entry = zip.GetNextEntry()) != null)
                    {
                        if (!entry.IsFile)
                        {
                            continue;
                        }

                        string target = System.IO.Path.Combine(folder, entry.Name);
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(target));
                        using (var file = System.IO.File.Create(target))
                        {
                            zip.CopyTo(file);
                        }
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
