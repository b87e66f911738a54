using System;
using System.Xml.Serialization;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Binarization;

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    /// <summary>
    /// Base Value for DataModels, it associates an appropriate type to a byte pack.
    /// </summary>
    [Serializable]
    [ArchiveType(9000u)]
    [ArchiveType(9100u, typeof(DataValue[]))]
    [XmlInclude(typeof(BooleanDataValue))]
    [XmlInclude(typeof(NumericDataValue))]
    [XmlInclude(typeof(StringDataValue))]
    public abstract class DataValue : IEquatable<IReadableDataValue>, IEquatable<DataValue>, IDataValue
    {
        #region Members

        // Constants

        /// <summary>
        /// Uniquely identifies the RawBytes inside the PID enum.
        /// </summary>
        const uint RAW_BYTES_PID = 1;

        // Privates

        private byte[] _rawBytes;

        /// <summary>
        /// Time of the last creation/modification.
        /// </summary>
        private DateTime _lastActionTime;

        /// <summary>
        /// Status associated to the value.
        /// </summary>
        private ValueStatus _valueStatus;
        #endregion //Members

        #region Properties

        /// <summary>
        /// Type of represented data.
        /// </summary>
        /// <value>The type of the data value.</value>
        [XmlIgnore]
        public abstract DataValueType DataValueType { get; }

        /// <summary>
        /// Time stamp of the last action made to this item.
        /// </summary>
        [XmlIgnore]
        public DateTime TimeStamp
        {
            // Set on construction and on every RawBytes assignment. CloneValue copies it after
            // setting the bytes, so a clone keeps the source time.
            get
            {
                return _lastActionTime;
            }
            internal set
            {
                _lastActionTime = value;
            }
        }

        /// <summary>
        /// Status of the value.
        /// <c>ValueStatus.Initialized</c> easily usable through
        /// <see cref="Dalvato.Go.Constants.ExtensionMethods"/> methods.
        /// </summary>
        [XmlIgnore]
        public ValueStatus ValueStatus
        {
            get
            {
                return _valueStatus;
            }
            set
            {
                _valueStatus = value;
            }
        }

        /// <summary>
        /// Actual value of the object.
        /// </summary>
        [ArchiveProperty(RAW_BYTES_PID)]
        public byte[] RawBytes
        {
            get
            {
                return _rawBytes;
            }
            // Assigning, even null, ORs in Valid and stamps the time. Clearing Valid requires
            // setting ValueStatus after this.
            set
            {
                _rawBytes = value;
                // When a raw value is explicitly set, this will mark it as valid.
                _valueStatus |= ValueStatus.Initialized;
                // The array is stored by reference. Later changes to its contents bypass the
                // status and timestamp update.
                UpdateLastActionTime();
            }
        }

        /// <summary>
        /// Return the length in byte of the binary representation of this datavalue.
        /// </summary>
        internal abstract int BinaryRepresentationLength { get; }

        /// <summary>
        /// Parses the value from its text representation.
        /// </summary>
        /// <param name="text">The text to parse.</param>
        /// <returns>true if the text was parsed, false otherwise.</returns>
        internal abstract Boolean ParseFromText(String text);

        /// <summary>
        /// Value as a <see cref="bool?"/> value.
        /// </summary>
        internal abstract bool? AsBoolean { get; }

        /// <summary>
        /// Value as a <see cref="byte?"/> value.
        /// </summary>
        internal abstract byte? AsByte { get; }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="DataValue"/> class.
        /// </summary>
        protected DataValue()
        {
            // New instances carry a timestamp but not the Valid status until RawBytes is assigned.
            UpdateLastActionTime();
        }

        /// <summary>
        /// Get stored value.
        /// </summary>
        /// <returns>The value stored into the object.</returns>
        public abstract object GetValue();

        /// <summary>
        /// Set new value.
        /// </summary>
        /// <typeparam name="T">Type of the value to set</typeparam>
        /// <param name="newValue">
        /// New value.
        /// </param>
        public abstract void SetValue<T>(T newValue);
        /// <summary>
        /// Set new value.
        /// </summary>
        /// <param name="newValue">
        /// New value.
        /// </param>
        public abstract void SetValue(object newValue);

        /// <summary>
        /// Logical NOT applied to the raw bytes.
        /// </summary>
        protected abstract byte[] SpecializedNot(byte[] rawBytes);

        /// <summary>
        /// Negation applied to the raw bytes.
        /// </summary>
        protected abstract byte[] SpecializedNegate(byte[] rawBytes);

        /// <summary>
        /// Type specific equality comparison.
        /// </summary>
        protected abstract bool SpecializedEqualsValue(DataValue item);

        /// <summary>
        /// Type specific greater than comparison.
        /// </summary>
        protected abstract bool SpecializedGreaterThan(DataValue item);

        /// <summary>
        /// Type specific less than comparison.
        /// </summary>
        protected abstract bool SpecializedLessThan(DataValue item);

        /// <summary>
        /// Creates an empty instance of the same type.
        /// </summary>
        protected abstract DataValue SpecializedEmptyClone();

        /// <summary>
        /// Type specific value extraction.
        /// </summary>
        protected abstract object SpecializedGetValue<T>();

        /// <summary>
        /// Return stored value.
        /// </summary>
        /// <typeparam name="T">Value type</typeparam>
        /// <returns>Value stored into the object.</returns>
        public T GetValue<T>()
        {
            object value = null;
            // Without the Valid flag the stored bytes are ignored and default(T) is returned.
            if ((ValueStatus & ValueStatus.Initialized) == ValueStatus.Initialized)
            {
                value = SpecializedGetValue<T>();
            }

            if (value == null)
            {
                return default(T);
            }

            // The cast unboxes, so the subclass must return exactly type T. Otherwise an
            // InvalidCastException is thrown.
            return (T)value;
        }

        /// <summary>
        /// Check if two data values are the same.
        /// </summary>
        /// <param name="other">data value to compare</param>
        /// <returns><c>true</c> if this is != null, and the types are the same, and the values are the same.</returns>
        public bool Equals(DataValue other)
        {
            // Different runtime types give false and log a message rather than throwing. A null
            // other gives false.
            return IsEqualTo(other);
        }

        /// <summary>
        /// Check if two data values are the same.
        /// </summary>
        /// <param name="other">data value to compare</param>
        /// <returns><c>true</c> if this is != null, and the types are the same, and the values are the same.</returns>
        public bool Equals(IReadableDataValue other)
        {
            return Equals(this, other);
        }

        /// <summary>
        /// Check if two data values are the same.
        /// </summary>
        /// <param name="first">data value to compare</param>
        /// <param name="second">data value to compare</param>
        /// <returns><c>true</c> if this is != null, and the types are the same, and the values are the same.</returns>
        public static bool Equals(IReadableDataValue first, IReadableDataValue second)
        {
            DataValue firstDataValue = ToDataValue(first);
            DataValue secondDataValue = ToDataValue(second);

            // Null or unconvertible operands are never equal, including when both are null.
            if (firstDataValue == null || secondDataValue == null)
            {
                return false;
            }
            return firstDataValue.Equals(secondDataValue);
        }

        /// <summary>
        /// Hash code generation.
        /// </summary>
        /// <returns>An hashcode derived from values and objects type.</returns>
        public override int GetHashCode()
        {
            // The type is shifted left 8 bits and the first raw byte is added. For example type 1
            // with first byte 0x05 gives 0x105. Values that compare equal only by truth, such as
            // Boolean 0x02 and 0x01, hash differently.
            int retVal = (int)DataValueType;
            retVal = retVal << 8;
            if (RawBytes != null)
            {
                if (RawBytes.Length != 0)
                {
                    retVal += RawBytes[0];
                }
            }

            return retVal;
        }

        /// <summary>
        /// Generates the <see cref="T:System.String"/> representation of the object.
        /// </summary>
        /// <returns>the string representation of the value of this dataValue</returns>
        public override string ToString()
        {
            // Throws NullReferenceException when the subclass GetValue returns null.
            return GetValue().ToString();
        }

        /// <summary>
        /// Logical NOT operator.
        /// </summary>
        /// <returns>Result of <c>NOT</c> operator.</returns>
        internal DataValue Not()
        {
            // Not works on a clone, so this instance is never modified.
            DataValue retVal = CloneValue();
            retVal.RawBytes = SpecializedNot(retVal.RawBytes);
            retVal.ValueStatus = ValueStatus;
            return retVal;

        }

        /// <summary>
        /// Negate operator.
        /// </summary>
        /// <returns>New <see cref="DataValue"/>.</returns>
        internal DataValue Negate()
        {
            DataValue retVal = CloneValue();
            // Negate inverts every byte first and lets the subclass adjust the result. The
            // subclass receives already-complemented bytes.
            byte[] clonedRawBytes = (byte[])RawBytes.Clone();
            for (int i = 0; i < clonedRawBytes.Length; i++)
            {
                clonedRawBytes[i] = (byte)(~clonedRawBytes[i]);
            }

            retVal.RawBytes = SpecializedNegate(clonedRawBytes);
            retVal.ValueStatus = ValueStatus;
            return retVal;
        }

        /// <summary>
        /// Logical OR operator.
        /// </summary>
        /// <param name="other">Second object.</param>
        /// <returns>Result of <c>OR</c> operator.</returns>
        internal DataValue BitwiseOr(DataValue other)
        {
            DataValue retVal;
            byte[] rawBytes;
            byte[] otherRawBytes;
            // Both operands must have the same runtime type, otherwise this throws. The result
            // takes the longer operand's type, timestamp and length.
            ExtendLenghtWithSigned(other, out retVal, out rawBytes, out otherRawBytes);
            // rawBytes may alias retVal.RawBytes only as a separate clone, so writing into retVal
            // never touches the operands.
            for (int i = 0; i < retVal.RawBytes.Length; i++)
            {
                retVal.RawBytes[i] = (byte)(rawBytes[i] | otherRawBytes[i]);
            }

            return retVal;
        }

        /// <summary>
        /// Logical XOR operator.
        /// </summary>
        /// <param name="other">Second object.</param>
        /// <returns>Result of <c>XOR</c> operator.</returns>
        internal DataValue BitwiseXor(DataValue other)
        {
            DataValue retVal;
            byte[] rawBytes;
            byte[] otherRawBytes;
            ExtendLenghtWithSigned(other, out retVal, out rawBytes, out otherRawBytes);
            for (int i = 0; i < retVal.RawBytes.Length; i++)
            {
                retVal.RawBytes[i] = (byte)(rawBytes[i] ^ otherRawBytes[i]);
            }

            return retVal;
        }

        /// <summary>
        /// Logical AND operator.
        /// </summary>
        /// <param name="other">Second object.</param>
        /// <returns>Result of <c>AND</c> operator.</returns>
        internal DataValue BitwiseAnd(DataValue other)
        {
            DataValue retVal;
            byte[] rawBytes;
            byte[] otherRawBytes;
            ExtendLenghtWithSigned(other, out retVal, out rawBytes, out otherRawBytes);
            for (int i = 0; i < retVal.RawBytes.Length; i++)
            {
                retVal.RawBytes[i] = (byte)(rawBytes[i] & otherRawBytes[i]);
            }

            return retVal;
        }

        /// <summary>
        /// Check if two data values are the same.
        /// </summary>
        /// <param name="item">data value to compare</param>
        /// <returns><c>true</c> if this is != null, and the types are the same, and the values are the same.</returns>
        internal bool IsEqualTo(DataValue item)
        {
            // The comparison delegate only runs for matching runtime types, so a mismatch gives
            // false and no exception.
            bool? result = GeneralValueComparison(item, SpecializedEqualsValue);
            return result.HasValue && result.Value;
        }

        /// <summary>
        /// Check if this data value is greater than another one.
        /// </summary>
        /// <param name="item">data value to compare</param>
        /// <returns><c>true</c> if this is not null, and the types are the same, and this is greater than the specified item.</returns>
        internal bool? IsGreaterThan(DataValue item)
        {
            // Never returns null despite the nullable type. A type mismatch gives false.
            return GeneralValueComparison(item, SpecializedGreaterThan);
        }

        /// <summary>
        /// Check if this data value is less than another one.
        /// </summary>
        /// <param name="item">data value to compare</param>
        /// <returns><c>true</c> if this is not null, and the types are the same, and this is less than the specified item.</returns>
        internal bool? IsLessThan(DataValue item)
        {
            return GeneralValueComparison(item, SpecializedLessThan);
        }

        /// <summary>
        /// Create a clone of this.
        /// </summary>
        /// <returns></returns>
        internal DataValue CloneValue()
        {
            var retVal = SpecializedEmptyClone();
            // Throws when RawBytes is null. The clone keeps the source status.
            retVal.RawBytes = (byte[])RawBytes.Clone();
            retVal.ValueStatus = ValueStatus;
            retVal.TimeStamp = TimeStamp;

            return retVal;
        }

        /// <summary>
        /// Update last modification time.
        /// </summary>
        protected void UpdateLastActionTime()
        {
            // Uses local time, so timestamps are not comparable across time-zone or
            // daylight-saving changes.
            _lastActionTime = DateTime.Now;
        }

        /// <summary>
        /// Reports the invalid invocation of an operation.
        /// </summary>
        /// <typeparam name="T">The method return type.</typeparam>
        /// <returns><c>default</c> of <c>T</c></returns>
        protected T OperationDoesNotApplyToThisType<T>()
        {
            EngineLog.AddMessage(EngineLogClass.Warning, new[] { EngineLogStrings.OperationNotValid, GetType().ToString() });
            return default(T);
        }

        /// <summary>
        /// Used when two datavalues are of different size and we have to compare or apply operation between them. Thsi method extends the smaller datavalue to the length of the greater one.
        /// </summary>
        /// <param name="other">Another datavalue which may be extended</param>
        /// <param name="retVal">In this out parameter is returned a clone of the longer datavalue</param>
        /// <param name="rawBytes"> 
        /// 	<para>In this out parameter are returned the rawbytes of the longer datavalue.</para>
        /// </param>
        /// <param name="otherRawBytes"> 
        /// 	<para>In this out parameter are returned the rawbytes of the shorter datavalue, extended to the longer length.</para>
        /// </param>
        private bool ExtendLenghtWithSigned(DataValue other, out DataValue retVal, out byte[] rawBytes, out byte[] otherRawBytes)
        {
            //We check that the two datavalues that are attempting to operate together are of the same type otherwise we should interrupt the process
            //and thtow an exception as we are trying to do something wrong 
            if (GetType() != other.GetType()) throw new Exception("We can operate only DataValues of the same type");
            
            int thisLen = RawBytes.Length;
            int otherLen = other.RawBytes.Length;

            //This operators does't involve any kind of additional operation if the dataValue objects are of the same size so we present to the user only
            //the basic behavior of the method
            if (thisLen == otherLen)
            {
                retVal = CloneValue();
                rawBytes = RawBytes;
                otherRawBytes = other.RawBytes;
                return true;
            }

            //"smallerValueToExtend" and "biggerValue" are two temp variable that we'll use to copy the smaller dataValue to extend it to biggerValue's length.
            //In the end we'll return a base on biggerValue which length is big enough to support both the dataValues objects
            DataValue smallerValueToExtend;
            DataValue biggerValue;

            if (thisLen > otherLen)
            {
                smallerValueToExtend = other;
                biggerValue = this;
            }
            else
            {
                smallerValueToExtend = this;
                biggerValue = other;
                // thisLen now holds the longer length and is used as the target size below.
                thisLen = otherLen;
            }

            retVal = biggerValue.CloneValue();
            // The longer operand's own array is returned without copying. Callers only read it.
            rawBytes = biggerValue.RawBytes;
            otherRawBytes = new byte[thisLen];

            int otherBytesLength = smallerValueToExtend.RawBytes.Length;

            //In order to logically represent the value of a number, 
            //that requires to be padded, we have to consider if the value is signed or not:
            //the padding bytes are filled with ones if the most significant bit of the last copied byte is set, otherwise with zeroes.

            //This variable will be true when we'll be sure the dataValue to extend is signed
            bool mustAddMsbVal = false;

            // Bytes are treated little-endian, with index 0 least significant. Padding repeats the
            // top bit of the last real byte. For example {0x80} extended to 3 bytes gives {0x80,
            // 0xFF, 0xFF}, and {0x7F} gives {0x7F, 0x00, 0x00}.
            for (int i = 0; i < thisLen; i++)
            {
                if (i < otherBytesLength)
                {
                    otherRawBytes[i] = smallerValueToExtend.RawBytes[i];
                    if ((otherRawBytes[i] & 0x80) != 0) mustAddMsbVal = true;
                    else mustAddMsbVal = false;
                }
                else
                {
                    if (mustAddMsbVal) otherRawBytes[i] = (byte)0xFF;
                    else otherRawBytes[i] = (byte)0x00;
                }
            }

            return true;
        }

        private bool GeneralValueComparison(DataValue item, DataValueComparisonFunction method)
        {
            // Exact runtime types must match, so subclasses of the same base never compare with
            // each other.
            if (item == null)
            {
                return false;
            }

            Type thisType = GetType();
            Type itemType = item.GetType();

            if (thisType != itemType)
            {
                EngineLog.AddMessage(EngineLogClass.Warning, EngineLogStrings.ItemOfTheWrongType(thisType, itemType, thisType.ToString()));
                return false;
            }

            return method(item);
        }

        /// <summary>
        /// Casting method to datavalues
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        private static DataValue ToDataValue(IReadableDataValue data)
        {
            if (data == null)
            {
                return null;
            }

            var asDataValue = data as DataValue;
            if (asDataValue != null)
            {
                return asDataValue;
            }

            // Wrapped values are unwrapped so they compare by their inner DataValue.
            var asResourceDataValue = data as ResourceDataValue;
            if (asResourceDataValue != null)
            {
                return asResourceDataValue.DataValue;
            }
            
            // Other implementations are logged and treated as null, which makes Equals return
            // false.
            EngineLog.AddMessage(EngineLogClass.MissingCoding, EngineLogStrings.MissingTypeHandling(typeof(IReadableDataValue), typeof(DataValue).ToString()));
            return null;
           
        }

        #endregion //Methods
    }
}
