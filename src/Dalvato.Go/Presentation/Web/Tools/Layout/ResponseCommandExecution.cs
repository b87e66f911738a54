/*
 * Holds a command's rendering data: a result string, a CSS class and a resource value set created
 * up front.
 */
namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
    public class ResponseCommandExecution
    {
        public string CssClass;
        public ResponseResourceValueSet ResourceValues = new ResponseResourceValueSet();
        public string Result;
    }
}
