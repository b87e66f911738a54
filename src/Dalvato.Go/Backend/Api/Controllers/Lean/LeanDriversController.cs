/*
 * Exposes two POST endpoints for the supervisor's Lean device-driver cache. One clears the cache
 * and the other marks the drivers for change. Each endpoint first checks the UpgradeDrivers
 * business function and returns the refusal response from IsBusinessFunctionDenied when access is
 * denied.
 */
using System.Net.Http;
using System.Web.Http;

using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Business.Functions;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Backend.Api.Controllers.Lean
{
    /// <summary>
    /// Controller for device driver operations
    /// </summary>
    [RoutePrefix("api/lean/drivers")]
    public class LeanDriversController : LeanBaseController
    {
        #region Public methods

        /// <summary>
        /// Clear cache of device drivers
        /// </summary>
        [HttpPost, Route("clearCache")]
        [Culture]
        [UserPermission(101)]
        public HttpResponseMessage PostDriversClearCache()
        {
            // Locked access still passes this check, as IsBusinessFunctionDenied treats Locked
            // like Success.
            if (IsBusinessFunctionDenied(out HttpResponseMessage httpResponse, BusinessFunctions.UpgradeDrivers))
            {
                return httpResponse;
            }

            // The clear is delegated to the supervisor's Lean component, and success is returned
            // without any result from it.
            TheSupervisor.Instance.Lean.DeviceDriverCacheClear();
            return Success();
        }

        /// <summary>
        /// Marks all device drivers implicate for update
        /// </summary>
        [HttpPost, Route("markChange")]
        [Culture]
        [UserPermission(101)]
        public HttpResponseMessage PostDriversMarkChange()
        {
            if (IsBusinessFunctionDenied(out HttpResponseMessage httpResponse, BusinessFunctions.UpgradeDrivers))
            {
                return httpResponse;
            }

            // The change mark is delegated to the supervisor's Lean component, and success is
            // returned without any result from it.
            TheSupervisor.Instance.Lean.DeviceDriverCacheMarkChange();
            return Success();
        }

        #endregion
    }
}
