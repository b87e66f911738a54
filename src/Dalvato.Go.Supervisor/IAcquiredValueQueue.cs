using System.Collections.Generic;
using Dalvato.Go.Business.Lean;

namespace Dalvato.Go.Supervisor
{
    /// <summary>
    /// The queue of value variations between the runtime, which enqueues them as they are
    /// acquired, and the supervisor task that logs them.
    /// </summary>
    public interface IAcquiredValueQueue
    {
        void Enqueue(AcquiredValue variation);

        /// <summary>
        /// Takes at most <paramref name="n"/> values; past <paramref name="max"/> waiting ones the
        /// rest are dropped.
        /// </summary>
        IList<AcquiredValue> Dequeue(int n, int max);
    }
}
