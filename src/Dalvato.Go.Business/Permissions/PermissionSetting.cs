using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Business.Permissions
{
    /// <summary>
    /// The level a provider (a user group, the licence) gives to one permission.
    /// </summary>
    public sealed class PermissionSetting
    {
        public PermissionSetting(int permissionId, IPermissionSettingProvider provider, int level)
            : this(UserPermissions.Instance.GetPermission(permissionId) ?? LicensePermissions.Instance.GetPermission(permissionId), provider, level)
        {
        }

        public PermissionSetting(Permission permission, IPermissionSettingProvider provider, int level)
        {
            Permission = permission;
            Provider = provider;
            Level = level;
        }

        public Permission Permission { get; }

        public IPermissionSettingProvider Provider { get; }

        public int Level { get; set; }

        public Integer1BasedPersistenceState PersistenceState { get; } = new Integer1BasedPersistenceState();

        public override string ToString() => $"{Permission}={Level}";
    }
}
