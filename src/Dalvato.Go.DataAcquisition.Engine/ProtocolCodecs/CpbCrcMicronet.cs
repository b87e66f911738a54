/*
 * Two-byte checksum brick for Micronet frames. The CRC handling inherited from CpbCrcCore calls
 * CrcAdder when building a frame and CrcChecker when validating one, and both pass the buffer and
 * a length to MicronetHelper.
 */
using System;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    using Common;
    using Binarization;
    using static Binarization.BinarizationImplementationCoverage;
    using static DataAcquisition.Constants.CPB;
    using System.Xml.Serialization;

    [Serializable]
    [ArchiveType(16102u)]
    public class CpbCrcMicronet : CpbCrcCore
    {
        #region Constructors

        public CpbCrcMicronet()
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Copies NumberOfPreviousBytesIncluded, so the clone keeps the only configuration
        /// inherited from CpbCrcCore.
        /// </summary>
        public override CustomPatternBrick Clone()
        {
            return new CpbCrcMicronet()
            {
                NumberOfPreviousBytesIncluded = this.NumberOfPreviousBytesIncluded
            };
        }

        #endregion

        #region Properties

        [XmlIgnore]
        public override int? BrickLength { get { return 2; } }

        #endregion

        #region Protected methods

        protected override bool CrcAdder(byte[] stream, int length)
        {
            return MicronetHelper.addCRC(stream, length);
        }

        protected override bool CrcChecker(byte[] stream, int length)
        {
            return MicronetHelper.CheckCRC(stream, length);
        }

        #endregion
    }
}
