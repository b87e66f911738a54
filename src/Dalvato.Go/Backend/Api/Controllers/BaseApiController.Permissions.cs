using System.Collections.Generic;
using System.Web.Http;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Backend.Api.Controllers
{
    /// <summary>
    /// The user and permission part of the base controller: the request's user and the user
    /// permissions the clients are told about, by id and name.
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
        /// Whether the request's user may use the permission, checked inside an action as
        /// UserPermissionAttribute checks it before one; otherwise the filter's answer (401 or 403).
        /// </summary>
        protected bool CheckPermission(int permissionId, out IHttpActionResult response)
        {
            new UserPermissionAttribute(permissionId).OnActionExecuting(ActionContext);
            response = ActionContext.Response == null ? null : ResponseMessage(ActionContext.Response);
            ActionContext.Response = null;
            return response == null;
        }
    }
}
