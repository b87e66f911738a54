/*
 * Micronet length byte. When building, it writes the number of bytes that follow it, up to but not
 * including the final two bytes of the buffer. When checking, it compares the received byte with
 * the same count computed from the buffer length.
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
    [ArchiveType(16107u)]
    public class CpbLengthMicronet : CustomPatternBrick
    {
        private const int SIZE_OF_MICRONET_LENGTH = 1;

        public CpbLengthMicronet()
        {
        }

        public override CustomPatternBrick Clone()
        {
            return new CpbLengthMicronet();
        }

        /// <summary>
        /// Example: a 10-byte buffer at position 3 gives 10 - 3 - 2 - 1 = 4, so indices 4 to 7 are
        /// counted and 8 and 9 are excluded. A count of zero or less fails without writing. The
        /// cast to byte keeps only the low 8 bits of larger counts.
        /// </summary>
        public override bool AddByte(byte[] underConstructionStream, ref int position, CustomCommandEnvironmentArgs args)
        {
            int streamLength = (int)(underConstructionStream.Length - position - 2 - SIZE_OF_MICRONET_LENGTH);
            if (streamLength <= 0)
            {                
                return false;
            }
            underConstructionStream[position++] = (byte)streamLength;
            return true;
        }
        
        /// <summary>
        /// The expected count is computed before position advances, with the same formula as
        /// AddByte, so a frame built by AddByte in a buffer of the same size checks true.
        /// </summary>
        public override bool CheckByte(byte[] underEvaluationStream, ref int position, CustomCommandEnvironmentArgs args)
        {
            int shouldBeRemainingBytesAfterTheLengthByte = (int)(underEvaluationStream.Length - position - 2) - (int)SIZE_OF_MICRONET_LENGTH;
            int lengthIndicatedInTheStream = underEvaluationStream[position++];
            return (shouldBeRemainingBytesAfterTheLengthByte == lengthIndicatedInTheStream);
        }

        [XmlIgnore]
        public override BrickType BrickType { get { return BrickType.ValidationPatternRequired; } }

        [XmlIgnore]
        public override int? BrickLength { get { return SIZE_OF_MICRONET_LENGTH; } }

        protected override bool SpecializedEquals(CustomPatternBrick other)
        {
            return true;
        }
    }
}
