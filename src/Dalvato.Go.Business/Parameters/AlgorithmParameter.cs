/*
 * Ties a device parameter to an algorithm filter stored as an XML file: the parameter's numeric
 * value is the id of a file in the device's algorithm instance folder. After a read,
 * PostReadProcessing loads that file into XmlLastRead. Before a write, PreWriteProcessing parses
 * the text set in XmlToWrite as a device or subsidiary filter, with the kind chosen by the first
 * measurement unit preview entry. It then reserializes the filter, saves it under id 1000 plus
 * Index and returns that id as the value to write. Limit checks are disabled throughout. The
 * second class supplies five fixed parameter definitions keyed by numeric id.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using System.IO;
using Dalvato.Go.Business.Filters.Adaptive;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Business.Filters.Orthogonal;
using Dalvato.Go.Business.Data.ParameterValues;

namespace Dalvato.Go.Business.Parameters
{
    public class AlgorithmParameter : DeviceParameterHomogeneousInstance<Decimal>
    {
        #region Subclasses

        public enum AlgorithmFilterType { Device, SubsidiaryInput, SubsidiaryOutput };

        /// <summary>
        /// The checker's predicate accepts every value, so base-class limit checks never reject a
        /// filter id.
        /// </summary>
        public AlgorithmParameter(IDaParameter @base)
            : base(@base, new LimitChecker<decimal, decimal>((check, minimum, maximum) => { return true; }))
        {
        }

        #endregion

        #region Properties
        public AlgorithmFilterType FilterType
        {
            get
            {
                // Only the first preview entry decides the type; any other code throws, and an
                // empty preview list throws from the indexer.
                switch (this.DataAcquisition.MeasurementUnitPreview[0])
                {
                    case "VMU00062": return AlgorithmFilterType.Device;
                    case "VMU00063": return AlgorithmFilterType.SubsidiaryInput;
                    case "VMU00064": return AlgorithmFilterType.SubsidiaryOutput;
                    default: throw new InvalidOperationException();
                }
            }
        }

        public string XmlDefault
        {
            get
            {
                try
                {
                    // Reads Default_<Index>.xml from the parent of the instance folder, for
                    // example Default_2.xml when Index is 2. Any I/O failure yields an empty
                    // string rather than an exception.
                    return File.ReadAllText(Path.Combine(AlgorithmPath, "Default_" + Index + ".xml"));
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Set only by PostReadProcessing; null when no value was read or the file could not be
        /// read.
        /// </summary>
        public string XmlLastRead { get; private set; }

        /// <summary>
        /// A write-only input consumed by PreWriteProcessing, so it must be set before the write
        /// starts.
        /// </summary>
        public string XmlToWrite { private get; set; }
        #endregion

        #region Utilities

        private string ReadFilter()
        {
            if (!LastReadValue.HasValue)
            {
                return null;
            }

            try
            {
                // The last read value is the file id, so a value of 1003 loads 1003.xml from the
                // instance folder.
                return File.ReadAllText(FileSystemHelper.Combine(InstancePath, LastReadValue.Value + ".xml"));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the new id, or null when the XML does not parse as the expected filter or the
        /// file cannot be written; in both null cases ValueToWrite is left unchanged.
        /// </summary>
        private decimal? WriteFilter(string xml)
        {
            switch (FilterType)
            {
                case AlgorithmFilterType.Device:
                    // Parsing and reserializing stores the filter normalized under a deviceFilter
                    // root instead of saving the caller's text verbatim.
                    AdaptiveFilter filterDevice = AdaptiveFilter.Create(xml);
                    if (filterDevice == null)
                    {
                        return null;
                    }

                    xml = GenericSerializerXml.Serialize(filterDevice, "deviceFilter", true);
                    break;
                case AlgorithmFilterType.SubsidiaryInput:
                case AlgorithmFilterType.SubsidiaryOutput:
                    SubsidiaryFilter filterSubsidiary = SubsidiaryFilter.Create(xml);
                    if (filterSubsidiary == null)
                    {
                        return null;
                    }

                    // default parameters are not always accepting empty strings, it injects some accepted values
                    // be aware about Orthogonal group name max length
                    SubsidiaryFilter fixSubsidiary = SubsidiaryFilter.Create(XmlDefault);
                    // These six fields always come from the default template, so whatever the
                    // caller supplied for them in XmlToWrite is discarded.
                    filterSubsidiary.Min = fixSubsidiary.Min;
                    filterSubsidiary.Max = fixSubsidiary.Max;
                    filterSubsidiary.Function = fixSubsidiary.Function;
                    filterSubsidiary.SpanAsString = fixSubsidiary.SpanAsString;
                    filterSubsidiary.Group = fixSubsidiary.Group;
                    filterSubsidiary.Culture = fixSubsidiary.Culture;

                    xml = GenericSerializerXml.Serialize(filterSubsidiary, "subsidiaryFilter", true);
                    break;
            }

            try
            {
                // The id depends only on Index, so every write for this parameter overwrites the
                // same file; Index 3 always writes 1003.xml and stores 1003 as the value to write.
                int newFilterId = 1000 + Index;
                File.WriteAllText(FileSystemHelper.Combine(InstancePath, newFilterId + ".xml"), xml);
                ValueToWrite.Value = newFilterId;
                return newFilterId;
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #region Private properties
        /// <summary>
        /// The default templates sit one folder above the per-device instance folder.
        /// </summary>
        private string AlgorithmPath { get { return Directory.GetParent(InstancePath).FullName; } }
        private string InstancePath { get { return BusinessLogicInitialization.AlgorithmInstancePathfinder(Device); } }
        #endregion

        #region Overrides
        /// <summary>
        /// Values stay as raw strings; nothing is parsed, so error is never set.
        /// </summary>
        internal override object GetValueFromString(string parameterValue, IFormatProvider provider, out bool error)
        {
            error = false;
            return parameterValue;
        }

        /// <summary>
        /// Together with the always-true checker passed in the constructor, no value is ever
        /// treated as out of limits.
        /// </summary>
        public override bool IsOutOfLimits(object value)
        {
            return false;
        }

        public override void PostReadProcessing()
        {
            XmlLastRead = ReadFilter();
        }

        public override object PreWriteProcessing()
        {
            return WriteFilter(XmlToWrite);
        }

        #endregion
    }

    /// <summary>
    /// Implements the parameter interface with fixed metadata for five parameters. Each
    /// id-dependent property switches on Id and throws ArgumentException for an id outside the
    /// five.
    /// </summary>
    public class DummyAlgorithmDaParameter : IDaParameter, ITranslatable
    {
        #region Fields
        public static readonly DummyAlgorithmDaParameter Cabinets;

        public static readonly DummyAlgorithmDaParameter CompressorStateResource;

        public static readonly DummyAlgorithmDaParameter Rack;

        public static readonly DummyAlgorithmDaParameter SuctionSetPoint;

        public static readonly DummyAlgorithmDaParameter ValveOpeningResource;

        private string _defaultValue;
        #endregion

        #region Constructors
        /// <summary>
        /// The instances are created once, here. Only Cabinets receives a default XML filter, so
        /// the other instances' DefaultValue wraps a null string. The ids do not follow field
        /// order: ValveOpeningResource is 100002 and Rack is 100003.
        /// </summary>
        static DummyAlgorithmDaParameter()
        {
            Cabinets = new DummyAlgorithmDaParameter(100000);
            CompressorStateResource = new DummyAlgorithmDaParameter(100001);
            Rack = new DummyAlgorithmDaParameter(100003);
            SuctionSetPoint = new DummyAlgorithmDaParameter(100004);
            ValveOpeningResource = new DummyAlgorithmDaParameter(100002);

            Cabinets.SetDefaultValue(
              " <deviceFilter culture=\"en-GB\">\r\n" +
              "      <selector>\r\n" +
              "        <interface id=\"*\" name=\"*\">\r\n" +
              "          <device address=\"*\" name=\"*\" model=\"RTX*\"/>\r\n" +
              "        </interface>\r\n" +
              "      </selector>\r\n" +
              "    </deviceFilter>");
        }

        /// <summary>
        /// Private, so the five static fields are the only instances.
        /// </summary>
        private DummyAlgorithmDaParameter(uint id)
        {
            this.Id = id;
        }
        #endregion

        #region Public properties
        public int BinaryRepresentationLength { get { return 0; } }
        public sbyte? DecimalPosition { get { return null; } }
        /// <summary>
        /// Builds a new string data value from the stored default on every get.
        /// </summary>
        public IReadableDataValue DefaultValue { get { var defaultDataValue = new StringDataValue(); defaultDataValue.SetValue(_defaultValue); return defaultDataValue; } }

        public BusinessObjects.TranslatableDescription Description
        {
            get
            {
                // All five ids share the same code and index type and differ only in their text.
                switch (this.Id)
                {
                    case 100000:
                        return new BusinessObjects.TranslatableDescription(
                                "CUS40000",
                                 "Cabinet",
                                 Constants.Enums.TypeCodeIndexType.INSTANCE_IDENTIFIER);
                    case 100001:
                        return new BusinessObjects.TranslatableDescription(
                                "CUS40000",
                                 "Compressor State Resource",
                                 Constants.Enums.TypeCodeIndexType.INSTANCE_IDENTIFIER);
                    case 100002:
                        return new BusinessObjects.TranslatableDescription(
                                "CUS40000",
                                 "Valve Opening Resource",
                                 Constants.Enums.TypeCodeIndexType.INSTANCE_IDENTIFIER);
                    case 100003:
                        return new BusinessObjects.TranslatableDescription(
                                "CUS40000",
                                 "Rack",
                                 Constants.Enums.TypeCodeIndexType.INSTANCE_IDENTIFIER);
                    case 100004:
                        return new BusinessObjects.TranslatableDescription(
                                "CUS40000",
                                 "Suction Set Point",
                                 Constants.Enums.TypeCodeIndexType.INSTANCE_IDENTIFIER);
                }

                throw new ArgumentException();
            }
        }

        public IReadableDataValue HigherLimit { get { return null; } }
        public string HigherLimitReferenceLabel { get { return ""; } }
        public uint Id { get; private set; }
        public bool? IsSigned { get { return null; } }

        public string Label
        {
            get
            {
                switch (this.Id)
                {
                    case 100000:
                        return "cAb";
                    case 100001:
                        return "cSr";
                    case 100002:
                        return "uOr";
                    case 100003:
                        return "rAC";
                    case 100004:
                        return "SSP";
                }

                throw new ArgumentException();
            }
        }

        public IReadableDataValue LowerLimit { get { return null; } }
        public string LowerLimitReferenceLabel { get { return ""; } }
        public string MeasurementUnit
        {
            get
            {
                // Units are shared in pairs: 100000 and 100003 use one code, 100001 and 100002
                // another, and 100004 has its own.
                switch (this.Id)
                {
                    case 100000:
                    case 100003:
                        return "ALM00000";

                    case 100001:
                    case 100002:
                        return "ALM00001";

                    case 100004:
                        return "ALM00002";
                }

                throw new ArgumentException();
            }
        }

        /// <summary>
        /// These getters return a new collection on every get, so changes a caller makes are lost
        /// on the next read. Because the preview list is empty, an AlgorithmParameter built on one
        /// of these instances would throw when FilterType indexes entry 0.
        /// </summary>
        public List<string> MeasurementUnitPreview { get { return new List<string>(); } }
        public List<string> ParameterGroups { get { return new List<string>() { "PGR00000" }; } }
        public ParameterProperties Properties { get { return ParameterProperties.IsReadable | ParameterProperties.IsWritable; } }
        public IDictionary<IReadableDataValue, BusinessObjects.TranslatableDescription> ValueLookup { get { return new Dictionary<IReadableDataValue, BusinessObjects.TranslatableDescription>(); } }
        public Constants.Enums.DataValueType ValueType { get { return Constants.Enums.DataValueType.Numeric; } }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns null rather than an empty value, so callers must handle null.
        /// </summary>
        public IDataValue GetEmptyDataValue()
        {
            return null;
        }

        #endregion

        private void SetDefaultValue(string s)
        {
            _defaultValue = s;
        }
    }
}
