using System.Collections.Generic;

namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
  /// <summary>
  /// Carries the outcome of a parameter read, the value that was read, string-keyed parameter
  /// details and refreshed resource values.
  /// </summary>
  public class ResponseParameterReadingExecution
  {
    public string CssClass;
    public Dictionary<string, string> Parameter = new Dictionary<string, string>();
    public ResponseResourceValueSet ResourceValues = new ResponseResourceValueSet();
    public string Result;
    public string Value;
    /// <summary>
    /// Serializes through the shared LayoutInvocation serializer.
    /// </summary>
    public string ToJson(){
      var json = LayoutInvocation.JsSerializer.Serialize(this);
      return json;
    }
  }
}
