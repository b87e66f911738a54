/*
 * Holds a parameter reading's rendering data: value, result, CSS class, resource values and a
 * string-keyed parameter dictionary, both created up front.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
    public class ResponseParameterReadingExecution
    {
        public string CssClass;
        public Dictionary<string, string> Parameter = new Dictionary<string, string>();
        public string Result;
        public ResponseResourceValueSet ResourceValues = new ResponseResourceValueSet();
        public string Value;
    }
}
