using System;
using System.Xml.Serialization;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    using Dalvato.Go.DataAcquisition.Engine.Binarization;

    /// <summary>
    /// A two-byte CRC brick: on building it writes the CRC of the bytes before it, on checking
    /// it verifies them. The CRC covers the NumberOfPreviousBytesIncluded bytes before the brick,
    /// or all of them when that is 0.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(CpbCrcModbus))]
    [XmlInclude(typeof(CpbCrcMicronet))]
    public abstract class CpbCrcCore : CustomPatternBrick
    {
        private const int SIZE_OF_CRC = 2;

        [ArchiveProperty(100)]
        public int NumberOfPreviousBytesIncluded { get; set; }

        protected abstract bool CrcAdder(byte[] stream, int length);

        protected abstract bool CrcChecker(byte[] stream, int length);

        public override bool AddByte(byte[] underConstructionStream, ref int position, CustomCommandEnvironmentArgs args)
        {
            int start = CoveredStart(position);
            if (start < 0 || position + SIZE_OF_CRC > underConstructionStream.Length)
            {
                return false;
            }

            byte[] covered = new byte[position - start + SIZE_OF_CRC];
            Array.Copy(underConstructionStream, start, covered, 0, position - start);
            if (!CrcAdder(covered, position - start))
            {
                return false;
            }

            Array.Copy(covered, position - start, underConstructionStream, position, SIZE_OF_CRC);
            position += SIZE_OF_CRC;
            return true;
        }

        public override bool CheckByte(byte[] underEvaluationStream, ref int position, CustomCommandEnvironmentArgs args)
        {
            int start = CoveredStart(position);
            if (start < 0 || position + SIZE_OF_CRC > underEvaluationStream.Length)
            {
                return false;
            }

            byte[] covered = new byte[position - start + SIZE_OF_CRC];
            Array.Copy(underEvaluationStream, start, covered, 0, covered.Length);
            position += SIZE_OF_CRC;
            return CrcChecker(covered, covered.Length);
        }

        [XmlIgnore]
        public override BrickType BrickType => BrickType.ValidationPatternRequired;

        protected override bool SpecializedEquals(CustomPatternBrick other)
        {
            return NumberOfPreviousBytesIncluded == ((CpbCrcCore)other).NumberOfPreviousBytesIncluded;
        }

        private int CoveredStart(int position)
        {
            return NumberOfPreviousBytesIncluded == 0 ? 0 : position - NumberOfPreviousBytesIncluded;
        }
    }
}
