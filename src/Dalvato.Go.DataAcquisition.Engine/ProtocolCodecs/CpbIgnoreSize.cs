/*
 * Zero-width brick that always succeeds and never moves the position, both when building and when
 * checking. Its BrickLength is null rather than 0, and any two instances compare equal because the
 * brick carries no state.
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
    [ArchiveType(16106u)]
    public class CpbIgnoreSize : CustomPatternBrick
    {
        public CpbIgnoreSize()
        {
        }

        public override CustomPatternBrick Clone()
        {
            return new CpbIgnoreSize();
        }

         /// <summary>
         /// Writes nothing and leaves position where it was.
         /// </summary>
         public override bool AddByte(byte[] underConstructionStream, ref int position, CustomCommandEnvironmentArgs args)
        {
            return true;
        }

        public override bool CheckByte(byte[] underEvaluationStream, ref int position, CustomCommandEnvironmentArgs args)
        {
            return true;
        }
        
        [XmlIgnore]
        public override BrickType BrickType { get { return BrickType.AllPatterns; } }
        
        [XmlIgnore]
        public override int? BrickLength { get { return null; } }

        protected override bool SpecializedEquals(CustomPatternBrick other)
        {
            return true;
        }
    }
}
