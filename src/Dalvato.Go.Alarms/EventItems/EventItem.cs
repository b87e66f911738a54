/*
 * Holds a sender, an alarm snapshot and a delegate invocation list together so that an event can
 * be delivered later.
 */
namespace Dalvato.Go.Alarms.EventItems
{
    using System;

    public sealed class EventItem
    {
        public AlarmSnapshot AlarmSnapshot { get; }

        public Delegate[] InvocationList { get; }

        public object Sender { get; }

        public EventItem(object sender, AlarmSnapshot alarmSnapshot, Delegate[] invocationList)
        {
            Sender = sender;
            AlarmSnapshot = alarmSnapshot;
            InvocationList = invocationList;
        }
    }
}
