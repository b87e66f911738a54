/*
 * Brick for one constant byte in a command pattern. AddByte always writes FixedByte and succeeds,
 * and CheckByte succeeds only when the byte at the current position equals it.
 * CustomCommandExtractor creates these from pattern tokens that parse as hex values up to 0xFF.
 */
using System;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    using Binarization;
    using static Binarization.BinarizationImplementationCoverage;
    using static DataAcquisition.Constants.CPB;
    using Common;
    using System.Xml.Serialization;

    [Serializable]
    [ArchiveType(16104u)]
    public class CpbFixedByte : CustomPatternBrick
    {
        #region Private Constants

        private const uint FIXED_BYTE_PID = 100;

        private const int SIZE_OF_COMMAND_BYTE = 1;
        
        #endregion

        #region Private Fields
        
        /// <summary>
        /// The constant byte, archived under property id FIXED_BYTE_PID.
        /// </summary>
        private byte _fixedByte;
        
        #endregion

        #region Constructors

        public CpbFixedByte()
        {
        }
        
        #endregion

        #region Public Methods

        public override CustomPatternBrick Clone()
        {
            return new CpbFixedByte()
            {
                FixedByte = this.FixedByte
            };
        }

        /// <summary>
        /// There is no bounds check, so the caller must size the stream so that position lies
        /// inside it.
        /// </summary>
        public override bool AddByte(byte[] underConstructionStream, ref int position, CustomCommandEnvironmentArgs args)
        {
            underConstructionStream[position++] = FixedByte;
            return true;
        }
        
        /// <summary>
        /// Position advances by one whether or not the byte matches, so after a false result it
        /// already points past the mismatching byte.
        /// </summary>
        public override bool CheckByte(byte[] underEvaluationStream, ref int position, CustomCommandEnvironmentArgs args)
        {
            if (underEvaluationStream[position++] != FixedByte)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Takes part only in reply validation, not in the data pattern.
        /// </summary>
        [XmlIgnore]
        public override BrickType BrickType { get { return BrickType.ValidationPatternRequired; } }

        [XmlIgnore]
        public override int? BrickLength { get { return SIZE_OF_COMMAND_BYTE; } }
        
        [ArchiveProperty(FIXED_BYTE_PID)]
        public byte FixedByte
        {
            get
            {
                return _fixedByte;
            }
            set
            {
                _fixedByte = value;
            }
        }

        #endregion

        #region Protected Methods

        protected override bool SpecializedEquals(CustomPatternBrick other)
        {
            return this.FixedByte == ((CpbFixedByte)other).FixedByte;
        }
        #endregion
    }
}
