using System.Linq;
using Dalvato.Go.Business.Alarms.Timeframes;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Persistence.Manager;

namespace Dalvato.Go.Supervisor.Collections
{
    /// <summary>
    /// The timeframes of the alarm categories, loaded from persistence; adding saves and removing
    /// deletes.
    /// </summary>
    public sealed class Timeframes : SynchronizedList<AbstractTimeframe>
    {
        internal Timeframes()
        {
            // The base Introduce is used so that loading does not save the timeframes again.
            foreach (var timeframe in PersistenceManager.Instance.LoadTimeFrames())
            {
                base.Introduce(timeframe);
            }
        }

        /// <summary>
        /// The always-valid timeframe; introduced (and so saved) at its first use when persistence
        /// has none.
        /// </summary>
        public AbstractTimeframe Always
        {
            get
            {
                if (!this.Contains(AbstractTimeframe.Always))
                {
                    Introduce(AbstractTimeframe.Always);
                }

                return AbstractTimeframe.Always;
            }
        }

        public AbstractTimeframe GetByPersistenceId(int id)
        {
            lock (_listSynchronization)
            {
                return InternalList.Find(t => t.PersistenceState.Id == id);
            }
        }

        /// <summary>
        /// Adds the timeframe if new, and saves it either way.
        /// </summary>
        public override bool Introduce(AbstractTimeframe item)
        {
            var result = base.Introduce(item);
            PersistenceManager.Instance.SaveTimeFrame(item);
            return result;
        }

        public override bool Remove(AbstractTimeframe item)
        {
            if (!base.Remove(item))
            {
                return false;
            }

            PersistenceManager.Instance.DeleteTimeFrame(item);
            return true;
        }

        public override void Clear()
        {
            foreach (var timeframe in this)
            {
                Remove(timeframe);
            }
        }
    }
}
