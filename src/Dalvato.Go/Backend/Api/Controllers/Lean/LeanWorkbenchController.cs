/*
 * Handles a PATCH that stores the request and runs WorkbenchDoWork. Because of the Conditional
 * attribute, that call exists only in builds that define DEBUG, where the response is Ok(). In
 * other builds the response stays null and Success() is returned.
 */
using System.Diagnostics;
using System.Net.Http;
using System.Web.Http;
using Dalvato.Go.Backend.Api.Filters;

namespace Dalvato.Go.Backend.Api.Controllers.Lean
{
    [RoutePrefix("api/lean/workbench")]
    public class LeanWorkbenchController : LeanBaseController
    {
        private object _workbenchRequest;
        private object _workbenchResponse;

        [HttpPatch, Route(""), BusinessFunction(-1)]
        [Culture, SupervisorStatusOutputFilter, GenericSettingsOutputFilter]
        public object Workbench(object request)
        {
            _workbenchRequest = request;
            // The response is reset before the call so the fallback to Success() applies whenever
            // the call is absent.
            _workbenchResponse = null;

            WorkbenchDoWork();

            return _workbenchResponse ?? Success();
        }

        [Conditional("DEBUG")]
        private void WorkbenchDoWork()
        {
            _workbenchResponse = Ok();
        }
    }
}
