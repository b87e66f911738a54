/*
 * Abstract base for one element of a custom frame pattern. Each brick writes its bytes into an
 * outgoing frame, checks them in an incoming one, and reports a length and flags that patterns use
 * to measure and filter themselves.
 */
using System;
using System.Xml.Serialization;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Binarization;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    [Serializable]
    [ArchiveType(16100u)]
    [XmlInclude(typeof(CpbFixedByte))]
    [XmlInclude(typeof(CpbIgnoreByte))]
    [XmlInclude(typeof(CpbCrcCore))]
    [XmlInclude(typeof(CpbDataExtraction))]
    [XmlInclude(typeof(CpbIgnoreSize))]
    [XmlInclude(typeof(CpbAddress))]
    [XmlInclude(typeof(CpbLengthMicronet))]
    abstract public class CustomPatternBrick : IEquatable<CustomPatternBrick>
    {
        #region Public Abstract Methods

        /// <summary>
        /// Clones
        /// </summary>
        public abstract CustomPatternBrick Clone();

        /// <summary>
        /// Writes this brick's bytes at position and advances it. Returning false makes ProcessSend
        /// return null.
        /// </summary>
        public abstract bool AddByte(byte[] underConstructionStream, ref int position, CustomCommandEnvironmentArgs args);

        /// <summary>
        /// Checks bytes at position and advances it. Returning false makes ProcessReceive reject
        /// the frame.
        /// </summary>
        public abstract bool CheckByte(byte[] underEvaluationStream, ref int position, CustomCommandEnvironmentArgs args);

        #endregion // Public Abstract Methods

        #region Public Abstract Properties

        /// <summary>
        /// Null marks a variable-length brick, which ProcessSend refuses and ProcessReceive allows
        /// only once.
        /// </summary>
        [XmlIgnore]
        public abstract Int32? BrickLength { get; }

        /// <summary>
        /// Treated as flags: GetPattern keeps a brick when it has all requested bits.
        /// </summary>
        [XmlIgnore]
        public abstract BrickType BrickType { get; }

        #endregion // Public Abstract Properties

        #region Protected Methods

        protected abstract bool SpecializedEquals(CustomPatternBrick other);

        #endregion // Protected Methods

        #region Protected Constructors

        protected CustomPatternBrick()
        {
        }

        #endregion // Protected Constructors

        #region IEquatable-derived Public Methods

        public bool Equals(CustomPatternBrick other)
        {
            // The exact type check lets SpecializedEquals assume other is its own type, and other
            // must not be null.
            if (GetType() != other.GetType())
            {
                return false;
            }

            return SpecializedEquals(other);
        }

        #endregion // IEquatable-derived Public Methods
    }
}
