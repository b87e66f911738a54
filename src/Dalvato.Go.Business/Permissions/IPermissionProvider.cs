using System.Collections.Generic;

namespace Dalvato.Go.Business.Permissions
{
    /// <summary>
    /// Exposes a list of permission groups.
    /// </summary>
    public interface IPermissionProvider
    {
        /// <summary>
        /// Every permission known to the provider. The returned list is the provider's own, not a
        /// copy.
        /// </summary>
        List<Permission> Permissions { get; }
        /// <summary>
        /// Gets a permission by matching it's id.
        /// </summary>
        /// <param name="permissionId">2 byte integer permission id.</param>
        /// <returns>A permission whose permissionid matches the parameter.
        /// Null if not found</returns>
        Permission GetPermission(int permissionId);
    }
}
