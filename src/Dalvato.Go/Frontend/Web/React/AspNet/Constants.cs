/*
 * Holds the embedded manifest resource name of the JavaScript shims script as a static field.
 */
namespace Dalvato.Go.Frontend.Web.React.AspNet
{
    public class Constants
    {
        public static string JS_SHIMS_RESOURCE_PATH = "Dalvato.Go.Frontend.Web.React.AspNet.React.Core.Resources.shims.js";
    }
}
