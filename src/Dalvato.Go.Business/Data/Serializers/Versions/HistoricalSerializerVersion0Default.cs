/*
 * Turns the state of a site into fixed-layout byte records for historical storage, and decodes
 * values back out of those records. Setting Site builds a layout for each resource label: every
 * projected device gets a one-byte status chunk, then every projected resource gets a status byte
 * plus a value field sized from its metadata, placed one after another and keyed by persistence
 * id. The record builders fill a byte array at those offsets, and the readers use the same offsets
 * to decode, so writing and reading both depend on the layout built for the current Site.
 * Projections are created lazily by Total and Synchronous, which the layout builders call for each
 * label. Inconsistencies found while building or reading set IsBotched, and many of them are
 * traced instead of thrown.
 */
namespace Dalvato.Go.Business.Data.Serializers.Versions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using BusinessObjects;
    using Common.DataTypes;
    using Common.Exceptions;
    using Constants.Enums;
    using Constants.Enums.Legacy;
    using Data.Historical;
    using Network;
    using Network.Physical;
    using Trace;

    /// <summary>
    /// This class defines the default serializer for historical records. NEVER change it!
    /// </summary>
    /// <remarks>
    /// If you have any reason to change something in this class you must create a derived class
    /// (while CORRECTLY keeping all members virtual) and mark this class as version 0.
    /// Failure to comply with this directive will possibly generate errors in Sites configured to use the formatter of this class.
    /// The inconsistency in site headers would hint the incompatibility between the formatter now in use and those in previous data saved.
    /// </remarks>
    internal class HistoricalSerializerVersion0Default : IHistoricalSerializer
    {
        #region Constants

        /// <summary>
        /// Payload size of an alarm's internal state, stored after the resource's status byte.
        /// </summary>
        private const int AlarmByteLength = 1;
        private const int BooleanByteLength = 1;
        /// <summary>
        /// A byte containing all bits equal to 0
        /// </summary>
        private const byte ByteH00 = 0x00;
        /// <summary>
        /// Radix used to split a decimal into bytes when writing and to rebuild it when reading.
        /// </summary>
        private const decimal DecimalBase256 = 256;
        private const int DeviceStatusByteLength = 1;
        /// <summary>
        /// Radix of the decimal scaling that GetDecimal applies with DecimalPosition.
        /// </summary>
        private const int Int32Base10 = 10;
        private const int ValueStatusByteLength = 1;

        #endregion

        #region Fields

        /// <summary>
        /// For each label, maps a device's persistence id to its chunk (offset and length) inside
        /// an all-resources record.
        /// </summary>
        private Dictionary<ResourceLabel, Dictionary<int, ChunkInfo>> _devicePositionAll;
        /// <summary>
        /// For each label, maps a resource's persistence id to its chunk inside an all-resources
        /// record; these offsets start after all device chunks.
        /// </summary>
        private Dictionary<ResourceLabel, Dictionary<int, ChunkInfo>> _resourcePositionAll;
        /// <summary>
        /// For each label, maps a resource's persistence id to its chunk inside a synchronous-only
        /// record, which has no device chunks, so its offsets start at 0.
        /// </summary>
        private Dictionary<ResourceLabel, Dictionary<int, ChunkInfo>> _resourcePositionSynchronous;
        protected CompactSite _site;
        /// <summary>
        /// Synchronous-resource projections keyed by label; null until Synchronous or
        /// InitializeSynchronous first builds them.
        /// </summary>
        protected Dictionary<string, SiteProjection> _synchronous;
        /// <summary>
        /// Projections of every saved resource, keyed by label; null until Total or InitializeTotal
        /// first builds them.
        /// </summary>
        protected Dictionary<string, SiteProjection> _total;
        /// <summary>
        /// Byte length of the all-resources record for each label, equal to the end offset of its
        /// last chunk.
        /// </summary>
        private Dictionary<ResourceLabel, int> _totalLengthAll;
        private Dictionary<ResourceLabel, int> _totalLengthSynchronous;

        #endregion

        #region Properties

        /// <summary>
        /// Raised by layout, record or decode failures; the code here only ever sets it to true,
        /// and nothing in this class clears it.
        /// </summary>
        public bool IsBotched { get; private set; }

        public CompactSite Site
        {
            get { return _site; }

            set
            {
                // The projections are cleared before Initialize runs, so that the Total and
                // Synchronous calls inside Initialize rebuild them from the new site instead of
                // reusing the old site's projections.
                _site = value;
                _total = null;
                _synchronous = null;
                Initialize();
            }
        }
        /// <summary>
        /// Format number of this serializer; a derived serializer overrides it.
        /// </summary>
        public virtual short Version
        {
            get { return 0; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Every device takes exactly one byte, its status, whatever the device is.
        /// </summary>
        public int DeviceDataLength(IGeneralDevice device)
        {
            return DeviceStatusByteLength;
        }

        public HistoricalContextChangeValue GetContextChangeValue(HistoricalRecord record)
        {
            // Record types other than SiteState and SystemTimeChange return this value with
            // nothing filled in.
            var value = new HistoricalContextChangeValue();

            switch (record.Type)
            {
                case HistoricalRecordType.SiteState:
                    value.External = (ResourceExternalState)record.BinaryData[0];
                    break;
                case HistoricalRecordType.SystemTimeChange:
                    // Reads the 8-byte big-endian tick count that GetRecordSystemTimeChange wrote
                    // at offset 0.
                    value.SystemTimeChange = new TimeSpan(GetInt64(record.BinaryData, 0));
                    break;
            }

            return value;            
        }

        public HistoricalDeviceValue GetDeviceValue(ResourceLabel label, IGeneralDevice device, HistoricalRecord record)
        {
            int offset;
            switch (record.Type)
            {
                case HistoricalRecordType.AllResources:
                    // A device that is not a CompactDevice has key -1 and never has a chunk, so it
                    // yields Void. A key or label missing from the layout throws
                    // KeyNotFoundException here, because this method does not catch it.
                    int key = GetKey(device);
                    if (key == -1) return HistoricalDeviceValue.Void;
                    offset = _devicePositionAll[label][key].Offset;
                    break;
                case HistoricalRecordType.DeviceVariation:
                    // A device-variation record holds only the one status byte of a single device,
                    // so it is read at the start.
                    offset = 0;
                    break;
                default:
                    return HistoricalDeviceValue.Void;
            }

            return new HistoricalDeviceValue
            {
                External = GetDeviceStatus(record.BinaryData, offset),
                Historical = HistoricalStatus.Present
            };
        }

        /// <summary>
        /// Builds a snapshot of every projected device status and resource value for the label,
        /// using the layout built when Site was set. An item with no chunk, or whose value cannot
        /// be written, is traced at debug level and its bytes stay zero. The record is still
        /// returned in that case.
        /// </summary>
        public HistoricalRecord GetRecordAllResources(ResourceLabel label)
        {
            var length = _totalLengthAll[label];

            var result = new HistoricalRecord
            {
                Id = Integer1BasedPersistenceState.UnassignedPersistenceId,
                Type = HistoricalRecordType.AllResources,
                RefId = Site.PersistenceState.Id,
                Timestamp = DateTime.Now,
                BinaryLength = length
            };

            var binaryData = new byte[length];

            foreach (var device in Total(label).Devices)
            {
                var deviceDataKey = GetKey(device);
                try
                {
                    int offset = _devicePositionAll[label][deviceDataKey].Offset;
                    // The status byte goes into the device's one-byte chunk.
                    GetBytes(device.Status).CopyTo(binaryData, offset);
                }
                catch(Exception err)
                {
                    string msg = String.Format("AllResources: Error retrieving device position [{0},{1}] ({2})", label.UserDefinedName, deviceDataKey, err);
                    Tracer.Trace(TraceScope.Debug, TraceLevel.FlowDebugging, msg);
                }
            }

            foreach (var resource in Total(label).Resources)
            {
                byte[] rawData;
                var resourceDataKey = GetKey(resource);
                try
                {
                    int offset = _resourcePositionAll[label][resourceDataKey].Offset;
                    // With no current value, the chunk gets the NeverCommunicated status followed
                    // by zero bytes. Otherwise GetBytes returns null for unsupported types or
                    // missing metadata, and CopyTo then throws into the catch below, which leaves
                    // the chunk zero.
                    rawData = resource.CurrentValue == null ? GetEmptyBytes(ValueStatus.NeverCommunicated, ResourceDataLength(resource)) : GetBytes(resource.CurrentValue.DataAcquisitionStatus, resource.CurrentValue.AsObject, resource.HistoricalMetadata);
                    rawData.CopyTo(binaryData, offset);
                }
                catch(Exception err)
                {
                    string msg = String.Format("AllResources: Error retrieving resource position [{0},{1}] ({2})", label.UserDefinedName, resourceDataKey, err);
                    Tracer.Trace(TraceScope.Debug, TraceLevel.FlowDebugging, msg);
                }
            }
            result.BinaryData = binaryData;

            return result;
        }

        public HistoricalRecord GetRecordDeviceVariation(ResourceLabel label, IGeneralDevice device, DeviceStatus deviceStatus)
        {
            // Only CompactDevice carries the persistence id used as RefId and as the layout key,
            // so any other device flags IsBotched and throws.
            var physicalDevice = device as CompactDevice;
            if (physicalDevice == null)
            {
                IsBotched = true;
                throw new BusinessLayerException(String.Format("{0} is not a {1}", device, typeof(CompactDevice).Name));
            }

            var key = GetKey(device);

            HistoricalRecord result;
            try
            {
                // A missing key throws BusinessLayerException at once; the catch below does not
                // handle it, so that path neither traces nor sets IsBotched. Only a missing label,
                // which raises KeyNotFoundException from the indexer, is traced.
                if (!_devicePositionAll[label].ContainsKey(key))
                {
                    throw new BusinessLayerException(String.Format("Key {0} doesn't exists in the dictionary of all resource positions.", key));
                }
                // The length comes from the device's chunk in the all-resources layout (one byte),
                // so the variation record matches the slot GetDeviceValue reads at offset 0.
                result = new HistoricalRecord
                {
                    Id = Integer1BasedPersistenceState.UnassignedPersistenceId,
                    Type = HistoricalRecordType.DeviceVariation,
                    RefId = physicalDevice.PersistenceState.Id,
                    Timestamp = DateTime.Now,
                    BinaryLength = _devicePositionAll[label][key].Length,
                    BinaryData = GetBytes(deviceStatus)
                };
            }
            catch (KeyNotFoundException ex)
            {
                IsBotched = true;
                var errorMessage = string.Format("All-devices record doesn't contain the key: {0}", key);
                var exception = new BusinessLayerException(errorMessage, ex);
                Tracer.Trace(TraceScope.BusinessUnavoidable, TraceLevel.FlowVisible, this, "GetRecordDeviceVariation",
                    new object[] { device, deviceStatus }, errorMessage, exception);
                throw exception;
            }

            return result;
        }

        public HistoricalRecord GetRecordResourceVariation(ResourceLabel label, IGeneralResource resource, ValueStatus valueStatus, object value)
        {
            var physicalResource = resource as CompactResource;
            if (physicalResource == null)
            {
                // A resource that is not a CompactResource has no persistence id, so an empty
                // default record is returned instead of an exception.
                return new HistoricalRecord();
            }

            var key = GetKey(physicalResource);
            try
            {
                // The BinaryLength comes from the resource's chunk in the all-resources layout;
                // GetResourceValue reads a variation record from offset 0 with the same metadata.
                var result = new HistoricalRecord
                {
                    Id = Integer1BasedPersistenceState.UnassignedPersistenceId,
                    Type = HistoricalRecordType.ResourceVariation,
                    RefId = physicalResource.PersistenceState.Id,
                    Timestamp = DateTime.Now,
                    BinaryLength = _resourcePositionAll[label][key].Length,
                };
                // A null value gives an all-zero buffer of the chunk's length, so the status byte
                // is 0 as well. A value GetBytes cannot encode leaves BinaryData null.
                result.BinaryData = value != null ? GetBytes(valueStatus, value, physicalResource.HistoricalMetadata) : new byte[result.BinaryLength];

                return result;
            }
            catch (KeyNotFoundException ex)
            {
                IsBotched = true;
                var errorMessage = "All-resources record doesn't contain the key: " + key;
                var exception = new BusinessLayerException(errorMessage, ex);
                Tracer.Trace(TraceScope.BusinessUnavoidable, TraceLevel.FlowVisible, this, "GetRecordResourceVariation(CompactResource, ValueStatus, Object)",
                    new object[] { physicalResource, valueStatus, value }, errorMessage, exception);
                throw exception;
            }
        }

        public HistoricalRecord GetRecordSiteValue(ResourceExternalState externalState)
        {
            // A single byte holding the external state; GetContextChangeValue reads it back from
            // index 0.
            var result = new HistoricalRecord
            {
                Id = Integer1BasedPersistenceState.UnassignedPersistenceId,
                Type = HistoricalRecordType.SiteState,
                RefId = Site.PersistenceState.Id,
                Timestamp = DateTime.Now,
                BinaryLength = 1,
                BinaryData = new[] { (byte)externalState }
            };

            return result;
        }

        public HistoricalRecord GetRecordSynchronousResources(ResourceLabel label)
        {
            // Same layout rules as the all-resources record, but only synchronous resources are
            // included and there are no device chunks.
            var length = _totalLengthSynchronous[label];

            var result = new HistoricalRecord
            {
                Id = Integer1BasedPersistenceState.UnassignedPersistenceId,
                Type = HistoricalRecordType.SynchronousOnly,
                RefId = Site.PersistenceState.Id,
                Timestamp = DateTime.Now,
                BinaryLength = length
            };

            var binaryData = new byte[length];

            foreach (var resource in Synchronous(label).Resources)
            {
                byte[] rawData;
                var key = GetKey(resource);
                try
                {
                    int offset = _resourcePositionSynchronous[label][key].Offset;
                    // Resources without a current value are written as NeverCommunicated plus
                    // zeros, and failures are traced and leave zeros, as in GetRecordAllResources.
                    rawData = resource.CurrentValue == null ? GetEmptyBytes(ValueStatus.NeverCommunicated, ResourceDataLength(resource)) : GetBytes(resource.CurrentValue.DataAcquisitionStatus, resource.CurrentValue.AsObject, resource.HistoricalMetadata);
                    rawData.CopyTo(binaryData, offset);
                }
                catch (Exception err)
                {
                    string msg = String.Format("SynchronousResources: Error retrieving resource position [{0},{1}] ({2})", label.UserDefinedName, key, err);
                    Tracer.Trace(TraceScope.Debug, TraceLevel.FlowDebugging, msg);
                }
            }
            result.BinaryData = binaryData;

            return result;
        }

        public HistoricalRecord GetRecordSystemTimeChange(DateTime timestamp, TimeSpan delta)
        {
            // Unlike the other builders, the timestamp comes from the caller. The delta is stored
            // as 8 big-endian tick bytes: one second is 10,000,000 ticks (0x989680), stored as 00
            // 00 00 00 00 98 96 80.
            var result = new HistoricalRecord
            {
                Id = Integer1BasedPersistenceState.UnassignedPersistenceId,
                Type = HistoricalRecordType.SystemTimeChange,
                RefId = Site.PersistenceState.Id,
                Timestamp = timestamp,
                BinaryLength = 8,
                BinaryData = GetBytes(delta.Ticks)
            };

            return result;
        }
        /// <summary>
        /// Works in two phases. If the offset cannot be found, the method sets IsBotched and
        /// returns Void with FatalError set. If decoding fails after that, the result stays Present
        /// and only Internal is downgraded to NeverCommunicated. Record types other than the three
        /// resource-bearing ones return Void.
        /// </summary>
        public HistoricalResourceValue GetResourceValue(ResourceLabel label, IGeneralResource resource, HistoricalRecord record)
        {
            int offset;
            var result = new HistoricalResourceValue();

            try
            {
                if (record.Type == HistoricalRecordType.ResourceVariation)
                {
                    // A variation record holds just the one resource, so no key lookup is done and
                    // the resource is not checked to be a CompactResource.
                    offset = 0;
                }
                else
                {
                    var key = GetKey(resource);
                    if (key == -1) return HistoricalResourceValue.Void;

                    if (record.Type == HistoricalRecordType.AllResources)
                    {
                        offset = _resourcePositionAll[label][key].Offset;
                    }
                    else if (record.Type == HistoricalRecordType.SynchronousOnly)
                    {
                        offset = _resourcePositionSynchronous[label][key].Offset;
                    }
                    else
                    {
                        return HistoricalResourceValue.Void;
                    }
                }

                // Marked Present as soon as an offset is known, before any bytes are decoded.
                result.Historical = HistoricalStatus.Present;
            }
            catch (Exception ex)
            {
                IsBotched = true;
                string details = "";
                // Adds to the trace whether the label was missing from the position dictionary or
                // how many keys it held, so a missing label can be told apart from a missing
                // resource.
                switch (record.Type)
                {
                    case HistoricalRecordType.AllResources:
                        details = " All position dictionary";
                        details += !_resourcePositionAll.ContainsKey(label) ? String.Format(" has no entry for label {0}.", label) : String.Format(" has {0} entries for label {1}.", _resourcePositionAll[label].Count, label);
                        break;
                    case HistoricalRecordType.SynchronousOnly:
                        details = " Synchronous position dictionary";
                        details += !_resourcePositionSynchronous.ContainsKey(label) ? String.Format(" has no entry for label {0}.", label) : String.Format(" has {0} entries for label {1}.", _resourcePositionSynchronous[label].Count, label);
                        break;
                }

                Tracer.Trace(TraceScope.BusinessUnavoidable, TraceLevel.FlowVisible, this, "GetResourceValue", new object[] { label, resource, record }, "FATAL error while retrieving offset." + details + " Exception: " + ex.Message);
                result = HistoricalResourceValue.Void;
                result.FatalError = true;
                return result;
            }
            try
            {
                result.Internal = GetResourceValueStatus(record.BinaryData, offset);
                // The value field starts right after the one status byte of the chunk.
                result.Value = GetResourceValue(record.BinaryData, offset + ValueStatusByteLength, resource);
            }
            catch (Exception ex)
            {
                IsBotched = true;
                Tracer.Trace(TraceScope.Debug, TraceLevel.FlowDebugging, this, "GetResourceValue", new object[] { label, resource, record }, String.Format("Error while retrieving value. Currently retrieved value: {0}. Exception: {1}", result, ex.Message));

                result.Internal = ValueStatus.NeverCommunicated;
            }

            return result;
        }

        /// <summary>
        /// Chunk size is one status byte plus a payload chosen by kind. Alarms always add 1,
        /// whatever their value type. Text and decimal add the metadata length, or nothing when it
        /// is absent. Boolean adds 1, and any other value type adds nothing. For example, a decimal
        /// with ValueTypeLength 4 takes 5 bytes.
        /// </summary>
        public virtual int ResourceDataLength(IGeneralResource resource)
        {
            int result = ValueStatusByteLength;

            if (resource.ResourceType == ResourceType.Alarm)
            {
                result += AlarmByteLength;
            }
            else
            {
                switch (resource.ValueType)
                {
                    case DataValueType.Text:
                        if (resource.HistoricalMetadata.ValueTypeLength.HasValue)
                        {
                            result += resource.HistoricalMetadata.ValueTypeLength.Value;
                        }
                        break;
                    case DataValueType.Decimal:
                        if (resource.HistoricalMetadata.ValueTypeLength.HasValue)
                        {
                            result += resource.HistoricalMetadata.ValueTypeLength.Value;
                        }
                        break;
                    case DataValueType.Boolean:
                        result += BooleanByteLength;
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Size of the label's all-resources record, as computed when Site was set.
        /// </summary>
        public int SiteTotalDataLength(ResourceLabel label)
        {
            return _totalLengthAll[label];
        }

        public virtual SiteProjection Synchronous(ResourceLabel label)
        {
            // The first call builds projections for every label at once.
            if (_synchronous == null)
            {
                _synchronous = new Dictionary<string, SiteProjection>();
                InitializeSynchronous();
            }
            try
            {
                // A label with no projection is traced and returns null, so a caller that reads
                // Resources from the result then throws.
                return _synchronous[label];
            }
            catch(Exception ex)
            {
                Tracer.Trace(TraceScope.Debug, TraceLevel.FlowDebugging, this, "Synchronous", new object[] { label }, "Problems getting the projection on the provided label.", ex);
                return null;
            }            
        }

        /// <summary>
        /// Same lazy pattern as Synchronous, over the full set of saved resources.
        /// </summary>
        public virtual SiteProjection Total(string label)
        {
            if (_total == null)
            {
                _total = new Dictionary<string, SiteProjection>();
                InitializeTotal();
            }
            try
            {
                return _total[label];
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceScope.Debug, TraceLevel.FlowDebugging, this, "Total", new object[] { label }, "Problems getting the projection on the provided label.", ex);
                return null;
            }            
        }

        private static bool GetBoolean(byte[] buffer, int offset)
        {
            // Any nonzero byte reads as true, not only the 0xFF that GetBytes(bool) writes.
            return buffer[offset] != ByteH00;
        }

        /// <summary>
        /// Produces one status byte followed by the value's payload, choosing the encoder from the
        /// runtime type of the value. It returns null for unsupported types and for decimals or
        /// strings whose metadata lacks a needed field. Callers then fail on CopyTo or store null.
        /// </summary>
        private static byte[] GetBytes(ValueStatus valueStatus, object value, DataValueStructure meta)
        {
            byte[] internalBytes;
            switch (value)
            {
                case bool boolValue:
                    internalBytes = GetBytes(boolValue);
                    break;
                case decimal decimalValue:
                    if (!meta.IsSigned.HasValue || !meta.ValueTypeLength.HasValue)
                    {
                        return null;
                    }

                    // A missing DecimalPosition is taken as 0 here.
                    internalBytes = GetBytes(decimalValue, meta.IsSigned.Value, meta.DecimalPosition.GetValueOrDefault(), meta.ValueTypeLength.Value);
                    break;
                case string stringValue:
                    if (!meta.ValueTypeLength.HasValue)
                    {
                        return null;
                    }

                    internalBytes = GetBytes(stringValue, meta.ValueTypeLength.Value);
                    break;
                case AlarmInternalState alarmStateValue:
                    internalBytes = GetBytes(alarmStateValue);
                    break;
                default:
                    return null;
            }

            // status byte + internal bytes
            var result = new byte[ValueStatusByteLength + internalBytes.Length];
            GetBytes(valueStatus).CopyTo(result, 0);
            internalBytes.CopyTo(result, ValueStatusByteLength);

            return result;
        }

        private static byte[] GetBytes(bool value)
        {
            // True is stored as 0xFF and false as 0x00, so the value is one byte.
            return new byte[BooleanByteLength] { (byte)(value ? 255 : ByteH00) };
        }

        /// <summary>
        /// Big-endian: the most significant byte goes to index 0. For example, 258 becomes 00 00 00
        /// 00 00 00 01 02. GetInt64 reverses it.
        /// </summary>
        private static byte[] GetBytes(long value)
        {
            var result = new byte[8];
            const byte mask = 0xFF;

            // Exactly 8 iterations, one for each byte of the long, so the sign bits shifted in by
            // >> never reach the output.
            for (var position = result.Length - 1; position >= 0; position--)
            {
                result[position] = (byte)((ulong)value & mask);
                value = (value >> 8);
            }

            return result;
        }

        /// <summary>
        /// Scales by 10^-powerOfTen and floors, then writes the magnitude as little-endian base-256
        /// bytes, keeping at most binaryRepresentationLength of them. It then takes the two's
        /// complement when the number is negative and pads up to the length. For example, 1234.5
        /// with powerOfTen -1 becomes 12345 = 0x3039, written as 39 30 00 00 for length 4.
        /// </summary>
        private static byte[] GetBytes(decimal value, bool hasSign, int powerOfTen, int binaryRepresentationLength)
        {
            var workingValue = value / Convert.ToDecimal(Math.Pow(10, powerOfTen));
            // Floor rounds toward negative infinity, so -1.5 at scale 0 becomes -2, and digits
            // finer than the scale are lost.
            workingValue = decimal.Floor(workingValue);

            var isNegative = false;
            if (workingValue < decimal.Zero)
            {
                if (hasSign)
                {
                    isNegative = true;
                    workingValue = -workingValue;
                }
                else
                {
                    // When the field is unsigned the negative value is only traced and encoding
                    // goes on. Floor then keeps workingValue at -1 after the first step, so the
                    // loop fills every remaining byte with 0xFF: -5 in length 2 gives FB FF.
                    Tracer.Trace(TraceScope.BusinessUnavoidable, TraceLevel.FlowVisible, typeof(HistoricalSerializerVersion0Default),
                        "GetBytes", new object[] { value, false, powerOfTen, binaryRepresentationLength },
                        "A negative number was used where an unsigned one was expected");
                }
            }

            byte[] result;
            if (workingValue != decimal.Zero)
            {
                var list = new List<byte>();
                // Stops at binaryRepresentationLength bytes, so high-order bytes of a value too
                // large for the field are dropped.
                while (workingValue != decimal.Zero && list.Count < binaryRepresentationLength)
                {
                    var remainder = workingValue % DecimalBase256;
                    // Decimal remainder takes the sign of the dividend; adding 256 maps it into
                    // 0..255 for Convert.ToByte.
                    if (remainder < decimal.Zero)
                    {
                        remainder += DecimalBase256;
                    }

                    list.Add(Convert.ToByte(remainder));
                    workingValue = Decimal.Floor(workingValue / DecimalBase256);
                }

                result = list.ToArray();
            }
            else
            {
                // Zero becomes a single zero byte, which the padding then widens to the full
                // length.
                result = new byte[1];
            }

            var padByte = ByteH00;
            if (isNegative)
            {
                // implements complement-to-2 representation pattern
                var isCarry = true;
                // Negative values are padded with 0xFF so the sign extends through the high bytes:
                // -5 with length 2 is 05, then inverted to FA, plus one gives FB, padded to FB FF.
                padByte = 0xFF;
                for (int bytePosition = 0; bytePosition < result.Length; bytePosition++)
                {
                    result[bytePosition] = (byte)(~result[bytePosition]);

                    if (isCarry)
                    {
                        result[bytePosition]++;
                        // The carry only moves to the next byte when the increment wrapped this
                        // byte to zero.
                        isCarry = result[bytePosition] == 0x00;
                    }
                }
            }

            return PadToExpectedBinaryRepresentationLength(result, binaryRepresentationLength, padByte);
        }

        private static byte[] GetBytes(string value, int length)
        {
            // The field is fixed-length and zero-filled, so a null string writes all zeros and a
            // shorter string leaves zero bytes at the end.
            byte[] result = new byte[length];
            if (value == null)
            {
                return result;
            }

            const int charIndex = 0;
            const int byteIndex = 0;
            // The string is truncated to the field length, and Encoding.ASCII turns characters
            // outside ASCII into '?'.
            Encoding.ASCII.GetBytes(value, charIndex, Math.Min(value.Length, length), result, byteIndex);

            return result;
        }

        private static byte[] GetBytes(AlarmInternalState status)
        {
            return new[] { (byte)status };
        }

        private static byte[] GetBytes(DeviceStatus deviceState)
        {
            // The enum value is written as a single byte, matching DeviceDataLength.
            return new[] { (byte)deviceState };
        }

        private static byte[] GetBytes(ValueStatus valueStatus)
        {
            return new[] { (byte)valueStatus };
        }

        /// <summary>
        /// Reverses GetBytes(decimal). It reads ValueTypeLength little-endian bytes and treats a
        /// set top bit in the last byte as negative when the field is signed. It then multiplies by
        /// 10^DecimalPosition. For example, 39 30 with DecimalPosition -1 gives 12345 × 0.1 =
        /// 1234.5. Any missing metadata field throws InvalidOperationException.
        /// </summary>
        private static decimal GetDecimal(byte[] buffer, int offset, DataValueStructure meta)
        {
            if (!meta.ValueTypeLength.HasValue)
            {
                throw new InvalidOperationException();
            }

            var numberOfBytes = meta.ValueTypeLength.Value;
            var numberAsBytes = new byte[numberOfBytes];
            Array.Copy(buffer, offset, numberAsBytes, 0, numberOfBytes);

            bool hasNegativeSign = false;
            if (!meta.IsSigned.HasValue)
            {
                throw new InvalidOperationException();
            }

            // For signed fields only, the high bit of the last (most significant) byte is the
            // sign.
            if (meta.IsSigned.Value && ((numberAsBytes[numberAsBytes.Length - 1] & 0x80) == 0x80))
            {
                // Number is negative
                hasNegativeSign = true;

                // implements complement-to-2 representation pattern
                var isCarry = true;
                // Two's complement again to get the magnitude: FB FF is inverted to 04 00, and the
                // increment gives 05 00, which is 5 and becomes -5 below.
                for (int bytePosition = 0; bytePosition < numberAsBytes.Length; bytePosition++)
                {
                    numberAsBytes[bytePosition] = (byte)(~numberAsBytes[bytePosition]);

                    if (isCarry)
                    {
                        numberAsBytes[bytePosition]++;
                        isCarry = numberAsBytes[bytePosition] == 0x00;
                    }
                }
            }

            var value = decimal.Zero;
            // Walks from the last byte down to the first, because the most significant byte is
            // stored last.
            for (var bytePosition = 0; bytePosition < numberAsBytes.Length; bytePosition++)
            {
                value *= DecimalBase256;
                value += Convert.ToDecimal(numberAsBytes[numberAsBytes.Length - 1 - bytePosition]);
            }

            if (hasNegativeSign)
            {
                value = -value;
            }

            if (!meta.DecimalPosition.HasValue)
            {
                throw new InvalidOperationException();
            }

            return value * Convert.ToDecimal(Math.Pow(Int32Base10, meta.DecimalPosition.Value));
        }

        private static DeviceStatus GetDeviceStatus(byte[] buffer, int offset)
        {
            return (DeviceStatus)buffer[offset];
        }

        /// <summary>
        /// Fills a whole chunk: the status byte at index 0 followed by zero bytes for the value.
        /// </summary>
        private static byte[] GetEmptyBytes(ValueStatus valueStatus, int length)
        {
            var emptyValue = new byte[length];
            GetBytes(valueStatus).CopyTo(emptyValue, 0);
            return emptyValue;
        }

        /// <summary>
        /// Big-endian inverse of GetBytes(long); it reads exactly 8 bytes starting at offset.
        /// </summary>
        private static long GetInt64(byte[] buffer, int offset)
        {
            long timestamp = 0;
            for (int i = offset; i < offset + 8; i++)
            {
                timestamp = (timestamp << 8) + buffer[i];
            }

            return timestamp;
        }

        private static AlarmInternalState GetInternalAlarmState(byte[] buffer, int offset)
        {
            return (AlarmInternalState)buffer[offset];
        }

        /// <summary>
        /// The alarm check comes before the value type, as in ResourceDataLength, so alarm chunks
        /// are always read as one state byte. Unsupported value types throw, which
        /// GetResourceValue(label, resource, record) catches.
        /// </summary>
        private static object GetResourceValue(byte[] buffer, int offset, IGeneralResource resource)
        {
            if (resource.ResourceType == ResourceType.Alarm)
            {
                return GetInternalAlarmState(buffer, offset);
            }

            var meta = resource.HistoricalMetadata;
            switch (resource.ValueType)
            {
                case DataValueType.Text:
                    return GetString(buffer, offset, meta);
                case DataValueType.Decimal:
                    return GetDecimal(buffer, offset, meta);
                case DataValueType.Boolean:
                    return GetBoolean(buffer, offset);
                default:
                    throw new InvalidOperationException();
            }
        }

        private static ValueStatus GetResourceValueStatus(byte[] buffer, int offset)
        {
            return (ValueStatus)buffer[offset];
        }

        /// <summary>
        /// Decodes the whole fixed-length field, so zero padding comes back as trailing '\0'
        /// characters rather than a shorter string.
        /// </summary>
        private static string GetString(byte[] buffer, int offset, DataValueStructure meta)
        {
            if (!meta.ValueTypeLength.HasValue)
            {
                throw new InvalidOperationException();
            }
            var encoding = Encoding.ASCII;
            return encoding.GetString(buffer, offset, meta.ValueTypeLength.Value);
        }

        /// <summary>
        /// Bytes beyond the end of the array are filled with padByte; because the number is
        /// little-endian, that padding lands in the most significant positions. An array longer
        /// than the target is cut to its first bytes.
        /// </summary>
        private static byte[] PadToExpectedBinaryRepresentationLength(byte[] array, int binaryRepresentationLength, byte padByte)
        {
            if (array.Length == binaryRepresentationLength)
            {
                return array;
            }

            var paddedArray = new byte[binaryRepresentationLength];
            for (var bytePosition = 0; bytePosition < binaryRepresentationLength; bytePosition++)
            {
                paddedArray[bytePosition] = bytePosition < array.Length ? array[bytePosition] : padByte;
            }

            return paddedArray;
        }

        /// <summary>
        /// Layout key of a resource: its persistence id, or -1 for anything that is not a
        /// CompactResource. The -1 case makes readers return Void.
        /// </summary>
        protected virtual int GetKey(IGeneralResource resource)
        {
            var physicalResource = resource as CompactResource;
            if (physicalResource == null)
            {
                return -1;
            }

            return physicalResource.PersistenceState.Id;
        }

        /// <summary>
        /// Layout key of a device: its persistence id, or -1 for anything that is not a
        /// CompactDevice.
        /// </summary>
        protected virtual int GetKey(IGeneralDevice device)
        {
            var physicalDevice = device as CompactDevice;
            if (physicalDevice == null)
            {
                return -1;
            }

            return physicalDevice.PersistenceState.Id;
        }

        private void Initialize()
        {
            // Each builder calls Total or Synchronous, so this also creates the projections that
            // the Site setter cleared.
            InitializePositionAll();
            InitializePositionSynchronous();
        }

        /// <summary>
        /// For each label, the devices are placed first and then the resources, packed from offset
        /// 0. For example, two devices followed by a decimal resource of length 4 give chunks at 0
        /// (length 1), 1 (length 1) and 2 (length 5), for a total of 7.
        /// </summary>
        private void InitializePositionAll()
        {
            _devicePositionAll = new Dictionary<ResourceLabel, Dictionary<int, ChunkInfo>>();
            _resourcePositionAll = new Dictionary<ResourceLabel, Dictionary<int, ChunkInfo>>();
            _totalLengthAll = new Dictionary<ResourceLabel, int>();

            foreach (var label in ResourceLabel.Items)
            {
                var projectedDevices = Total(label).Devices.AsList();
                var projectedResources = Total(label).Resources.AsList();

                var devicePosition = new Dictionary<int, ChunkInfo>(projectedDevices.Count);
                var resourcePosition = new Dictionary<int, ChunkInfo>(projectedResources.Count);

                var position = 0;
                foreach (var item in projectedDevices)
                {
                    // A null entry takes no space and gets no chunk.
                    if (item == null)
                    {
                        Tracer.Trace(TraceScope.BusinessUnavoidable, TraceLevel.Error, typeof(HistoricalSerializerVersion0Default), "InitializePositionAll", null, String.Format("A null device is being added to the {0} dictionary in label {1}.", "_devicePositionAll", label));
                        IsBotched = true;
                        continue;
                    }

                    var length = DeviceDataLength(item);
                    var chunk = new ChunkInfo(position, length);
                    var key = GetKey(item);

                    try
                    {
                        // A duplicate key throws here, for example a second item that is not a
                        // Compact type (key -1). The failure is traced and flags IsBotched.
                        devicePosition.Add(key, chunk);
                    }
                    catch(Exception ex)
                    {
                        Tracer.Trace(TraceScope.BusinessUnavoidable, TraceLevel.Error, typeof(HistoricalSerializerVersion0Default), "InitializePositionAll", null, String.Format("Error while adding key {0} for device {1} in label {2} to the {3} dictionary.", key, item, label, "_devicePositionAll"), ex);
                        IsBotched = true;
                    }

                    // The position advances even after a failed Add, so the space stays reserved
                    // and the total length still counts it.
                    position += length;
                }

                foreach (var item in projectedResources)
                {
                    if (item == null)
                    {
                        Tracer.Trace(TraceScope.BusinessUnavoidable, TraceLevel.Error, typeof(HistoricalSerializerVersion0Default), "InitializePositionAll", null, String.Format("A null resource is being added to the {0} dictionary in label {1}.", "_resourcePositionAll", label));
                        IsBotched = true;
                        continue;
                    }

                    var length = ResourceDataLength(item);
                    var chunk = new ChunkInfo(position, length);
                    var key = GetKey(item);

                    try
                    {
                        resourcePosition.Add(key, chunk);
                    }
                    catch (Exception ex)
                    {
                        Tracer.Trace(TraceScope.BusinessUnavoidable, TraceLevel.Error, typeof(HistoricalSerializerVersion0Default), "InitializePositionAll", null, String.Format("Error while adding key {0} for resource {1} in label {2} to the {3} dictionary.", key, item, label, "_resourcePositionAll"), ex);
                        IsBotched = true;
                    }

                    position += length;
                }

                // The final position is the record length that GetRecordAllResources allocates.
                _totalLengthAll.Add(label, position);
                _devicePositionAll.Add(label, devicePosition);
                _resourcePositionAll.Add(label, resourcePosition);
            }
        }

        /// <summary>
        /// Same packing as InitializePositionAll, but over the synchronous projection alone, so
        /// resource offsets here differ from their all-resources offsets.
        /// </summary>
        private void InitializePositionSynchronous()
        {
            _resourcePositionSynchronous = new Dictionary<ResourceLabel, Dictionary<int, ChunkInfo>>();
            _totalLengthSynchronous = new Dictionary<ResourceLabel, int>();

            foreach (var label in ResourceLabel.Items)
            {
                var resourcePosition = new Dictionary<int, ChunkInfo>(Synchronous(label).Resources.Count);
                var position = 0;

                foreach (var item in Synchronous(label).Resources.ToList())
                {
                    if (item == null)
                    {
                        Tracer.Trace(TraceScope.BusinessUnavoidable, TraceLevel.Error, typeof(HistoricalSerializerVersion0Default), "InitializePositionSynchronous", null, String.Format("A null resource is being added to the {0} dictionary in label {1}.", "_resourcePositionSynchronous", label));
                        IsBotched = true;
                        continue;
                    }

                    var length = ResourceDataLength(item);
                    var chunk = new ChunkInfo(position, length);
                    var key = GetKey(item);

                    try
                    {
                        resourcePosition.Add(key, chunk);
                    }
                    catch (Exception ex)
                    {
                        Tracer.Trace(TraceScope.BusinessUnavoidable, TraceLevel.Error, typeof(HistoricalSerializerVersion0Default), "InitializePositionSynchronous", null, String.Format("Error while adding key {0} for resource {1} in label {2} to the {3} dictionary.", key, item, label, "_resourcePositionSynchronous"), ex);
                        IsBotched = true;
                    }

                    position += length;
                }

                _totalLengthSynchronous.Add(label, position);
                _resourcePositionSynchronous.Add(label, resourcePosition);
            }
        }

        protected virtual void InitializeSynchronous()
        {
            if (_synchronous == null)
            {
                _synchronous = new Dictionary<string, SiteProjection>();
            }

            // The dictionary is rebuilt from scratch on every call, with one projection for each
            // label.
            _synchronous.Clear();

            foreach (var label in ResourceLabel.Items)
            {
                // Keeps physical interfaces and online physical devices, and only resources that
                // are physical, synchronous, marked to be saved, not alarms, online, and tagged
                // with this label.
                var projection = new SiteProjection(_site,
                                                    i => i is PhysicalInterface,
                                                    d => (d.IsOnline && d is PhysicalDevice),
                                                    r => (r is PhysicalResource
                                                            && ((PhysicalResource)r).IsSynchronous
                                                            && ((PhysicalResource)r).HasToBeSaved
                                                                && (!r.IsAlarm) // alarms are persisted by the corresponding alarm device
                                                                && r.IsOnline
                                                                    && r.Labels.Contains(label)));
                _synchronous.Add(label, projection);
            }
        }

        protected virtual void InitializeTotal()
        {
            if (_total == null)
            {
                _total = new Dictionary<string, SiteProjection>();
            }

            _total.Clear();

            foreach (var label in ResourceLabel.Items)
            {
                // Same filters as the synchronous projection except for the IsSynchronous test, so
                // every synchronous resource appears here as well.
                var projection = new SiteProjection(_site,
                                                    i => i is PhysicalInterface,
                                                    d => (d.IsOnline && d is PhysicalDevice),
                                                    r => (r is PhysicalResource
                                                            && ((PhysicalResource)r).HasToBeSaved
                                                                && (!r.IsAlarm) // alarms are persisted by the corresponding alarm device
                                                                && r.IsOnline
                                                                    && r.Labels.Contains(label)));

                _total.Add(label, projection);
            }
        }

        #endregion
    }
}
