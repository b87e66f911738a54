/*
 * Holds runtime flags for a network interface and throttles checks for communication problems. A
 * check is allowed until one is scheduled, and after that only once the scheduled UTC time has
 * passed, by default one minute after scheduling.
 */
using System;
namespace Dalvato.Go.Business.Lean
{
    public sealed class LeanNetworkInterfaceRuntimeInfo
    {
        public bool AreAcquisitionStopped { get; set; }
        public bool NetworkResetIsUnderway { get; set; }
        public DateTime? NextAvailableCheckForCommunicationProblems { get; private set; }

        public bool CanBeCheckedForCommunicationProblems()
        {
            if (NextAvailableCheckForCommunicationProblems == null)
            {
                return true;
            }
            return NextAvailableCheckForCommunicationProblems.Value < DateTime.UtcNow;
        }

        public void ScheduleNextCheckForCommunicationProblems(TimeSpan? amount = null)
        {
            NextAvailableCheckForCommunicationProblems = DateTime.UtcNow + (amount ?? TimeSpan.FromMinutes(1));
        }
    }
}
