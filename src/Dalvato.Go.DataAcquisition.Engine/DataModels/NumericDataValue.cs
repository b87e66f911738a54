/*
 * Holds a numeric value as little-endian raw bytes and converts it to and from decimal according
 * to its format: a sign flag, a power-of-ten scale, a byte size and an encoding (two's complement,
 * sign-and-mantissa or IEEE 754). The private AsDecimal property is the hub. SetValue,
 * ParseFromText, AsByte and the comparison overrides go through it. Its setter builds the bytes
 * and pads them with GetExtendedRepresentation to the length given by ComputeBufferSize. IEEE 754
 * values skip scaling and go through As754 and From754 and the conversion table instead. The
 * format fields should be set before a value is written, because the bytes are produced from them
 * and are not rebuilt when the fields change later; changing PowerOfTen afterwards only
 * reinterprets the same bytes.
 */
using Conversion;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    /// <summary>
    /// Numeric data value.
    /// </summary>
    [Serializable]
    [ArchiveType(9002)]
    [ArchiveType(9102, typeof(NumericDataValue[]))]
    public class NumericDataValue : DataValue, IEquatable<NumericDataValue>
    {
        #region Private fields

        /// <summary>
        /// For the integer encodings, decides whether the top bit of the last (most significant)
        /// raw byte is read as a sign; when false, every byte pattern reads as a non-negative
        /// magnitude.
        /// </summary>
        private bool _hasSign;
        /// <summary>
        /// Decimal exponent applied after the bytes are read: the value is the unscaled integer
        /// times 10^PowerOfTen, so raw 1234 with -2 reads as 12.34.
        /// </summary>
        private sbyte _powerOfTen;
        /// <summary>
        /// Sets the length of RawBytes through ComputeBufferSize and, for IEEE 754, picks which
        /// table entry (float or double) is used.
        /// </summary>
        private NumericDataValueBinarySize _binaryDataSize;
        private NumericEncoding _numericEncoding;

        #endregion

        #region Constants

        /// <summary>
        /// High bound for the value of this.PowerOfTen.
        /// </summary>
        public const int POWER_OF_TEN_HIGH_BOUND = 31;

        /// <summary>
        /// Low bound for the value of this.PowerOfTen.
        /// </summary>
        public const int POWER_OF_TEN_LOW_BOUND = -32;

        /// <summary>
        /// Defaults used by the parameterless constructor and by the constructors that take no
        /// encoding; DEFAULT_BINARY_SIZE is the byte count that ComputeBufferSize substitutes for
        /// NumericDataValueBinarySize.Default.
        /// </summary>
        private const NumericEncoding DEFAULT_ENCODING = NumericEncoding.TwosComplement;
        private const int DEFAULT_BINARY_SIZE = 4;

        // Codes for serialization 
        private const byte ONE_BYTE_CODE = 0;
        private const byte TWO_BYTE_CODE = 1;
        private const byte FOUR_BYTE_CODE = 2;
        private const byte EIGHT_BYTE_CODE = 3;

        // Protocol ids
        private const uint HAS_SIGN_PID = 101;
        /// <summary>
        /// Each id binds one property to its archive slot through ArchiveProperty; IS_FLOAT_PID is
        /// bound to LegacyIsFloat, which has no getter.
        /// </summary>
        private const uint POWER_OF_TEN_PID = 102;
        private const uint BINARY_DATA_SIZE_PID = 103;
        private const uint IS_FLOAT_PID = 104;
        private const uint NUMERIC_ENCODING_PID = 105;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a default instance of the <see cref="NumericDataValue"/> class.
        /// </summary>
        public NumericDataValue()
            : this(true, DEFAULT_ENCODING, 0, NumericDataValueBinarySize.Default)
        {
        }

        /// <summary>
        /// Creates an instance of the <see cref="NumericDataValue"/> class.
        /// </summary>
        /// <param name="hasSign">Value of <see cref="HasSign"/></param>
        /// <param name="powerOfTen">Value of <see cref="PowerOfTen"/></param>
        /// <param name="binaryValueSize">Value of <see cref="BinaryDataSize"/></param>
        public NumericDataValue(bool hasSign,
                                   sbyte powerOfTen,
                                   NumericDataValueBinarySize binaryValueSize)
            : this(hasSign, DEFAULT_ENCODING, powerOfTen, binaryValueSize)
        {
        }

        /// <summary>
        /// Creates an instance of the <see cref="NumericDataValue"/> class.
        /// </summary>
        /// <param name="hasSign">Value of <see cref="HasSign"/></param>
        /// <param name="encoding">Value of <see cref="NumericEncoding"/></param>
        /// <param name="powerOfTen">Value of <see cref="PowerOfTen"/></param>
        /// <param name="binaryValueSize">Value of <see cref="BinaryDataSize"/></param>
        public NumericDataValue(bool hasSign,
                                   NumericEncoding encoding,
                                   sbyte powerOfTen,
                                   NumericDataValueBinarySize binaryValueSize)
        {
            // Stores the format only; powerOfTen is not checked against POWER_OF_TEN_LOW_BOUND and
            // POWER_OF_TEN_HIGH_BOUND here.
            _hasSign = hasSign;
            _numericEncoding = encoding;
            _powerOfTen = powerOfTen;
            _binaryDataSize = binaryValueSize;
        }

        /// <summary>
        /// Creates an instance of the <see cref="NumericDataValue"/> class.
        /// </summary>
        /// <param name="hasSign">Value of <see cref="HasSign"/></param>
        /// <param name="powerOfTen">Value of <see cref="PowerOfTen"/></param>
        /// <param name="minimumSizeInBits">The minimum size of the binary representation, which is rounded
        /// up to the minimum admissible size of <see cref="BinaryDataSize"/></param>
        public NumericDataValue(bool hasSign,
                                   sbyte powerOfTen,
                                   int minimumSizeInBits)
            : this(hasSign, DEFAULT_ENCODING, powerOfTen, ConvertSize(minimumSizeInBits))
        {
        }

        /// <summary>
        /// Creates an instance of the <see cref="NumericDataValue"/> class.
        /// </summary>
        /// <param name="hasSign">Value of <see cref="HasSign"/></param>
        /// <param name="encoding">Value of <see cref="NumericEncoding"/></param>
        /// <param name="powerOfTen">Value of <see cref="PowerOfTen"/></param>
        /// <param name="minimumSizeInBits">The minimum size of the binary representation, which is rounded
        /// up to the minimum admissible size of <see cref="BinaryDataSize"/></param>
        public NumericDataValue(bool hasSign,
                                   NumericEncoding encoding,
                                   sbyte powerOfTen,
                                   int minimumSizeInBits)
            : this(hasSign, encoding, powerOfTen, ConvertSize(minimumSizeInBits))
        {
        }
        #endregion  // Constructors

        #region Constants

        /// <summary>
        /// Ordered by ascending bit width so ConvertSize can return the first entry wide enough for
        /// the request; for example, 12 bits skips the 8-bit entry and stops at 16, giving Two.
        /// </summary>
        private static readonly NumericValueDescriptor[] BINARY_DATA_SIZE_MAP =
            {
                new NumericValueDescriptor(NumericDataValueBinarySize.One, 8, ONE_BYTE_CODE),
                new NumericValueDescriptor(NumericDataValueBinarySize.Two, 16, TWO_BYTE_CODE),
                new NumericValueDescriptor(NumericDataValueBinarySize.Default, 32, FOUR_BYTE_CODE),
                new NumericValueDescriptor(NumericDataValueBinarySize.Default, 32, FOUR_BYTE_CODE),
                new NumericValueDescriptor(NumericDataValueBinarySize.Eight, 64, EIGHT_BYTE_CODE)
            };

        /// <summary>
        /// Pairs a size with a float codec (Default, four bytes) or a double codec (Eight), built
        /// from BitConverter and Convert; As754 and From754 take the first entry with a matching
        /// Size, so One and Two have no IEEE 754 form.
        /// </summary>
        private static readonly IEEE754ConversionItemBase<decimal>[] IEEE754_TABLE =
            {
                new IEEE754ConversionItem<float, decimal>(
                    NumericDataValueBinarySize.Default,
                    BitConverter.ToSingle,
                    BitConverter.GetBytes,
                    Convert.ToSingle,
                    Convert.ToDecimal,
                    Convert.ToSingle(decimal.MaxValue),
                    Convert.ToSingle(decimal.MinValue),
                    decimal.MaxValue,
                    decimal.MinValue),
                new IEEE754ConversionItem<float, decimal>(
                    NumericDataValueBinarySize.Default,
                    BitConverter.ToSingle,
                    BitConverter.GetBytes,
                    Convert.ToSingle,
                    Convert.ToDecimal,
                    Convert.ToSingle(decimal.MaxValue),
                    Convert.ToSingle(decimal.MinValue),
                    decimal.MaxValue,
                    decimal.MinValue),
                new IEEE754ConversionItem<double, decimal>(
                    NumericDataValueBinarySize.Eight,
                    BitConverter.ToDouble,
                    BitConverter.GetBytes,
                    Convert.ToDouble,
                    Convert.ToDecimal,
                    Convert.ToDouble(decimal.MaxValue),
                    Convert.ToDouble(decimal.MinValue),
                    decimal.MaxValue,
                    decimal.MinValue)
            };

        #endregion // Constants

        #region Methods

        /// <inheritdoc />
        public override object GetValue()
        {
            // Always asks the typed getter for decimal, the only type SpecializedGetValue accepts.
            return this.GetValue<decimal>();
        }

        /// <inheritdoc />
        public override void SetValue<T>(T newValue)
        {
            // Any T other than decimal is logged and ignored, so the raw bytes stay as they were.
            if (typeof(T) != typeof(decimal))
            {
                EngineLog.AddMessage(EngineLogClass.SensibleInfo,
                                     EngineLogStrings.ItemOfTheWrongType(typeof(decimal), typeof(T), typeof(NumericDataValue).ToString()));
                return;
            }
            decimal decimalValue = (decimal)(object)newValue;
            // This unsigned check runs on the caller's value before scaling; the AsDecimal setter
            // checks again after flooring, which also covers values coming from ParseFromText.
            if (decimalValue < 0)
            {
                if (!this.HasSign)
                {
                    EngineLog.AddMessage(EngineLogClass.SensibleInfo, "Trying to set a negative value on an unsigned item");
                    return;
                }
            }
            this.AsDecimal = (decimal)decimalValue;
        }

        /// <inheritdoc />
        public override void SetValue(object newValue)
        {
            // Only a boxed decimal is accepted; a boxed int or double is not converted but logged
            // as the wrong type.
            if (newValue is decimal)
            {
                this.SetValue<decimal>((decimal)newValue);
                return;
            }
            EngineLog.AddMessage(EngineLogClass.SensibleInfo,
                                 EngineLogStrings.ItemOfTheWrongType(typeof(decimal), newValue.GetType(), typeof(NumericDataValue).ToString()));
        }

        /// <summary>
        /// Gets the decimal representation of the value on the device, ignoring the powen of 10.
        /// This method is needed for DAM legacy compatibility reasons.
        /// </summary>
        public decimal GetDamLegacyValue()
        {
            // Works on a binary copy so this instance keeps its PowerOfTen. Zeroing the copy's
            // exponent rereads the same bytes as a bare integer: bytes for 1234 with PowerOfTen -2
            // give 1234 here and 12.34 from GetValue. For IEEE 754 the exponent is unused, so the
            // result matches GetValue.
            NumericDataValue clone = BinarizationHelpers.BinaryClone(this) as NumericDataValue;
            clone.PowerOfTen = 0;
            return clone.GetValue<decimal>();
        }

        /// <inheritdoc />
        public bool Equals(NumericDataValue other)
        {
            return base.Equals(other);
        }
        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the value has the sign.
        /// </summary>
        [ArchiveProperty(HAS_SIGN_PID)]
        public bool HasSign
        {
            get
            {
                return this._hasSign;
            }

            set
            {
                this._hasSign = value;
            }
        }

        /// <summary>
        /// Gets or sets the power of ten.
        /// </summary>
        [ArchiveProperty(POWER_OF_TEN_PID)]
        public sbyte PowerOfTen
        {
            get
            {
                return this._powerOfTen;
            }

            set
            {
                this._powerOfTen = value;
            }
        }

        /// <summary>
        /// Gets or sets the size in bits of not interpreted raw values.
        /// </summary>
        [ArchiveProperty(BINARY_DATA_SIZE_PID)]
        public NumericDataValueBinarySize BinaryDataSize
        {
            get
            {
                return this._binaryDataSize;
            }

            set
            {
                this._binaryDataSize = value;
            }
        }

        /// <summary>
        /// Set only. Do not use.
        /// </summary>
        [ArchiveProperty(IS_FLOAT_PID, true)]
        public bool LegacyIsFloat
        {
            set
            {
                // True switches the encoding to IEEE754; false leaves the current encoding
                // unchanged.
                if (value)
                {
                    NumericEncoding = NumericEncoding.IEEE754;
                }
            }
        }

        /// <summary>
        /// Gets or sets the numeric encoding to be used for stream representation.
        /// </summary>
        [ArchiveProperty(NUMERIC_ENCODING_PID)]
        public NumericEncoding NumericEncoding
        {
            get
            {
                return this._numericEncoding;
            }

            set
            {
                this._numericEncoding = value;
            }
        }

        #region DataValue overrides

        /// <inheritdoc />
        [System.Xml.Serialization.XmlIgnore]
        public override DataValueType DataValueType
        {
            get { return DataValueType.Numeric; }
        }
        #endregion
        #region IEEE754 / BinaryDataSize

        /// <inheritdoc />
        internal override int BinaryRepresentationLength
        {
            // The byte count that GetExtendedRepresentation pads to.
            get { return ComputeBufferSize(); }
        }

        /// <summary>
        /// Reads the value from its string representation.
        /// </summary>
        /// <param name="value">The string representation of the value.</param>
        /// <returns>
        /// False if the value could not be read.
        /// True otherwise.
        /// </returns>
        internal override bool ParseFromText(string value)
        {
            // Hex is tried first, so any text FromHexToUInt32 accepts becomes an unsigned,
            // unscaled integer, replacing the previous sign and exponent.
            uint? asuint = StringConversions.FromHexToUInt32(value);
            if (asuint.HasValue)
            {
                this._hasSign = false;
                this._powerOfTen = 0;
                this.AsDecimal = Convert.ToDecimal(asuint.Value);
                return true;
            }
            // Otherwise the text must be an optional leading minus, digits and at most one point.
            // ReadFormatFromString then sets the exponent from the decimals: "-12.34" sets HasSign
            // and PowerOfTen -2, so 12.34 ends up stored as raw -1234. Without a minus, the
            // current HasSign is kept.
            if (IsValuePLCCompliant(value))
            {
                bool hasDecimalExponent = ReadFormatFromString(value);
                // Parsed with the invariant culture so the separator is always '.', matching the
                // check above.
                this.AsDecimal = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                return true;
            }
            return false;
        }

        internal override bool? AsBoolean
        {
            get
            {
                // Tests the raw bytes, not the decimal value: no bytes gives null, and any nonzero
                // byte gives true.
                if (RawBytes == null)
                {
                    return default(bool?);
                }

                for (int i = 0; i < RawBytes.Length; i++)
                {
                    if (RawBytes[i] != 0)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        internal override byte? AsByte
        {
            get
            {
                if (RawBytes == null)
                {
                    return default(byte?);
                }

                // Floors before the range test, so 12.7 gives 12, while -0.5 floors to -1 and,
                // like anything above 255, gives null.
                decimal flooredValue = decimal.Floor(this.AsDecimal);
                if ((flooredValue < 0) || (flooredValue > byte.MaxValue))
                {
                    return default(byte?);
                }

                return Convert.ToByte(flooredValue);
            }
        }

        /// <inheritdoc />
        protected override object SpecializedGetValue<T>()
        {
            // A non-decimal request is logged and returns null rather than throwing.
            if(typeof(T) != typeof(decimal))
            {
                EngineLog.AddMessage(EngineLogClass.SensibleInfo,
                                     EngineLogStrings.ItemOfTheWrongType(typeof(decimal), typeof(T), typeof(NumericDataValue).ToString()));
                return null;
            }
            return this.AsDecimal;
        }
        #endregion

        /// <inheritdoc />
        protected override byte[] SpecializedNot(byte[] rawBytes)
        {
            // Logical not on raw bytes: an all-zero input gives an array of the same length with
            // only the first (least significant) byte set to 1, so [0,0,0,0] gives [1,0,0,0],
            // while any nonzero byte gives all zeros.
            bool isZero = true;
            byte[] resultBytes = new byte[rawBytes.Length];

            for(int i=0; i< rawBytes.Length; i++)
            {
                resultBytes[i] = 0;
                if(rawBytes[i] != 0)
                    isZero = false;
            }

            if (isZero)
                resultBytes[0] = 1;

            
            
            return resultBytes;
        }

        /// <inheritdoc />
        protected override byte[] SpecializedNegate(byte[] rawBytes)
        {
            
            // Returns an unchanged copy, so the result never shares the caller's array.
            return (byte[])rawBytes.Clone();
        }

        /// <inheritdoc />
        protected override bool SpecializedEqualsValue(DataValue item)
        {
            // The comparisons cast the argument to NumericDataValue and compare scaled decimals,
            // so the formats may differ: raw 1234 at -2 equals raw 12340 at -3, since both are
            // 12.34.
            return ((NumericDataValue)item).AsDecimal == this.AsDecimal;
        }

        /// <inheritdoc />
        protected override bool SpecializedGreaterThan(DataValue item)
        {
            // True when this value is the larger one.
            return ((NumericDataValue)item).AsDecimal < this.AsDecimal;
        }

        /// <inheritdoc />
        protected override bool SpecializedLessThan(DataValue item)
        {
            // True when this value is the smaller one.
            return ((NumericDataValue)item).AsDecimal > this.AsDecimal;
        }

        /// <inheritdoc />
        protected override DataValue SpecializedEmptyClone()
        {
            // Copies the four format settings but no value, so the clone's bytes come only from
            // later writes.
            return new NumericDataValue(this.HasSign, this.NumericEncoding, this.PowerOfTen, this.BinaryDataSize);
        }

        /// <summary>
        /// Read a formatted number, according to PLC conventions. The value may contain
        /// a decimal point and may contain an optional sign at the beginning.
        /// </summary>
        /// <param name="value">Number to read.</param>
        private bool ReadFormatFromString(string value)
        {
            bool hasDecimalSeparator = false;
            int index = 0;
            char[] charValues = value.ToCharArray();
            // Returns false without touching the format when the text fails the PLC check.
            if (!IsValuePLCCompliant(value))
            {
                return false;
            }
            // Repeat the parsing to simplify specificity
            charValues = value.ToCharArray();
            // A leading minus sets HasSign; without one, the current HasSign is left as it is.
            if (charValues[index] == '-')
            {
                this._hasSign = true;
                index++;
            }
            this._powerOfTen = 0;
            // Each character after the point lowers the exponent by one: "3.250" gives -3, while
            // "5." and "42" give 0.
            for (; index < charValues.Length; index++)
            {
                if (hasDecimalSeparator)
                {
                    this._powerOfTen--;
                }
                else if (charValues[index] == '.')
                {
                    hasDecimalSeparator = true;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the extended representation used to guarantee the desired size.
        /// </summary>
        /// <param name="currentRepresentation">Actual bytes.</param>
        /// <param name="isNegative">True if the bytes represent a negative integer (two's complement).</param>
        /// <returns>The extended representation.</returns>
        private byte[] GetExtendedRepresentation(byte[] currentRepresentation, bool isNegative)
        {
            // A representation already at the target length is returned as is, which also keeps a
            // sign bit that the setter placed in its last byte.
            if (currentRepresentation.Length == BinaryRepresentationLength)
            {
                return currentRepresentation;
            }
            byte[] extendedRepresentation = new byte[BinaryRepresentationLength];

            // Sign-and-mantissa pads with zero bytes and, for negatives, moves the sign bit from
            // the top of the last written byte to the top of the new last byte.
            if (NumericEncoding == NumericEncoding.SignAndMantissa)
            {
                Array.Copy(currentRepresentation, extendedRepresentation, currentRepresentation.Length);

                if (isNegative) // Sign is stored in a separate bit.
                {
                    extendedRepresentation[currentRepresentation.Length - 1] &= 0x7F;
                    extendedRepresentation[extendedRepresentation.Length - 1] |= 0x80;
                }
            }

            if (NumericEncoding == NumericEncoding.TwosComplement)
            {
                // Two's complement sign-extends: pad bytes are 0xFF for negatives and 0 otherwise,
                // so -1 as [0xFF] becomes [FF,FF,FF,FF] at the four-byte Default size.
                byte fillingByte = 0;
                if (isNegative)
                {
                    fillingByte = 0xFF;
                }
                // The loop runs only to the target length, so higher bytes are dropped: 4294967296
                // emits [0,0,0,0,1] and keeps [0,0,0,0] at the four-byte Default size.
                for (int i = 0; i < extendedRepresentation.Length; i++)
                {
                    if (i < currentRepresentation.Length)
                    {
                        extendedRepresentation[i] = currentRepresentation[i];
                    }
                    else
                    {
                        extendedRepresentation[i] = fillingByte;
                    }
                }
            }

            return extendedRepresentation;
        }

        /// <summary>
        /// Returns the actual size of the serialized value.
        /// </summary>
        /// <returns>The actual size of the serialized value.</returns>
        private int ComputeBufferSize()
        {
            // The enum's numeric value is used as the byte count, except for Default, which maps
            // to DEFAULT_BINARY_SIZE.
            int computedValue = (int)this.BinaryDataSize;
            if (this.BinaryDataSize == NumericDataValueBinarySize.Default)
            {
                computedValue = DEFAULT_BINARY_SIZE;
            }
            return computedValue;
        }

        /// <summary>
        /// Returns true if the value is PLC compliant.
        /// </summary>
        /// <param name="value">Number to evaluate.</param>
        /// <returns>True if the value is PLC compliant.</returns>
        private static bool IsValuePLCCompliant(string value)
        {
            bool hasDecimalSeparator = false;
            int index = 0;
            char[] charValues = null;

            // Null or empty text is rejected here, so the code below can index the first
            // character.
            if ((value == null) || (value.Length == 0))
            {
                return false;
            }

            charValues = value.ToCharArray();
            // Only a leading minus is skipped; a plus sign, spaces, exponents or thousands
            // separators all fail the digit test.
            if (charValues[index] == '-')
            {
                index++;
            }

            for (; index < charValues.Length; index++)
            {
                if ((charValues[index] < '0') || (charValues[index] > '9'))
                {
                    if (charValues[index] != '.')
                    {
                        return false;
                    }
                }
                // A second point fails, so "1.2.3" is rejected while "1.23" and ".5" pass.
                if (charValues[index] == '.')
                {
                    if (hasDecimalSeparator)
                    {
                        return false;
                    }
                    hasDecimalSeparator = true;
                }
            }

            return true;
        }

        /// <summary>
        /// Converts the size in bits to the corresponding enum entry.
        /// </summary>
        /// <param name="bitSize">Size to convert.</param>
        /// <returns>The corresponding enum entry.</returns>
        private static NumericDataValueBinarySize ConvertSize(int bitSize)
        {
            // The first wide-enough entry wins: 12 bits gives Two, 33 gives Eight, and zero or a
            // negative gives One, while anything above 64 is logged and falls back to Default.
            foreach (NumericValueDescriptor item in BINARY_DATA_SIZE_MAP)
            {
                if (bitSize <= item.Position)
                {
                    return item.BinarySize;
                }
            }
            EngineLog.AddMessage(EngineLogClass.SensibleInfo, "ConvertSize could not find a valid conversion for the requested size");
            return NumericDataValueBinarySize.Default;
        }
        #endregion // Methods

        #region as decimal property

        private decimal AsDecimal
        {
            get
            {
                // No bytes yet reads as zero.
                if (this.RawBytes == null)
                {
                    return 0;
                }

                // IEEE 754 values skip the sign handling and scaling, so HasSign and PowerOfTen do
                // not affect them.
                if (NumericEncoding == NumericEncoding.IEEE754)
                {
                    return As754();
                }

                // Works on a copy, so the sign removal and inversion below leave RawBytes intact.
                byte[] uncheckedBytes = new byte[this.RawBytes.Length];
                Array.Copy(this.RawBytes, uncheckedBytes, this.RawBytes.Length);

                bool isNegative = false;
                // Bytes are little-endian, so the sign is the top bit of the last byte. It is
                // honoured only when HasSign is set; otherwise [0xFF] reads as 255.
                if (HasSign && (0 != (uncheckedBytes[uncheckedBytes.Length - 1] & 0x80)))
                {
                    if (NumericEncoding == NumericEncoding.SignAndMantissa)
                    {
                        // Sign is stored in a separate bit.
                        isNegative = true;
                        uncheckedBytes[uncheckedBytes.Length - 1] &= 0x7F;
                    }

                    if (NumericEncoding == NumericEncoding.TwosComplement)
                    {
                        isNegative = true;
                        // Invert and sum one.
                        bool iterateToNext = true;
                        // Inverts every byte and adds one, carrying upward from the lowest byte:
                        // [00,FF,FF,FF] inverts to [FF,00,00,00], and the carry turns it into
                        // [00,01,00,00], a magnitude of 256 that is read as -256.
                        for (int i = 0; i < uncheckedBytes.Length; i++)
                        {
                            uncheckedBytes[i] = (byte)~uncheckedBytes[i];
                            if (iterateToNext)
                            {
                                uncheckedBytes[i]++;
                                iterateToNext = (0 == uncheckedBytes[i]);
                            }
                        }
                    }
                }

                decimal value = 0;
                try
                {
                    // Builds the magnitude from the last (most significant) byte down. Decimal
                    // holds 96 bits, so only arrays longer than twelve bytes can reach the catch,
                    // which yields 0.
                    for (int i = 0; i < uncheckedBytes.Length; i++)
                    {
                        value *= 256;
                        value += Convert.ToDecimal(uncheckedBytes[uncheckedBytes.Length - i - 1]);
                    }
                }
                catch (OverflowException)
                {
                    EngineLog.AddMessage(EngineLogClass.SensibleInfo, "Size of the binary value too big for decimal");
                    return 0;
                }

                if (isNegative)
                {
                    value = -value;
                }

                // Scale is applied last: magnitude 1234 with PowerOfTen -2 gives 12.34.
                return value * Convert.ToDecimal(Math.Pow(10.0, this.PowerOfTen));
            }

            set
            {
                // IEEE 754 writes store the decimal through the float or double codec, unscaled
                // and without the unsigned check.
                if (NumericEncoding == NumericEncoding.IEEE754)
                {
                    From754(value);
                    return;
                }

                // Removes the scale and floors toward negative infinity: 12.345 at -2 becomes
                // 1234, while -12.345 becomes -1235.
                decimal unscaledValue = value / Convert.ToDecimal(Math.Pow(10, this.PowerOfTen));
                unscaledValue = decimal.Floor(unscaledValue);
                bool isNegative = false;
                // A negative is stored as its magnitude plus the encoding's sign; on an unsigned
                // item it is logged and the old bytes are kept.
                if (unscaledValue < 0)
                {
                    if (this.HasSign)
                    {
                        isNegative = true;
                        unscaledValue = -unscaledValue;
                    }
                    else
                    {
                        EngineLog.AddMessage(EngineLogClass.SensibleInfo, "Trying to set a negative value on an unsigned item");
                        return;
                    }
                }
                byte[] actualBytes = null;

                if (!(unscaledValue == 0))
                {
                    List<byte> resultList = new List<byte>();

                    // Emits the magnitude little-endian, one byte per division by 256: 300 gives
                    // [0x2C, 0x01].
                    while (unscaledValue != 0)
                    {
                        decimal newByte = unscaledValue % 256;
                        if (newByte < 0)
                        {
                            newByte += 256;
                        }
                        resultList.Add(Convert.ToByte(newByte));
                        unscaledValue -= newByte;
                        unscaledValue /= 256;
                    }

                    actualBytes = resultList.ToArray();
                }
                else
                {
                    // Zero still gets one byte, so the array is never empty.
                    actualBytes = new byte[1];
                }

                if (isNegative)
                {
                    // Sign-and-mantissa sets the top bit of the last magnitude byte;
                    // GetExtendedRepresentation moves it to the final byte when padding is added.
                    if (NumericEncoding == NumericEncoding.SignAndMantissa)
                    {
                        // Sign is stored in a separate bit.
                        actualBytes[actualBytes.Length - 1] |= 0x80;
                    }
                    if (NumericEncoding == NumericEncoding.TwosComplement)
                    {
                        // Invert and sum one.
                        bool iterateToNext = true;
                        // Same invert-and-add-one with carry as the getter: magnitude [1] becomes
                        // [0xFF], and [0x00,0x01] (256) becomes [0x00,0xFF].
                        for (int i = 0; i < actualBytes.Length; i++)
                        {
                            actualBytes[i] = (byte)~actualBytes[i];
                            if (iterateToNext)
                            {
                                actualBytes[i]++;
                                iterateToNext = (0 == actualBytes[i]);
                            }
                        }
                    }
                }

                // Padding to the configured length happens last, after the sign is in place, so
                // sign extension works on the final negative pattern.
                this.RawBytes = GetExtendedRepresentation(actualBytes, isNegative);
            }
        }

        private decimal As754()
        {
            // Uses the first table entry whose Size matches; One, Two or any other size has no
            // entry, which is logged as an error and reads as 0.
            foreach (IEEE754ConversionItemBase<decimal> item in IEEE754_TABLE)
            {
                if (item.Size == this.BinaryDataSize)
                {
                    return item.FromIEEE754(RawBytes);
                }
            }
            EngineLog.AddMessage(EngineLogClass.Error,
                "As754 could not find an appropriate conversion for the current size {0}",
                this.BinaryDataSize.ToString());
            return 0;
        }

        private void From754(decimal value)
        {
            foreach (IEEE754ConversionItemBase<decimal> item in IEEE754_TABLE)
            {
                if (item.Size == this.BinaryDataSize)
                {
                    // The codec produces the complete byte array, so no padding step follows.
                    this.RawBytes = item.ToIEEE754(value);
                    return;
                }
            }
            EngineLog.AddMessage(EngineLogClass.Error,
                "From754 could not find an appropriate conversion for the current size {0}",
                this.BinaryDataSize.ToString());
            // Without a matching entry the bytes become zeros, sized by the enum's numeric value
            // rather than by ComputeBufferSize.
            this.RawBytes = new byte[(int)BinaryDataSize];
            return;
        }
        #endregion
    }
}
