/*
 * Brick that skips a fixed number of bytes in a received frame without reading them. It can only
 * be used for checking, because AddByte always throws. BrickLength reports the skip count, so
 * pattern length calculations include the skipped bytes.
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
    [ArchiveType(16105u)]
    public class CpbIgnoreByte : CustomPatternBrick
    {
        #region Private constants

        private const uint NUMBER_OF_IGNORED_BYTES_PID = 100;
        #endregion

        #region Private Fields
        private int _numberOfIgnoredBytes;
        #endregion

        #region Constructors

        public CpbIgnoreByte()
        {
        }
        #endregion

        #region Public methods

        public override CustomPatternBrick Clone()
        {
            return new CpbIgnoreByte()
            {
                NumberOfIgnoredBytes = this.NumberOfIgnoredBytes
            };
        }

        /// <summary>
        /// Always throws, so a pattern containing this brick cannot be used to build an outgoing
        /// frame.
        /// </summary>
        public override bool AddByte(byte[] underConstructionStream, ref int position, CustomCommandEnvironmentArgs args)
        {
            throw new Exception(BinarizationStrings.BRICK_NOT_SUPPORTED_IN_THIS_CONTEXT);
        }

        /// <summary>
        /// Moves position by NumberOfIgnoredBytes without a bounds check; with 3 and position 4,
        /// the next brick reads index 7. Zero leaves position unchanged.
        /// </summary>
        public override bool CheckByte(byte[] underEvaluationStream, ref int position, CustomCommandEnvironmentArgs args)
        {
            position += NumberOfIgnoredBytes;
            return true;
        }

        #endregion

        #region Properties

        [XmlIgnore]
        public override BrickType BrickType { get { return BrickType.AllPatterns; } }

        [XmlIgnore]
        public override int? BrickLength { get { return NumberOfIgnoredBytes; } }

        /// <summary>
        /// Set from the decimal parameter parsed by CustomCommandExtractor.
        /// </summary>
        [ArchiveProperty(NUMBER_OF_IGNORED_BYTES_PID)]
        public int NumberOfIgnoredBytes
        {
            get
            {
                return _numberOfIgnoredBytes;
            }
            set
            {
                _numberOfIgnoredBytes = value;
            }
        }

        #endregion

        #region Protected methods

        protected override bool SpecializedEquals(CustomPatternBrick other)
        {
            return this.NumberOfIgnoredBytes == ((CpbIgnoreByte)other).NumberOfIgnoredBytes;
        }

        #endregion
    }
}
