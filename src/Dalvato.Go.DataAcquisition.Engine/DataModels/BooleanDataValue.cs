/*
 * Holds a boolean as raw bytes. The setters store one byte, 0x01 or 0x00, through the base
 * RawBytes setter, which also marks the value initialized and stamps the time. Reads go through
 * AsBoolean, where any nonzero byte means true. The Specialized overrides supply boolean rules to
 * the base class's Not, Negate, comparison and clone operations, which clone and type-check first.
 */
using System;
using System.Xml.Serialization;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Binarization;

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    /// <summary>
    /// Data Value for Boolean DataModel associates an appropriate type to a byte pack.
    /// </summary>
    [Serializable]
    [ArchiveType(9001u)]
    public class BooleanDataValue : DataValue
    {
        /// <summary>
        /// represent the internal numerical representation of a true value
        /// </summary>
        public const byte True = 0x01;
        
        /// <summary>
        /// represent the internal numerical representation of a false value
        /// </summary>
        public const byte False = 0x00;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public BooleanDataValue() : base() { }

        /// <summary>
        /// Get stored value as a <see cref="System.Boolean" />.
        /// </summary>
        /// <returns>
        /// The value stored into the object.
        /// </returns>
        public override object GetValue()
        {
            // Gives false when the value is uninitialized or has no bytes, since the base returns
            // default(bool) for a null result.
            return GetValue<bool>();
        }

        /// <summary>
        /// Set new <see cref="System.Boolean" /> value.
        /// </summary>
        /// <param name="newValue">
        /// Value to set.
        /// </param>
        public override void SetValue<T>(T newValue)
        {
            // A wrong type only logs a warning and leaves the stored bytes unchanged.
            if (typeof(T) != typeof(Boolean))
            {
                EngineLog.AddMessage(EngineLogClass.Warning, EngineLogStrings.ItemOfTheWrongType(typeof(Boolean), typeof(T), typeof(BooleanDataValue).ToString()));
            }
            else
            {
                // The cast through object is needed to turn a generic T into Boolean, and the type
                // check above makes it succeed.
                if ((Boolean)(Object)newValue) SetTrueBytes();
                else SetFalseBytes();
                
            }
        }

        /// <summary>
        /// Set new <see cref="System.Boolean" /> value. It use again DataItem.SetValue (generic method) to set the value.
        /// </summary>
        /// <param name="newValue">
        /// New value.
        /// </param>
        public override void SetValue(object newValue)
        {
            if (newValue is bool)
            {
                SetValue<bool>((bool)newValue);
            }
            else
            {
                throw new Exception(string.Format("Trying to set {0} for Boolean", newValue.GetType())); 
            }
        }

        /// <summary>
        /// Type of represented data (bool).
        /// </summary>
        [XmlIgnore]
        public override DataValueType DataValueType
        {
            get { return DataValueType.Boolean; }
        }

        internal override Boolean ParseFromText(String text)
        {
            throw new Exception(String.Format("The operator \"{0}\" was not applied to the type \"{2}\": for the type {2} you have to use the operator \"{1}\".", text,
                                              "Sum".Equals(text) ? "Or" : "Sum", GetType()));
        }

        internal override bool? AsBoolean
        {
            get
            {
                if (RawBytes == null)
                {
                    return null;
                }

                // Any nonzero byte gives true, so {0x00, 0x04} reads as true, while an empty array
                // gives false.
                for (var i = 0; i < RawBytes.Length; i++)
                {
                    if (RawBytes[i] != False)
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
               var asBoolean = AsBoolean;
               if(!asBoolean.HasValue) return null;

               // Normalizes the result, so raw {0x05} yields 0x01.
               return asBoolean.Value ? True : False;
            }
        }

        internal void SetTrueBytes()
        {
            // Assigning through the RawBytes setter also sets Initialized and updates the
            // timestamp.
            RawBytes = new byte[]{True};
        }

        internal void SetFalseBytes()
        {
            RawBytes = new byte[]{False};
        }

        internal override int BinaryRepresentationLength
        {
            get
            {
                return 1;
            }
        }

        protected override object SpecializedGetValue<T>() 
        {
            if (typeof(T) != typeof(Boolean))
            {
                throw new Exception(String.Format("Trying to get value for type {0}, but stored type is Boolean",typeof(T)));
            }

            return AsBoolean;
        }

        protected override byte[] SpecializedNot(byte[] rawBytes)
        {
            var retVal = (byte[])rawBytes.Clone();
            // Only bit 0 of the first byte is tested, so {0x03} becomes 0x00 and {0x02} becomes
            // 0x01.
            if ((retVal[0] & 0x01) == False)
            {
                retVal[0] = True;
            }
            else
            {
                retVal[0] = False;
            }
            return retVal;
        }

        protected override byte[] SpecializedNegate(byte[] rawBytes)
        {
            var retVal = (byte[])rawBytes.Clone();
            // The base Negate has already inverted each byte, so keeping bit 0 flips the value. A
            // stored 0x01 arrives as 0xFE and becomes 0x00, and a stored 0x00 arrives as 0xFF and
            // becomes 0x01.
            retVal[0] = (byte)(retVal[0] & 0x01);
            return retVal;
        }

        protected override bool SpecializedEqualsValue(DataValue item)
        {
            // Compares normalized booleans, so {0x02} equals {0x01}, and two values without bytes
            // compare equal as null == null.
            return AsBoolean == item.AsBoolean;
        }

        protected override bool SpecializedGreaterThan(DataValue item)
        {
            // Ordering uses the first raw byte numerically, not the normalized boolean, so {0x02}
            // is greater than {0x01}.
            if (RawBytes[0] > item.RawBytes[0])
            {
                return true;
            }
            return false;
        }

        protected override bool SpecializedLessThan(DataValue item)
        {
            if (RawBytes[0] < item.RawBytes[0])
            {
                return true;
            }
            return false;
        }

        protected override DataValue SpecializedEmptyClone()
        {
            // The base CloneValue copies bytes, status and timestamp into this bare instance.
            return new BooleanDataValue();
        }

        private bool GetValueFromRawBytes()
        {
            // Only a last byte of exactly 1 counts as true, so {0x02} gives false here while
            // AsBoolean gives true.
            var tmp = RawBytes.Length - 1;
            if (RawBytes[tmp] == 1)
            {
                return true;
            }
            return false;
        }
    }
}
