using System.Collections.Generic;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Business.Permissions
{
    /// <summary>
    /// The permissions the licence sets (devices, parameter levels, soft logic, ...).
    /// </summary>
    public sealed class LicensePermissions : IPermissionProvider
    {
        public static LicensePermissions Instance { get; } = new LicensePermissions();

        private LicensePermissions()
        {
            Permissions = new List<Permission>
            {
                new Permission(PermissionIds.NumberOfControllers, DictionaryConstants.DEVICE_COUNT, PermissionOrder.LowerIsStricter, 0, 255, true),
                new Permission(PermissionIds.ReadParameterLevel, DictionaryConstants.READ_PARAMETER_LEVEL, PermissionOrder.LowerIsStricter, 0, 255, true),
                new Permission(PermissionIds.WriteParameterLevel, DictionaryConstants.WRITE_PARAMETER_LEVEL, PermissionOrder.LowerIsStricter, 0, 255, true),
                new Permission(PermissionIds.EnergySavingEnables, DictionaryConstants.ENERGY_SAVING_ENABLES, PermissionOrder.LowerIsStricter, 0, 1, true),
                new Permission(PermissionIds.SoftLogicEnables, DictionaryConstants.SOFT_LOGIC_ENABLES, PermissionOrder.LowerIsStricter, 0, 1, true),
                new Permission(PermissionIds.DataTransferEnables, DictionaryConstants.DATA_TRANSFER_ENABLES, PermissionOrder.LowerIsStricter, 0, 1, true)
            };
        }

        public List<Permission> Permissions { get; }

        public Permission GetPermission(int permissionId) => Permissions.Find(p => p.Id == permissionId);

        /// <summary>Whether the licence enables the soft logic (algorithms).</summary>
        public bool IsSoftLogicEnabled()
        {
            var permission = GetPermission(PermissionIds.SoftLogicEnables);
            return permission.EvaluateOn(LicenseWrapper.LicenseOnly) == permission.BestLevel;
        }
    }
}
