namespace Dalvato.Go.DataAcquisition.Engine.Drivers
{
    using System;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;
    using Dalvato.Go.DataAcquisition.Engine.Proxies;

    /// <summary>
    /// The version of the driver compiler that generated a driver.
    /// </summary>
    [Serializable]
    [ArchiveType(20050)]
    public class CompilerVersion
    {
        private const uint MAJOR_PID = 1;
        private const uint MINOR_PID = 2;
        private const uint BUILD_PID = 3;
        private const uint REVISION_PID = 4;

        public CompilerVersion()
        {
        }

        public CompilerVersion(Version version)
        {
            Major = version.Major;
            Minor = version.Minor;
            Build = version.Build;
            Revision = version.Revision;
        }

        [ArchiveProperty(MAJOR_PID)]
        public int Major { get; set; }

        [ArchiveProperty(MINOR_PID)]
        public int Minor { get; set; }

        [ArchiveProperty(BUILD_PID)]
        public int Build { get; set; }

        [ArchiveProperty(REVISION_PID)]
        public int Revision { get; set; }

        public Version Version => new Version(Major, Minor, Math.Max(Build, 0), Math.Max(Revision, 0));

        public override string ToString() => Version.ToString();
    }

    /// <summary>
    /// The anagraphic data of one model a driver serves.
    /// </summary>
    [Serializable]
    [ArchiveType(20051)]
    public class AnagraphicRecord
    {
        private const uint INSTRUMENT_NAME_PID = 1;
        private const uint PARAM_MANAGER_NAME_PID = 2;
        private const uint PARAMETERS_VISIBILITY_SUMMARY_PID = 3;

        [ArchiveProperty(INSTRUMENT_NAME_PID)]
        public string InstrumentName { get; set; }

        [ArchiveProperty(PARAM_MANAGER_NAME_PID)]
        public string ParamManagerName { get; set; }

        [ArchiveProperty(PARAMETERS_VISIBILITY_SUMMARY_PID)]
        public ParametersVisibilitySummary ParametersVisibilitySummary { get; set; }
    }

    /// <summary>
    /// How many parameters there are for each visibility value.
    /// </summary>
    [Serializable]
    [ArchiveType(20052)]
    public class ParametersVisibilitySummary
    {
        private const uint VALUES_PID = 1;
        private const uint COUNTS_PID = 2;

        [ArchiveProperty(VALUES_PID)]
        public int[] Values { get; set; }

        [ArchiveProperty(COUNTS_PID)]
        public int[] Counts { get; set; }

        /// <summary>
        /// How many parameters a user of the given level sees: the counts of the levels up to it.
        /// </summary>
        public int HowManyParameters(int level)
        {
            int count = 0;
            for (int i = 0; Values != null && Counts != null && i < Values.Length && i < Counts.Length; i++)
            {
                if (Values[i] <= level)
                {
                    count += Counts[i];
                }
            }

            return count;
        }
    }

    /// <summary>
    /// The address ranges and the serial settings a driver works with.
    /// </summary>
    [Serializable]
    [ArchiveType(20053)]
    public class Limitations
    {
        private const uint LOW_ADDRESS_BOUND_PID = 1;
        private const uint HIGH_ADDRESS_BOUND_PID = 2;
        private const uint SERIAL_PORT_SETTINGS_PROXY_PID = 3;

        [ArchiveProperty(LOW_ADDRESS_BOUND_PID)]
        public uint[] LowAddressBound { get; set; }

        [ArchiveProperty(HIGH_ADDRESS_BOUND_PID)]
        public uint[] HighAddressBound { get; set; }

        [ArchiveProperty(SERIAL_PORT_SETTINGS_PROXY_PID)]
        public SerialPortSettingsProxy SerialPortSettingsProxy { get; set; }

        public Dalvato.Go.BusinessObjects.Settings.SerialPortSettings SerialPortSettings => SerialPortSettingsProxy?.SerialPortSettings;
    }

    /// <summary>
    /// The options the driver compiler was run with.
    /// </summary>
    [Serializable]
    [ArchiveType(20054)]
    public class CompilerConfigurationCore
    {
        [ArchiveProperty(1)] public bool? UseRTCSheet { get; set; }
        [ArchiveProperty(2)] public bool? IgnoreModbusREV { get; set; }
        [ArchiveProperty(3)] public bool? ReadingContiguousOnly { get; set; }
        [ArchiveProperty(4)] public bool? IsThirdPartySimplifiedModel { get; set; }
        [ArchiveProperty(5)] public bool? RemoveParameters { get; set; }
        [ArchiveProperty(6)] public bool? RemoveRVD { get; set; }
        [ArchiveProperty(7)] public bool? AreParametersFiltered { get; set; }
        [ArchiveProperty(8)] public int? FilterLevel { get; set; }
        [ArchiveProperty(9)] public bool? ForceCRMap { get; set; }
        [ArchiveProperty(10)] public bool? UseLightParameters { get; set; }
        [ArchiveProperty(11)] public bool? IgnoreMissingProgressive { get; set; }
        [ArchiveProperty(12)] public bool? IgnoreMissingGroups { get; set; }
        [ArchiveProperty(13)] public bool? IgnoreMissingProperties { get; set; }
        [ArchiveProperty(14)] public bool? UseLegacyCustomAuthentication { get; set; }
        [ArchiveProperty(15)] public bool? FixTimeParametersMadness { get; set; }
        [ArchiveProperty(16)] public bool? AllowMultipleResourceID { get; set; }
    }

    /// <summary>
    /// A text of the driver, with the index it has in the localization dictionary.
    /// </summary>
    [Serializable]
    [ArchiveType(25000)]
    [ArchiveType(25100, typeof(System.Collections.Generic.List<DictionaryEntry>))]
    [ArchiveType(25101, typeof(Dalvato.Go.DataAcquisition.Common.SerializableDictionary<Dalvato.Go.DataAcquisition.Engine.DataModels.DataValue, DictionaryEntry>))]
    public class DictionaryEntry
    {
        private const uint ENTRY_PID = 1;
        private const uint INDEX_PROXY_PID = 2;
        private const uint ENTRY_INDEX_LEGACY_PID = 3;

        public DictionaryEntry()
        {
        }

        public DictionaryEntry(string entry)
        {
            Entry = entry;
        }

        /// <summary>
        /// A text with its dictionary index as the specification writes it (no index when blank).
        /// </summary>
        public DictionaryEntry(string entry, string index)
        {
            Entry = entry;
            Index = Dalvato.Go.BusinessObjects.Ids.TypeCodeIndex.Parse(index);
        }

        [ArchiveProperty(ENTRY_PID)]
        public string Entry { get; set; }

        [ArchiveProperty(INDEX_PROXY_PID)]
        public TypeCodeIndexProxy IndexProxy { get; set; }

        /// <summary>
        /// Old archives stored the index as a number; it is read into IndexProxy.
        /// </summary>
        [ArchiveProperty(ENTRY_INDEX_LEGACY_PID, true)]
        public int? EntryIndexLegacy
        {
            set
            {
                if (value.HasValue)
                {
                    IndexProxy = new TypeCodeIndexProxy(new Dalvato.Go.BusinessObjects.Ids.TypeCodeIndex(value.Value));
                }
            }
        }

        /// <summary>
        /// The index in the localization dictionary, held by IndexProxy.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Dalvato.Go.BusinessObjects.Ids.TypeCodeIndex Index
        {
            get { return IndexProxy?.Index; }
            set { IndexProxy = value == null ? null : new TypeCodeIndexProxy(value); }
        }

        public override string ToString() => Entry;

        /// <summary>
        /// The text as a translatable description; null when the entry holds no text.
        /// </summary>
        public Dalvato.Go.BusinessObjects.TranslatableDescription ToTranslatableDescription()
        {
            return Entry == null ? null : new Dalvato.Go.BusinessObjects.TranslatableDescription(Entry, null, default(Dalvato.Go.Constants.Enums.TypeCodeIndexType));
        }
    }
}
