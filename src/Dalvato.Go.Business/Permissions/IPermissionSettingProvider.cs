using System.Collections.Generic;

namespace Dalvato.Go.Business.Permissions
{
    /// <summary>
    /// Exposes a list of permission settings in connection with a desired priority.
    /// </summary>
    public interface IPermissionSettingProvider
    {
        /// <summary>
        /// Priority of the settings among other providers.
        /// </summary>
        int PermissionSettingPriority { get; }
        /// <summary>
        /// Exposed permission settings.
        /// </summary>
        List<PermissionSetting> PermissionSettings { get; }
    }
}
