using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Business.Permissions
{
    /// <summary>Licence permissions by name.</summary>
    public enum Permissions
    {
        DevicesInNetwork = PermissionIds.NumberOfControllers,
        ReadParameterLevel = PermissionIds.ReadParameterLevel,
        WriteParameterLevel = PermissionIds.WriteParameterLevel,
        EnergySaving = PermissionIds.EnergySavingEnables,
        SoftLogic = PermissionIds.SoftLogicEnables,
        DataTransfer = PermissionIds.DataTransferEnables
    }

    /// <summary>Licence permissions on device parameters.</summary>
    public enum PermissionType
    {
        ReadParam = PermissionIds.ReadParameterLevel,
        WriteParam = PermissionIds.WriteParameterLevel
    }

    /// <summary>Licence permissions on the configuration of the service.</summary>
    public enum ConfigurationPermission
    {
        enableDalvatoWebServices = PermissionIds.DataTransferEnables
    }

    /// <summary>Licence permissions on the outcome of lean operations.</summary>
    public static class LeanOutcomeSimplePermission
    {
        /// <summary>How many devices may be created.</summary>
        public const int CreatedDevices = PermissionIds.NumberOfControllers;
    }
}
