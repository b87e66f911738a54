/*
 * An action filter with no members of its own, so applying it adds no behavior beyond
 * ActionFilterAttribute's defaults.
 */
using System.Web.Http.Filters;

namespace Dalvato.Go.Backend.Api.Filters
{
    public class EwsPermissionAttribute : ActionFilterAttribute
    {
    }
}
