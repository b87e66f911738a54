using System.Linq;

namespace Dalvato.Go.Business.Permissions
{
    /// <summary>
    /// Finds the setting a provider gives to a permission.
    /// </summary>
    public sealed class PermissionSettingCollection
    {
        public static PermissionSettingCollection Instance { get; } = new PermissionSettingCollection();

        private PermissionSettingCollection()
        {
        }

        /// <summary>
        /// The provider's setting of the permission; when the provider sets nothing, a setting at
        /// the level the permission has for that provider (its strictest one).
        /// </summary>
        public PermissionSetting this[int permissionId, IPermissionSettingProvider provider]
        {
            get
            {
                var found = provider?.PermissionSettings?.FirstOrDefault(s => s.Permission != null && s.Permission.Id == permissionId);
                if (found != null)
                {
                    return found;
                }

                var permission = UserPermissions.Instance.GetPermission(permissionId) ?? LicensePermissions.Instance.GetPermission(permissionId);
                return permission == null ? null : new PermissionSetting(permission, provider, permission.EvaluateOn(provider));
            }
        }

        /// <summary>
        /// Sets the level the provider gives to the permission.
        /// </summary>
        public void Set(Permission permission, IPermissionSettingProvider provider, int level)
        {
            var found = provider.PermissionSettings.FirstOrDefault(s => s.Permission == permission);
            if (found != null)
                found.Level = level;
            else
                provider.PermissionSettings.Add(new PermissionSetting(permission, provider, level));
        }
    }
}
