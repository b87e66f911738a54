namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    using System;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;

    /// <summary>
    /// Archivable carrier of a resource value in a saved blackboard.
    /// </summary>
    [Serializable]
    [ArchiveType(9007)]
    public class DataValueBlackboardSerializer
    {
        private const uint DATA_VALUE_PID = 1;

        public DataValueBlackboardSerializer()
        {
        }

        public DataValueBlackboardSerializer(DataValue dataValue)
        {
            DataValue = dataValue;
        }

        [ArchiveProperty(DATA_VALUE_PID)]
        public DataValue DataValue { get; set; }

        public DataValue ExtractDataValue()
        {
            return DataValue;
        }
    }
}
