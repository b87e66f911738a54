/*
 * Adds and checks a Modbus CRC for a custom pattern brick by handing the byte stream and length to
 * ModbusHelper, and reports a fixed brick length.
 */
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using System;
using System.Xml.Serialization;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    [Serializable]
    [ArchiveType(16112)]
    public class CpbCrcModbus : CpbCrcCore
    {
        #region Constructor

        public CpbCrcModbus()
        {

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The copy carries over only NumberOfPreviousBytesIncluded, the one setting this brick
        /// has; no other state is copied.
        /// </summary>
        public override CustomPatternBrick Clone()
        {
            CpbCrcModbus cpb = new CpbCrcModbus();

            cpb.NumberOfPreviousBytesIncluded = NumberOfPreviousBytesIncluded;

            return cpb;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns ModbusHelper's bool result unchanged, so the caller's handling of a failed add
        /// or check stays in CpbCrcCore.
        /// </summary>
        protected override bool CrcAdder(byte[] stream, int length)
        {
            return ModbusHelper.AddCRC(stream, length);
        }

        protected override bool CrcChecker(byte[] stream, int length)
        {
            return ModbusHelper.CheckCRC(stream, length);
        }

        #endregion

        #region Properties

        [XmlIgnore]
        public override int? BrickLength
        {
            // The CRC always takes two bytes, whatever stream is processed.
            get { return 2; }
        }

        #endregion
    }
}
