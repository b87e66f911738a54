using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Persistence.Manager;

namespace Dalvato.Go.Supervisor.Collections
{
    /// <summary>
    /// The business actions of the supervisor, loaded from persistence. A removed action is only
    /// condemned, so historical alarms and pending alarm states can still resolve it; condemned
    /// actions are deleted at start when nothing refers to them any more.
    /// </summary>
    public sealed class BusinessActions : SynchronizedList<AbstractBusinessAction>
    {
        internal BusinessActions()
        {
            // The base Introduce is used so that loading does not save the actions again.
            foreach (var action in PersistenceManager.Instance.LoadBusinessActions())
            {
                base.Introduce(action);
            }
        }

        /// <summary>
        /// The condemned actions.
        /// </summary>
        public List<AbstractBusinessAction> Condemned => this.Where(a => a.IsCondemned).ToList();

        /// <summary>
        /// The sending actions of the given route type, condemned ones included.
        /// </summary>
        public List<AbstractBusinessAction> OfRouteType(EnumeratedRouteType routeType)
        {
            return this.Where(a => a.Type is SendingActionType sending && sending.EnumeratedValue == routeType).ToList();
        }

        /// <summary>
        /// Adds the action if new, and saves it either way.
        /// </summary>
        public override bool Introduce(AbstractBusinessAction item)
        {
            var result = base.Introduce(item);
            PersistenceManager.Instance.SaveBusinessAction(item);
            return result;
        }

        /// <summary>
        /// Condemns the action: it stays in the list, marked and saved.
        /// </summary>
        public override bool Remove(AbstractBusinessAction item)
        {
            if (!InternalListContains(item))
            {
                return false;
            }

            item.IsCondemned = true;
            PersistenceManager.Instance.SaveBusinessAction(item);
            return true;
        }

        /// <summary>
        /// Condemns every action.
        /// </summary>
        public override void Clear()
        {
            foreach (var action in this)
            {
                Remove(action);
            }
        }

        /// <summary>
        /// Takes the action out of the list and out of persistence.
        /// </summary>
        public void Delete(AbstractBusinessAction item)
        {
            base.Remove(item);
            PersistenceManager.Instance.DeleteBusinessAction(item);
        }

        private bool InternalListContains(AbstractBusinessAction item)
        {
            lock (_listSynchronization)
            {
                return InternalList.Contains(item);
            }
        }
    }
}
