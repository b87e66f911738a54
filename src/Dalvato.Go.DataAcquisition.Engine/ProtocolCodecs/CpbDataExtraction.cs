/*
 * Brick that moves one payload byte between the frame and the Data buffer of the environment args,
 * at the slot given by DataIndex. When a frame is built, AddByte copies Data[DataIndex] into the
 * stream. When a reply is checked, CheckByte stores the received byte into Data[DataIndex], so
 * checking doubles as extraction. Both fail without touching position when Data is null or too
 * short.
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
    [ArchiveType(16103u)]
    public class CpbDataExtraction : CustomPatternBrick
    {
        #region Private constants
        
        private const uint DATA_INDEX_PID = 100;

        private const int SIZE_OF_COMMAND_DATA_BRICK = 1;
        #endregion

        #region Private Fields

        /// <summary>
        /// Index into CustomCommandEnvironmentArgs.Data; for example DataIndex 2 needs a Data array
        /// of at least three bytes.
        /// </summary>
        private int _dataIndex;
        #endregion

        #region Constructors

        public CpbDataExtraction()
        {
        }
        #endregion

        #region Public Methods

        public override CustomPatternBrick Clone()
        {
            return new CpbDataExtraction
            {
                DataIndex = this.DataIndex
            };
        }

         public override bool AddByte(byte[] underConstructionStream, ref int position, CustomCommandEnvironmentArgs args)
        {
            if (args.Data == null || args.Data.Length <= DataIndex)
            {
                return false;
            }
            underConstructionStream[position++] = args.Data[DataIndex];
            return true;
        }

        /// <summary>
        /// Writes into the caller's Data array, so the caller must allocate it before checking and
        /// read the extracted bytes from it afterwards.
        /// </summary>
        public override bool CheckByte(byte[] underEvaluationStream, ref int position, CustomCommandEnvironmentArgs args)
        {
            if (args.Data == null || args.Data.Length <= DataIndex)
            {
                return false;               
            }
            args.Data[DataIndex] = underEvaluationStream[position++];
            return true;
        }

        #endregion

        #region Properties
        
        /// <summary>
        /// Marks the brick as part of both the data pattern and the extraction step, unlike the
        /// validation-only bricks.
        /// </summary>
        [XmlIgnore]
        public override BrickType BrickType { get { return BrickType.DataPatternRequired | BrickType.DataExtractionRequired; } }

        [XmlIgnore]
        public override int? BrickLength { get { return SIZE_OF_COMMAND_DATA_BRICK; } }

        [ArchiveProperty(DATA_INDEX_PID)]
        public int DataIndex
        {
            get
            {
                return _dataIndex;
            }
            set
            {
                _dataIndex = value;
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Only DataIndex decides equality.
        /// </summary>
        protected override bool SpecializedEquals(CustomPatternBrick other)
        {
            CpbDataExtraction castOther = (CpbDataExtraction)other;
            return this.DataIndex == castOther.DataIndex;
        }
        #endregion
    }
}
