namespace Dalvato.Go.DataAcquisition.Engine.Drivers
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.Constants.Enums.Legacy;
    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Common.Interfaces;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;
    using Dalvato.Go.DataAcquisition.Engine.DataModels;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
    using Dalvato.Go.DataAcquisition.Engine.Proxies;

    /// <summary>
    /// Where in the device memory a value lies, and how its bits are read.
    /// </summary>
    [Serializable]
    [ArchiveType(10000)]
    public class AccessCoordinates
    {
        [ArchiveProperty(1)] public bool IsLittleEndian { get; set; }
        [ArchiveProperty(2)] public bool IsSigned { get; set; }

        /// <summary>
        /// Old archives flagged floats with a boolean; it is read into NumericEncoding.
        /// </summary>
        [ArchiveProperty(3, true)]
        public bool LegacyIsFloat
        {
            set
            {
                if (value)
                {
                    NumericEncoding = NumericEncoding.IEEE754;
                }
            }
        }

        [ArchiveProperty(4)] public NumericEncoding NumericEncoding { get; set; }
        [ArchiveProperty(5)] public ushort StartBit { get; set; }
        [ArchiveProperty(6)] public ushort BitCount { get; set; }
        [ArchiveProperty(7)] public MemoryAddresses.MemoryAddress MemoryAddress { get; set; }
        [ArchiveProperty(8)] public bool CanISkipReadback { get; set; }
        [ArchiveProperty(9)] public byte[] ReadbackEmulationFillingData { get; set; }
        [ArchiveProperty(10)] public bool IsSpecialLittleEndian { get; set; }

        /// <summary>
        /// Reads the value bits from the memory map: the bytes of the address (byte order
        /// reversed first when little endian), then BitCount bits from StartBit (bit 0 is the
        /// least significant bit of the last byte). Null when the map lacks the address.
        /// </summary>
        public byte[] ExtractValue(MemoryAddresses.MemoryMap map)
        {
            if (map == null || MemoryAddress == null)
            {
                return null;
            }

            byte[] memory = map.GetMemory(MemoryAddress);
            if (memory == null)
            {
                return null;
            }

            memory = OrderBytes(memory);
            ushort bitCount = BitCount == 0 ? (ushort)(memory.Length * 8) : BitCount;
            return ExtractValue(memory, StartBit, bitCount, false);
        }

        /// <summary>
        /// Cuts bitCount bits from startBit out of source (big endian, or little endian when told)
        /// into a big-endian array of whole bytes; null when the bits run past the source.
        /// </summary>
        public static byte[] ExtractValue(byte[] source, ushort startBit, ushort bitCount, bool littleEndian)
        {
            if (source == null || bitCount == 0 || startBit + bitCount > source.Length * 8)
            {
                return null;
            }

            if (littleEndian)
            {
                source = (byte[])source.Clone();
                Array.Reverse(source);
            }

            byte[] result = new byte[(bitCount + 7) / 8];
            for (int bit = 0; bit < bitCount; bit++)
            {
                if (GetBit(source, startBit + bit))
                {
                    SetBit(result, bit, true);
                }
            }

            return result;
        }

        /// <summary>
        /// Writes the value bits into the memory map, keeping the other bits of the address. When
        /// the map doesn't hold the address yet it is seeded (with ReadbackEmulationFillingData or
        /// zeros) only if the readback can be skipped. False when the value can't be placed.
        /// </summary>
        public bool BurnValue(MemoryAddresses.MemoryMap map, byte[] data)
        {
            if (map == null || MemoryAddress == null || data == null)
            {
                return false;
            }

            int size = MemoryAddress.MemoryMapLocationSize;
            ushort bitCount = BitCount == 0 ? (ushort)(size * 8) : BitCount;
            if (StartBit + bitCount > size * 8)
            {
                return false;
            }

            if (map.GetMemory(MemoryAddress) == null)
            {
                if (!CanISkipReadback)
                {
                    return false;
                }

                byte[] seed = new byte[size];
                if (ReadbackEmulationFillingData != null)
                {
                    Array.Copy(ReadbackEmulationFillingData, seed, Math.Min(size, ReadbackEmulationFillingData.Length));
                }
                map.SetMemory(MemoryAddress, seed);
            }

            byte[] buffer = new byte[size];
            byte[] mask = new byte[size];
            for (int bit = 0; bit < bitCount; bit++)
            {
                SetBit(buffer, StartBit + bit, GetBit(data, bit));
                SetBit(mask, StartBit + bit, true);
            }

            map.OverwriteMemory(MemoryAddress, OrderBytes(buffer), OrderBytes(mask));
            return true;
        }

        /// <summary>
        /// Adds the address the coordinates read to the collection.
        /// </summary>
        public void AddAddresses(MemoryAddresses.MemoryAddressCollection addresses)
        {
            if (MemoryAddress != null)
            {
                addresses.AddMemoryAddress(MemoryAddress);
            }
        }

        private byte[] OrderBytes(byte[] bytes)
        {
            if (!IsLittleEndian)
            {
                return bytes;
            }

            byte[] reversed = (byte[])bytes.Clone();
            Array.Reverse(reversed);
            return reversed;
        }

        /// <summary>
        /// Bit 0 is the least significant bit of the last byte.
        /// </summary>
        private static bool GetBit(byte[] bytes, int bit)
        {
            int index = bytes.Length - 1 - bit / 8;
            return index >= 0 && (bytes[index] & (1 << (bit % 8))) != 0;
        }

        private static void SetBit(byte[] bytes, int bit, bool value)
        {
            int index = bytes.Length - 1 - bit / 8;
            if (index < 0)
            {
                return;
            }

            if (value)
            {
                bytes[index] |= (byte)(1 << (bit % 8));
            }
            else
            {
                bytes[index] &= (byte)~(1 << (bit % 8));
            }
        }
    }

    /// <summary>
    /// What resources and parameters have in common: an id, a label, a localized description.
    /// </summary>
    [Serializable]
    [ArchiveType(20999)]
    public abstract class SpecificationCore : IDataModelCommonProperties, ITraceableSpecification, ITranslatableSpecification, ITaggable
    {
        [ArchiveProperty(101)] public uint Id { get; set; }
        [ArchiveProperty(102)] public string Label { get; set; }
        [ArchiveProperty(103)] public DictionaryEntry Description { get; set; }
        [ArchiveProperty(104)] public ResourceIdProxy ResourceId { get; set; }
        [ArchiveProperty(105)] public string[] Tags { get; set; }

        [XmlIgnore]
        public virtual bool SkipDictionaryLinking => false;
    }

    /// <summary>
    /// A value the automatic acquisition reads from the device.
    /// </summary>
    [Serializable]
    [ArchiveType(22000)]
    [XmlInclude(typeof(BooleanResourceSpecification))]
    [XmlInclude(typeof(NumericResourceSpecification))]
    [XmlInclude(typeof(StringResourceSpecification))]
    public abstract class ResourceSpecification : SpecificationCore, IExistenceCondition, IValueLookup, IToolCompatible, IValueAccessCoordinatesProperty, ICompilable
    {
        private readonly bool _isForged;

        protected ResourceSpecification() : this(false)
        {
        }

        protected ResourceSpecification(bool isForged)
        {
            _isForged = isForged;
        }

        /// <summary>
        /// A forged resource is not compiled from the device but built by the engine.
        /// </summary>
        [XmlIgnore]
        public bool IsForged => _isForged;

        [ArchiveProperty(1)] public ResourceCategory Category { get; set; }
        [ArchiveProperty(2)] public ECondition ErrorCondition { get; set; }
        [ArchiveProperty(3)] public ECondition MeasurementUnitCondition { get; set; }
        [ArchiveProperty(4)] public ushort Number { get; set; }
        [ArchiveProperty(5)] public ResourceType ResourceType { get; set; }
        [ArchiveProperty(6)] public ECondition ValueEvaluationCondition { get; set; }
        [ArchiveProperty(7)] public ECondition ExistenceCondition { get; set; }
        [ArchiveProperty(8)] public Tool CompatibleWith { get; set; }
        [ArchiveProperty(9)] public AccessCoordinates ValueAccessCoordinates { get; set; }
        [ArchiveProperty(10)] public SerializableDictionary<DataValue, DictionaryEntry> ValueLookup { get; set; }

        [XmlIgnore]
        public string KeyForStorage => Id.ToString();

        public abstract DataValue GetEmptyDataValue(sbyte? formatFixer);

        /// <summary>
        /// True when the existence condition is the constant boolean false: the resource exists on
        /// no device, whatever its memory holds (as the lean template extractor reads it).
        /// </summary>
        public bool NeverExists()
        {
            return ParadigmChange.LeanTemplateInfoExtractor.IsNeverExistentCondition(ExistenceCondition);
        }

        /// <summary>
        /// Converts a value to the domain of this resource; null when it can't.
        /// </summary>
        protected abstract DataValue ValueConditionCast(DataValue value);

        /// <summary>
        /// The data model of this resource on the device.
        /// </summary>
        public bool ExtractResource(out ResourceDataModel model, Device device)
        {
            model = new ResourceDataModel(device, this, ResourceType) { Category = Category };
            return true;
        }

        /// <summary>
        /// Adds the addresses the resource's value and conditions read.
        /// </summary>
        public void AddResourceAddresses(MemoryAddresses.MemoryAddressCollection addresses)
        {
            ValueAccessCoordinates?.AddAddresses(addresses);
            ErrorCondition?.AddAddresses(addresses);
            ValueEvaluationCondition?.AddAddresses(addresses);
        }

        /// <summary>
        /// The value of the resource in the workspace's memory map: the bits its coordinates
        /// read, turned by the value evaluation condition when there is one (the read value is
        /// its LAST_VALUE variable), flagged when the error condition holds. Null when the map
        /// lacks the value or a condition can't be solved.
        /// </summary>
        public DataValue ExtractValue(EWorkspace workspace, ResourceDataModel model)
        {
            byte[] raw = ValueAccessCoordinates?.ExtractValue(workspace.MemoryMap);
            if (raw == null)
            {
                return null;
            }

            DataValue value = model.CreateDataValue();
            value.RawBytes = raw;

            if (ValueEvaluationCondition != null)
            {
                workspace.SetVariable(RpnConsts.LAST_VALUE_VARIABLE, value);
                if (!ValueEvaluationCondition.TrySolve(workspace, out DataValue evaluated))
                {
                    return null;
                }

                if (evaluated != null)
                {
                    value = CastToValueDomain(evaluated);
                    if (value == null)
                    {
                        return null;
                    }
                }
            }

            if (ErrorCondition != null)
            {
                bool? isError = ErrorCondition.SolveAsBoolean(workspace);
                if (isError == null)
                {
                    return null;
                }

                if (isError == true)
                {
                    value.ValueStatus |= ValueStatus.ErrorConditionOn;
                }
            }

            return value;
        }

        /// <summary>
        /// Casts a value evaluated for this resource to its domain.
        /// </summary>
        public DataValue CastToValueDomain(DataValue value)
        {
            return value == null ? null : ValueConditionCast(value);
        }
    }

    /// <summary>
    /// A numeric resource.
    /// </summary>
    [Serializable]
    [ArchiveType(22002)]
    public class NumericResourceSpecification : ResourceSpecification, IMultiplicatoConditionProperty
    {
        public NumericResourceSpecification() : this(false) { }

        public NumericResourceSpecification(bool isForged) : base(isForged) { }

        [ArchiveProperty(20)] public ECondition MultiplicatorCondition { get; set; }

        /// <summary>
        /// Old archives stored a fixed power of ten; it is read into ValueMultiplicator.
        /// </summary>
        [ArchiveProperty(21, true)]
        public sbyte ValueMultiplicatorLegacy { set { ValueMultiplicator = value; } }

        [XmlIgnore]
        public sbyte? ValueMultiplicator { get; set; }

        public override DataValue GetEmptyDataValue(sbyte? formatFixer)
        {
            bool hasSign = ValueAccessCoordinates == null || ValueAccessCoordinates.IsSigned;
            int bits = ValueAccessCoordinates == null || ValueAccessCoordinates.BitCount == 0 ? 32 : ValueAccessCoordinates.BitCount;
            return new NumericDataValue(hasSign, ValueAccessCoordinates?.NumericEncoding ?? NumericEncoding.TwosComplement, formatFixer ?? ValueMultiplicator ?? 0, bits);
        }

        protected override DataValue ValueConditionCast(DataValue value)
        {
            return value as NumericDataValue;
        }
    }

    /// <summary>
    /// A text resource.
    /// </summary>
    [Serializable]
    [ArchiveType(22003)]
    public class StringResourceSpecification : ResourceSpecification, IStringLengthProperty
    {
        public StringResourceSpecification() : this(false) { }

        public StringResourceSpecification(bool isForged) : base(isForged) { }

        [ArchiveProperty(20)] public int StringLength { get; set; }

        public override DataValue GetEmptyDataValue(sbyte? formatFixer)
        {
            return new StringDataValue(StringLength);
        }

        protected override DataValue ValueConditionCast(DataValue value)
        {
            return value as StringDataValue;
        }
    }

    /// <summary>
    /// A device parameter: read and written on demand.
    /// </summary>
    [Serializable]
    [ArchiveType(21000)]
    [XmlInclude(typeof(BooleanParameterSpecification))]
    [XmlInclude(typeof(NumericParameterSpecification))]
    [XmlInclude(typeof(StringParameterSpecification))]
    public abstract class ParameterSpecification : SpecificationCore, IValueLookup, IValueAccessCoordinatesProperty, ICompilable
    {
        [ArchiveProperty(1)] public ECondition MeasurementUnitCondition { get; set; }
        [ArchiveProperty(2)] public string[] MeasurementUnitPreview { get; set; }
        [ArchiveProperty(3)] public int[] AccessClasses { get; set; }
        [ArchiveProperty(4)] public ulong GroupsMask { get; set; }
        [ArchiveProperty(5)] public AccessCoordinates ValueAccessCoordinates { get; set; }
        [ArchiveProperty(6)] public uint? HigherLimitReference { get; set; }
        [ArchiveProperty(7)] public DataValue HigherLimit { get; set; }
        [ArchiveProperty(8)] public uint? LowerLimitReference { get; set; }
        [ArchiveProperty(9)] public DataValue LowerLimit { get; set; }
        [ArchiveProperty(10)] public ParameterProperties Properties { get; set; }
        [ArchiveProperty(11)] public DataValue[] DefaultValues { get; set; }
        [ArchiveProperty(12)] public SerializableDictionary<DataValue, DictionaryEntry> ValueLookup { get; set; }

        [XmlIgnore]
        public string KeyForStorage => Id.ToString();

        [XmlIgnore]
        public abstract DataValueType ValueType { get; }

        public bool IsReadable => (Properties & ParameterProperties.IsReadable) == ParameterProperties.IsReadable;

        public bool IsWritable => (Properties & ParameterProperties.IsWritable) == ParameterProperties.IsWritable;

        public abstract DataValue GetEmptyDataValue(sbyte? formatFixer);

        public DataValue GetEmptyDataValue() => GetEmptyDataValue(null);

        /// <summary>
        /// The ids of the parameters this one takes its limits from.
        /// </summary>
        public List<uint> GetReferencedParametersID()
        {
            var ids = new List<uint>();
            if (HigherLimitReference.HasValue)
            {
                ids.Add(HigherLimitReference.Value);
            }

            if (LowerLimitReference.HasValue && !ids.Contains(LowerLimitReference.Value))
            {
                ids.Add(LowerLimitReference.Value);
            }

            return ids;
        }
    }

    /// <summary>
    /// A numeric parameter.
    /// </summary>
    [Serializable]
    [ArchiveType(21002)]
    public class NumericParameterSpecification : ParameterSpecification, IMultiplicatoConditionProperty
    {
        [ArchiveProperty(20)] public ECondition MultiplicatorCondition { get; set; }

        [ArchiveProperty(21, true)]
        public sbyte ValueMultiplicatorLegacy { set { ValueMultiplicator = value; } }

        [XmlIgnore]
        public sbyte? ValueMultiplicator { get; set; }

        [XmlIgnore]
        public override DataValueType ValueType => DataValueType.Numeric;

        public override DataValue GetEmptyDataValue(sbyte? formatFixer)
        {
            bool hasSign = ValueAccessCoordinates == null || ValueAccessCoordinates.IsSigned;
            int bits = ValueAccessCoordinates == null || ValueAccessCoordinates.BitCount == 0 ? 32 : ValueAccessCoordinates.BitCount;
            return new NumericDataValue(hasSign, ValueAccessCoordinates?.NumericEncoding ?? NumericEncoding.TwosComplement, formatFixer ?? ValueMultiplicator ?? 0, bits);
        }
    }

    /// <summary>
    /// A text parameter.
    /// </summary>
    [Serializable]
    [ArchiveType(21003)]
    public class StringParameterSpecification : ParameterSpecification, IStringLengthProperty
    {
        [ArchiveProperty(20)] public int StringLength { get; set; }

        [XmlIgnore]
        public override DataValueType ValueType => DataValueType.String;

        public override DataValue GetEmptyDataValue(sbyte? formatFixer)
        {
            return new StringDataValue(StringLength);
        }
    }

    /// <summary>
    /// A command sent to the device as a sequence of writes.
    /// </summary>
    [Serializable]
    [ArchiveType(23000)]
    public class NetCommandSpecification : SpecificationCore, IExistenceCondition, IToolCompatible, ICompilable
    {
        [ArchiveProperty(1)] public List<string> CommandsSequence { get; set; }
        [ArchiveProperty(2)] public ECondition ExistenceCondition { get; set; }
        [ArchiveProperty(3)] public Tool CompatibleWith { get; set; }

        [XmlIgnore]
        public string KeyForStorage => Id.ToString();

        /// <summary>
        /// The data model of this command on the device; none when it doesn't exist there (unless
        /// the existence check is skipped).
        /// </summary>
        public bool ExtractNetCommand(out NetworkCommandModel model, EWorkspace workspace, Driver driver, bool skipExistenceCheck)
        {
            model = null;
            if (!skipExistenceCheck && ExistenceCondition != null && ExistenceCondition.Solve(workspace) != true)
            {
                return false;
            }

            model = new NetworkCommandModel(workspace.Device, this)
            {
                Id = Id,
                Label = Label,
                ResourceId = ResourceId?.ResourceId,
                UserVisibility = DataModels.UserVisibility.Visible,
            };
            return true;
        }
    }

    /// <summary>
    /// A write operation: the program that builds the value and where it goes.
    /// </summary>
    [Serializable]
    [ArchiveType(24000)]
    public class WriteSpecification : ICompilable
    {
        [ArchiveProperty(1)] public string Id { get; set; }
        [ArchiveProperty(2)] public EProgram ValueBuildingProgram { get; set; }
        [ArchiveProperty(3)] public AccessCoordinates ValueAccessCoordinates { get; set; }
        [ArchiveProperty(4)] public ECondition AccessCondition { get; set; }

        [XmlIgnore]
        public string KeyForStorage => Id;
    }

    /// <summary>
    /// An argument a write operation takes, with its bounds.
    /// </summary>
    [Serializable]
    [ArchiveType(24100)]
    public abstract class WriteArgumentSpecification : ITranslatableSpecification, ICompilable
    {
        [ArchiveProperty(1)] public string Id { get; set; }
        [ArchiveProperty(2)] public ECondition LowBound { get; set; }
        [ArchiveProperty(3)] public ECondition HighBound { get; set; }
        [ArchiveProperty(4)] public DictionaryEntry Description { get; set; }

        [XmlIgnore]
        public bool SkipDictionaryLinking => false;

        [XmlIgnore]
        public string KeyForStorage => Id;

        public abstract DataValue GetEmptyDataValue();
    }

    [Serializable]
    [ArchiveType(24110)]
    public class BooleanWriteArgumentSpecification : WriteArgumentSpecification
    {
        public override DataValue GetEmptyDataValue() => new BooleanDataValue();
    }

    [Serializable]
    [ArchiveType(24120)]
    public class NumericWriteArgumentSpecification : WriteArgumentSpecification
    {
        [ArchiveProperty(20)] public bool HasSign { get; set; }
        [ArchiveProperty(21)] public sbyte PowerOfTen { get; set; }

        public override DataValue GetEmptyDataValue() => new NumericDataValue(HasSign, PowerOfTen, NumericDataValueBinarySize.Default);
    }

    [Serializable]
    [ArchiveType(24130)]
    public class StringWriteArgumentSpecification : WriteArgumentSpecification
    {
        public override DataValue GetEmptyDataValue() => new StringDataValue();
    }

    [Serializable]
    [ArchiveType(24140)]
    public class TimeWriteArgumentSpecification : WriteArgumentSpecification
    {
        [ArchiveProperty(20)] public List<TimeEncode> EncodingPattern { get; set; }
        [ArchiveProperty(21)] public bool LiveTime { get; set; }

        public override DataValue GetEmptyDataValue() => new NumericDataValue(false, 0, NumericDataValueBinarySize.Default);
    }
}
