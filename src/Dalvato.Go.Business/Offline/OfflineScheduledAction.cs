/*
 * Pairs an integer id with a ScheduledAction so the two can be stored together.
 */
using Dalvato.Go.Business.ScheduledActions.Actions;

namespace Dalvato.Go.Business.Offline
{
    public class OfflineScheduledAction
    {
        public int Id { get; set; }

        public ScheduledAction ScheduledAction { get; set; }
    }
}
