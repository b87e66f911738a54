using System.Collections.Generic;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Business.Permissions
{
    /// <summary>
    /// The permissions a user group sets for its users (upgrades, configuration, alarms, ...):
    /// each one is granted (1) or not (0).
    /// </summary>
    public sealed class UserPermissions : IPermissionProvider
    {
        public static UserPermissions Instance { get; } = new UserPermissions();

        private UserPermissions()
        {
            Permissions = new List<Permission>
            {
                Granted(PermissionIds.ApplicationAndLanguageUpgrade, DictionaryConstants.APPLICATION_AND_LANGUAGE_UPGRADE),
                Granted(PermissionIds.DeviceDriverUpdate, DictionaryConstants.DRIVERS_UPDATE),
                Granted(PermissionIds.LicenseUpgrade, DictionaryConstants.LICENSE_UPGRADE),
                Granted(PermissionIds.ControllerAndEquipmentConfiguration, DictionaryConstants.PermissionControllerNetworkAndEquipmentConfiguration),
                Granted(PermissionIds.AlarmConfiguration, DictionaryConstants.ALARM_CONFIGURATION),
                Granted(PermissionIds.UserManagement, DictionaryConstants.USER_MANAGEMENT),
                Granted(PermissionIds.ParameterAccess, DictionaryConstants.PARAMETER_ACCESS),
                Granted(PermissionIds.CommandAccess, DictionaryConstants.COMMAND_ACCESS),
                Granted(PermissionIds.ArchiveManagement, DictionaryConstants.ARCHIVE_MANAGEMENT),
                Granted(PermissionIds.HistoricalDataRetrieval, DictionaryConstants.HISTORICAL_DATA_RETRIVAL),
                Granted(PermissionIds.DataTransferAndEws, DictionaryConstants.DATA_TRANSFER),
                Granted(PermissionIds.WebAccess, DictionaryConstants.WEB_ACCESS),
                Granted(PermissionIds.LayoutWriteAccess, DictionaryConstants.LAYOUT_WRITE_ACCESS),
                Granted(PermissionIds.MaintenanceManagement, DictionaryConstants.PERMISSION_PUT_DEVICES_IN_MAINTENANCE_MODE),
                Granted(PermissionIds.AlarmAcknowledgement, DictionaryConstants.PermissionAlarmAcknowledgement)
            };
        }

        public List<Permission> Permissions { get; }

        public Permission GetPermission(int permissionId) => Permissions.Find(p => p.Id == permissionId);

        private static Permission Granted(int id, TranslationEntry description)
            => new Permission(id, description, PermissionOrder.LowerIsStricter, 0, 1);
    }
}
