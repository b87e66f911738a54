/*
 * Kinds of logical data change, numbered implicitly 0 to 3. Each Description gives the change's
 * label.
 */
using System.ComponentModel;

namespace Dalvato.Go.Constants.Enums
{
    public enum LogicalDataChange
    {
        [Description("Maintenance (Legacy)")] Maintenance_obsolete,
        [Description("Naming")] Naming,
        [Description("FieldBus")] FieldBus,
        [Description("Maintenance and Naming")] MaintenanceAndNaming
    }
}
