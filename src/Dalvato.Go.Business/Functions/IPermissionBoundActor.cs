using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Business.Permissions;

namespace Dalvato.Go.Business.Functions
{
    /// <summary>
    /// Represents an actor that responds to a specific settings according to its permissions.
    /// </summary>
    public interface IPermissionBoundActor: IActor
    {
        /// <summary>
        /// Get the permission setting provider that forms a part of the object interacting with this behaviour.
        /// </summary>
        IPermissionSettingProvider PermissionSettingProvider { get; }
    }

}
