/*
 * Represents a text value stored as single-byte characters in the base RawBytes. Text comes in
 * through SetValue or ParseFromText and ends up in the private AsString setter, which converts it
 * to bytes; reads convert a copy of the bytes back. Wrong types are logged as warnings and
 * otherwise ignored. Ordering, bitwise not and the boolean and byte views don't apply to strings.
 * StringLength, archived under its own property id, gives the declared binary length.
 */
using System;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using System.Xml.Serialization;


namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    [Serializable()]
    [ArchiveType(9003)]
    public class StringDataValue : DataValue
    {
        #region Specialized constructors

        /// <summary>
        /// Leaves StringLength at 0 and RawBytes to the base constructor.
        /// </summary>
        public StringDataValue()
            :
            base()
        {
        }

        /// <summary>
        /// Starts with stringLength zero bytes, so 8 gives an eight-byte buffer; a negative length
        /// makes the array allocation throw.
        /// </summary>
        public StringDataValue(int stringLength)
        {
            _stringLength = stringLength;
            byte[] newBytes = new byte[stringLength];
            this.RawBytes = newBytes;
        }

        #endregion Specialized constructors


        private int _stringLength;


        #region Specialized properties definitions

        /// <summary>
        /// The declared length is independent of the bytes actually held: setting it doesn't resize
        /// RawBytes, and AsString doesn't update it.
        /// </summary>
        [ArchiveProperty(STRING_LENGTH_PID)]
        public int StringLength
        {
            get { return _stringLength; }
            set { _stringLength = value; }
        }

        #endregion Specialized properties definitions

        private const uint STRING_LENGTH_PID = 101;


        #region DataValue implementation regarding setting and retrieving methods

        public override object GetValue()
        {
            return GetValue<string>();
        }

        public override void SetValue<T>(T newValue)
        {
            // Only exactly string is accepted. Any other T, even object holding a string, logs a
            // warning and leaves the value as it was.
            if (typeof(T) != typeof(string))
            {
                EngineLog.AddMessage(EngineLogClass.Warning, EngineLogStrings.ItemOfTheWrongType(typeof(string),
                                                                                                         typeof(T),
                                                                                                         typeof(
                                                                                                             StringDataValue).
                                                                                                             ToString()));
                return;
            }

            // The detour through object is needed because C# won't cast an unconstrained T
            // straight to string.
            string newString = (string)((object)newValue);
            this.AsString = newString;
        }

        public override void SetValue(object newValue)
        {
            // A null or non-string argument falls to the warning branch, which reports the actual
            // type, or null for null.
            if (newValue is string newString)
            {
                SetValue(newString);
            }
            else
            {
                EngineLog.AddMessage(EngineLogClass.Warning, EngineLogStrings.ItemOfTheWrongType(typeof(string),
                                                                                                         newValue?.GetType(),
                                                                                                         typeof(
                                                                                                             StringDataValue).
                                                                                                             ToString()));
            }
        }

        [XmlIgnore()]
        public override DataValueType DataValueType
        {
            get { return DataValueType.String; }
        }

        /// <summary>
        /// The constraint is imposed by Master and Slave programs: they expect ascii strings,
        /// so we need to check if our string is compatible. If it is not, the string is
        /// not taken and not truncated.
        /// </summary>
        /// <param name="inString">The text to take as the new value.</param>
        /// <returns>True if the text is compatible and has been taken.</returns>
        internal override bool ParseFromText(string inString)
        {
            // Every character must fit in one byte: 'é' (U+00E9) passes, while '€' (U+20AC) makes
            // this return false with the value untouched. A null inString throws; an empty one
            // clears the bytes and returns true.
            foreach (char ch in inString.ToCharArray())
            {
                if ((ch & 0xFF00) != 0)
                {
                    return false;
                }
            }

            AsString = inString;

            return true;
        }

        #endregion DataValue implementation regarding setting and retrieving methods


        #region DataValue implementation regarding data model apart from setting and retrieving methods

        internal override bool? AsBoolean
        {
            get { return OperationDoesNotApplyToThisType<bool?>(); }
        }

        internal override byte? AsByte
        {
            get { return OperationDoesNotApplyToThisType<byte?>(); }
        }

        internal string AsString
        {
            get
            {
                // A cleared value reads as the empty string.
                if (this.RawBytes == null)
                {
                    return "";
                }

                byte[] rawBytes = this.RawBytes;
                // Converts a copy, so the helper never touches the stored bytes.
                byte[] clone = new byte[rawBytes.Length];
                Array.Copy(rawBytes, clone, rawBytes.Length);
                return StringHelper.FillStringFromASCII(clone, clone.Length);
            }
            private set
            {
                // Null and empty both clear RawBytes instead of storing a zero-length array.
                if (String.IsNullOrEmpty(value))
                {
                    this.RawBytes = null;
                }
                else
                {
                    // The byte array's length follows the text, not StringLength.
                    byte[] rawBytes = StringHelper.CutStringToASCII(value);
                    this.RawBytes = rawBytes;
                }
            }
        }

        internal override int BinaryRepresentationLength
        {
            // Reports the declared length, which can differ from the number of bytes currently
            // held.
            get { return StringLength; }
        }

        #endregion DataValue implementation regarding data model apart from setting and retrieving methods


        #region DataValue implementation regarding specialized interfaces

        protected override object SpecializedGetValue<T>()
        {
            // Mirrors SetValue<T>: for any T other than string, it logs a warning and returns
            // null.
            if (typeof(T) != typeof(string))
            {
                EngineLog.AddMessage(EngineLogClass.Warning, EngineLogStrings.ItemOfTheWrongType(typeof(string),
                                                                                                         typeof(T),
                                                                                                         typeof(
                                                                                                             StringDataValue).
                                                                                                             ToString()));
                return null;
            }

            return AsString;
        }

        protected override byte[] SpecializedNot(byte[] rawBytes)
        {
            return OperationDoesNotApplyToThisType<byte[]>();
        }

        protected override byte[] SpecializedNegate(byte[] rawBytes)
        {
            // Negation leaves text unchanged: the result is an independent copy of the bytes.
            return (byte[])rawBytes.Clone();
        }

        protected override bool SpecializedEqualsValue(DataValue item)
        {
            // Assumes item is a StringDataValue; any other type makes the as cast yield null, and
            // this line then throws NullReferenceException.
            return AsString == (item as StringDataValue).AsString;
        }

        protected override bool SpecializedGreaterThan(DataValue item)
        {
            return OperationDoesNotApplyToThisType<bool>();
        }

        protected override bool SpecializedLessThan(DataValue item)
        {
            return OperationDoesNotApplyToThisType<bool>();
        }

        protected override DataValue SpecializedEmptyClone()
        {
            // Keeps only the declared length: the clone starts with that many zero bytes and no
            // text.
            return new StringDataValue(StringLength);
        }

        #endregion DataValue implementation regarding specialized interfaces
    }
}
