using System.Collections.Generic;
using System.Net.Http;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Backend.Api.Controllers
{
    /// <summary>
    /// The user and permission part of the base controller: the request's user, the user permissions the clients are told about,
    /// by id and name, and the check of one of them on the request's user, as UserPermission does.
    /// </summary>
    public partial class BaseApiController
    {
        /// <summary>The user-group permissions, by id, with the names the clients know them by.</summary>
        public static readonly IReadOnlyDictionary<int, string> UserPermissionsMap = new Dictionary<int, string>
        {
            { PermissionIds.ApplicationAndLanguageUpgrade, nameof(PermissionIds.ApplicationAndLanguageUpgrade) },
            { PermissionIds.DeviceDriverUpdate, nameof(PermissionIds.DeviceDriverUpdate) },
            { PermissionIds.LicenseUpgrade, nameof(PermissionIds.LicenseUpgrade) },
            { PermissionIds.ControllerAndEquipmentConfiguration, nameof(PermissionIds.ControllerAndEquipmentConfiguration) },
            { PermissionIds.AlarmConfiguration, nameof(PermissionIds.AlarmConfiguration) },
            { PermissionIds.UserManagement, nameof(PermissionIds.UserManagement) },
            { PermissionIds.ParameterAccess, nameof(PermissionIds.ParameterAccess) },
            { PermissionIds.CommandAccess, nameof(PermissionIds.CommandAccess) },
            { PermissionIds.ArchiveManagement, nameof(PermissionIds.ArchiveManagement) },
            { PermissionIds.HistoricalDataRetrieval, nameof(PermissionIds.HistoricalDataRetrieval) },
            { PermissionIds.DataTransferAndEws, nameof(PermissionIds.DataTransferAndEws) },
            { PermissionIds.WebAccess, nameof(PermissionIds.WebAccess) },
            { PermissionIds.LayoutWriteAccess, nameof(PermissionIds.LayoutWriteAccess) },
            { PermissionIds.MaintenanceManagement, nameof(PermissionIds.MaintenanceManagement) },
            { PermissionIds.AlarmAcknowledgement, nameof(PermissionIds.AlarmAcknowledgement) }
        };

        /// <summary>The permissions of the tool frames.</summary>
        public static class UserPermissionFrames
        {
            public const int COMMANDS = PermissionIds.CommandAccess;
        }

        /// <summary>The permissions of single features.</summary>
        public static class UserPermissionDictionary
        {
            public const int LayoutEditingCanRebuildList = PermissionIds.LayoutWriteAccess;
            public const int LayoutEditingCanExecuteActions = PermissionIds.LayoutWriteAccess;
        }

        /// <summary>The user of the request's session (null without a valid session).</summary>
        protected User BusinessUser => AuthorizeSessionAttribute.GetOrSetSessionInfoFromRequestProperties(ActionContext).User;

        /// <summary>The persistence id of the request's user, as the editing states record it.</summary>
        protected string BusinessUserId => BusinessUser?.PersistenceState.Id.ToString();

        /// <summary>
        /// Whether the request's user lacks the permission (401 without a user, 403 or invalid data
        /// otherwise, in the response); without an id only a user is needed.
        /// </summary>
        protected bool IsPermissionDenied(out HttpResponseMessage response, int? permissionId = null)
            => UserPermissionAttribute.IsPermissionDenied(BusinessUser, Culture, out response, permissionId);
    }
}
