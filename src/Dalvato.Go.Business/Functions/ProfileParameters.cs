using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Business.Functions
{
    /// <summary>
    /// The user permissions the Lean profile's actions require.
    /// </summary>
    public static class ProfileParameters
    {
        public const int MANUAL_CONFIG_EDIT = PermissionIds.ControllerAndEquipmentConfiguration;
        public const int MANUAL_CONFIG_ENTER_IN_MAINTENANCE_MODE = PermissionIds.MaintenanceManagement;
    }
}
