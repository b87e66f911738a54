/*
 * Carries everything needed to handle one alarm transition for one category and action: the
 * computer, the resource, the snapshot and the maintenance flag. All of these are fixed at
 * construction except UsedPeriod and IsInMaintenanceMode, which stay settable.
 */
using Dalvato.Go.Alarms;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Network;

namespace Dalvato.Go.Business.Alarms
{
    public sealed class AlarmContext
    {
        public Dalvato.Go.Alarms.IAlarmComputer AlarmComputer { get; }

        public AlarmCategory Category { get; }

        public IGeneralResource Resource { get; }

        public AlarmSnapshot Snapshot { get; }

        public System.TimeSpan? UsedPeriod { get; set; }

        public bool IsInMaintenanceMode { get; set; }

        /// <summary>
        /// Private and read here only by ToString.
        /// </summary>
        AbstractBusinessAction Action { get; }

        public override string ToString()
        {
            var categoryName = Category != null ? Category.Name : "<undefined category>";
            var actionName = Action != null ? Action.Name : "<undefined action>";
            // Resource and Snapshot are dereferenced without checks, so both must be non-null. The
            // rising transition prints as ON.
            return $"[{categoryName}/{actionName}] {Resource.Coordinates} {(Snapshot.Transition.IsRising ? "ON" : "OFF")}";
        }

        public AlarmContext(Dalvato.Go.Alarms.IAlarmComputer alarmComputer, IGeneralResource resource, AlarmSnapshot snapshot, AlarmCategory category, AbstractBusinessAction action, bool isMaintenance)
        {
            AlarmComputer = alarmComputer;
            Resource = resource;
            Snapshot = snapshot;
            Category = category;
            Action = action;
            IsInMaintenanceMode = isMaintenance;
        }
    }
}
