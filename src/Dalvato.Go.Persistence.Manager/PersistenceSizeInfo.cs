using Dalvato.Go.Alarms;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.Business;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Persistence.Manager
{
    /// <summary>
    /// Structure representing persistence size informations.
    /// </summary>
    public struct PersistenceSizeInfo
    {
        /// <summary>
        /// this() zeroes the backing fields first, which a struct needs before its auto-property
        /// setters can run.
        /// </summary>
        public PersistenceSizeInfo(long total, long allocated)
            : this()
        {
            TotalSize = total;
            AllocatedSpace = allocated;
        }

        /// <summary>
        /// Allocated memory in Bytes.
        /// </summary>
        public long AllocatedSpace { get; set; }
        /// <summary>
        /// Percent of current memory used. Value between 0 and 1.
        /// </summary>
        public decimal Percent
        {
            get
            {
                // A zero total returns zero rather than throwing DivideByZeroException. Decimal
                // division keeps the fraction: 512 allocated of 2048 gives 0.25.
                if (TotalSize != 0)
                    return decimal.One * AllocatedSpace / TotalSize;
                return decimal.Zero;
            }
        }
        /// <summary>
        /// The memory total size in Bytes.
        /// </summary>
        public long TotalSize { get; set; }
    }
}
