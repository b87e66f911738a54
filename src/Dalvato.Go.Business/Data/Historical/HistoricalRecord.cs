using System;
using System.Linq;

namespace Dalvato.Go.Business.Data.Historical
{
    /// <summary>
    /// Flat structure to store a "mod dump" data.
    /// </summary>
    public struct HistoricalRecord
    {
        /// <summary>
        /// Binary representation of the acquired values.
        /// </summary>
        public byte[] BinaryData;

        /// <summary>
        ///  Length of <see cref="BinaryData"/> array.
        /// </summary>
        public int BinaryLength;

        /// <summary>
        /// Identifier of the record.
        /// </summary>
        public int Id;

        /// <summary>
        /// For some <see cref="Type"/> of records, this value indicates
        /// the identifier of the last "all" <see cref="HistoricalRecord"/>.
        /// </summary>
        public int LastAllId;

        /// <summary>
        /// For some <see cref="Type"/> of records, this value indicates
        /// the identifier of the coordinates of the reference device. 
        /// </summary>
        public int RefId;

        /// <summary>
        /// Timestamp of the record.
        /// </summary>
        public DateTime Timestamp;
        
        /// <summary>
        /// Type of the record used to compute the values.
        /// </summary>
        public HistoricalRecordType Type;

        /// <summary>
        /// True if Type is any of the given types; false for an empty list.
        /// </summary>
        public bool BelongsTo(params HistoricalRecordType[] types)
        {
            var thisType = Type;
            return types.Any(t => thisType == t);
        }

        public override string ToString()
        {
            return $"ID={Id} BinaryLength={BinaryLength} LastAllId={LastAllId} RefId={RefId} Timestamp={Timestamp} Type={Type}";
        }
    }
}
